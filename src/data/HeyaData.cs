using java.lang;
using kairo.unity.util;

namespace data {
/// <summary>
/// Columns: id, name, type (6 = widens the item shop), size (cells), seb, levelInit, levelMax, jugyouryou (fee per
/// hour and level), then the per-level bonuses: levelMax, residentNum, friendNum, staminaMax,
/// staminaKaihukuSecond, kenkou; flag, explain. level_ is the room's state, kept in the save.
/// </summary>
public class HeyaData : BaseData {
	public int bonusFriendNum_;
	public int bonusKenkou_;
	public int bonusLevelMax_;
	public int bonusResidentNum_;
	public int bonusStaminaKaihukuSecond_;
	public int bonusStaminaMax_;
	public string explain_;
	public int levelMax_;
	public int level_;
	public string name_;
	public int seb_;
	public int size_;
	public int type_;
	public int levelInit_;
	public int jugyouryou_;
	public HeyaData(string src) { Load(src); }
	public void Load(string src)
	{
		int idx = 0;
		string[] s = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(s[idx++]);
		name_ = s[idx++];
		type_ = JInteger.ParseInt(s[idx++]);
		size_ = JInteger.ParseInt(s[idx++]);
		seb_ = JInteger.ParseInt(s[idx++]);
		levelInit_ = JInteger.ParseInt(s[idx++]);
		levelMax_ = JInteger.ParseInt(s[idx++]);
		jugyouryou_ = JInteger.ParseInt(s[idx++]);
		bonusLevelMax_ = JInteger.ParseInt(s[idx++]);
		bonusResidentNum_ = JInteger.ParseInt(s[idx++]);
		bonusFriendNum_ = JInteger.ParseInt(s[idx++]);
		bonusStaminaMax_ = JInteger.ParseInt(s[idx++]);
		bonusStaminaKaihukuSecond_ = JInteger.ParseInt(s[idx++]);
		bonusKenkou_ = JInteger.ParseInt(s[idx++]);
		flag_ = JInteger.ParseInt(s[idx++]);
		explain_ = s[idx++];
		level_ = levelInit_;
	}
	public int GetJugyouryou() { return jugyouryou_ * level_; }
}
}
