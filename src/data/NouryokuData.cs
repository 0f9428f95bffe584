using java.lang;
using kairo.unity.util;
using main;

namespace data {
/// <summary>
/// Columns: id, name, type, value, cost, money, star, attack (the attack a type 8 ability puts in place, -1 none),
/// flag, explain.
/// </summary>
public class NouryokuData : BaseData {
	public int cost_;
	public int money_;
	public string name_;
	public int star_;
	public int type_;
	public int value_;
	public int attack_;
	public string explain_;
	private static AppData apdat_;
	public NouryokuData(string src) { Load(src); }
	public void Load(string src)
	{
		if (apdat_ == null) {
			apdat_ = AppData.GetInstance();
		}
		int idx = 0;
		string[] s = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(s[idx++]);
		name_ = s[idx++];
		type_ = JInteger.ParseInt(s[idx++]);
		value_ = JInteger.ParseInt(s[idx++]);
		cost_ = JInteger.ParseInt(s[idx++]);
		money_ = JInteger.ParseInt(s[idx++]);
		star_ = JInteger.ParseInt(s[idx++]);
		attack_ = JInteger.ParseInt(s[idx++]);
		flag_ = JInteger.ParseInt(s[idx++]);
		explain_ = s[idx++];
	}
	public AttackMotionData GetAttackMotionData() { return attack_ < 0 ? null : apdat_.attackMotionData_[attack_]; }
	public string GetExcplain() { return explain_; }
}
}
