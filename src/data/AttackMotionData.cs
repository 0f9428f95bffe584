using java.lang;
using kairo.unity.util;

namespace data {
/// <summary>
/// Columns: id, name, type (0 melee, 1 moving, 2 projectile, 3 jump), seb, star, mp, value (damage %), frame,
/// balletCellNum (reach in cells), flag (8 skill; a projectile's path: 0x10 arc, 0x20 none, else straight), explain.
/// </summary>
public class AttackMotionData : BaseData {
	public int balletCellNum_;
	public string explain_;
	public int mp_;
	public string name_;
	public int seb_;
	public int star_;
	public int type_;
	public int value_;
	public int frame_;
	public AttackMotionData(string src) { Load(src); }
	public void Load(string src)
	{
		int idx = 0;
		string[] s = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(s[idx++]);
		name_ = s[idx++];
		type_ = JInteger.ParseInt(s[idx++]);
		seb_ = JInteger.ParseInt(s[idx++]);
		star_ = JInteger.ParseInt(s[idx++]);
		mp_ = JInteger.ParseInt(s[idx++]);
		value_ = JInteger.ParseInt(s[idx++]);
		frame_ = JInteger.ParseInt(s[idx++]);
		balletCellNum_ = JInteger.ParseInt(s[idx++]);
		flag_ = JInteger.ParseInt(s[idx++]);
		explain_ = s[idx++];
	}
	public int GetFrame() { return frame_; }
	public int GetValue() { return value_; }
}
}
