using java.lang;
using java.io;
using kairo.unity.util;
using main;

namespace data {
/// <summary>
/// Columns: id, name, group, type (1 = no friend helper), level, sakusen (enemy tactics, -1 none), second (time
/// limit, -1 none), stamina, exp by difficulty ("normal,hard,veryHard"), flag. The enemy waves
/// are in res/stage.txt.
/// </summary>
public class MapData : BaseData {
	public bool clearHard_;
	public bool clearVeryHard_;
	public bool clear_;
	public int level_;
	public int sakusen_;
	public int second_;
	public int type_;
	// Seconds until the map can be entered again (-1 = now); kept as the second it ends, so the wait runs on the
	// game clock, also while the game is closed.
	public long waitSecond_ {
		get { return waitEnd_ > AppData.GetSecond() ? waitEnd_ - AppData.GetSecond() : -1; }
		set { waitEnd_ = value < 0 ? -1 : AppData.GetSecond() + value; }
	}
	private long waitEnd_ = -1;
	public string name_;
	public int group_;
	public int stamina_;
	public int[] exp_;
	public int state_;
	private static AppData apdat_;
	public MapData(string src) { Load(src); }
	public void Load(string src)
	{
		if (apdat_ == null) {
			apdat_ = AppData.GetInstance();
		}
		int idx = 0;
		string[] s = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(s[idx++]);
		name_ = s[idx++];
		group_ = JInteger.ParseInt(s[idx++]);
		type_ = JInteger.ParseInt(s[idx++]);
		level_ = JInteger.ParseInt(s[idx++]);
		sakusen_ = JInteger.ParseInt(s[idx++]);
		second_ = JInteger.ParseInt(s[idx++]);
		stamina_ = JInteger.ParseInt(s[idx++]);
		exp_ = AppData.GetIntArray(s[idx++]);
		flag_ = JInteger.ParseInt(s[idx++]);
	}
	// State 2 is cleared.
	public void NewGame()
	{
		ChangeState(0);
		clear_ = clearHard_ = clearVeryHard_ = false;
		waitSecond_ = -1;
	}
	public void ChangeState(int state) { state_ = state; }
	public int GetExp(int difficulty) { return exp_[AppData.Clamp(difficulty, 0, exp_.Length - 1)]; }
	public MapGroupData GetMapGroupData() { return apdat_.mapgroupData_[group_]; }
	public int GetStamina() { return stamina_; }
	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteInt(os, state_);
		StreamUtil.WriteBoolean(os, clear_);
		StreamUtil.WriteBoolean(os, clearHard_);
		StreamUtil.WriteBoolean(os, clearVeryHard_);
		StreamUtil.WriteLong(os, waitEnd_);
	}
	public void Deserialize(InputStream stream)
	{
		state_ = StreamUtil.ReadInt(stream);
		clear_ = StreamUtil.ReadBoolean(stream);
		clearHard_ = StreamUtil.ReadBoolean(stream);
		clearVeryHard_ = StreamUtil.ReadBoolean(stream);
		waitEnd_ = StreamUtil.ReadLong(stream);
	}
}
}
