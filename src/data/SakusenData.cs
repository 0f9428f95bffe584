using java.lang;
using kairo.unity.util;

namespace data {
/// <summary>
/// Columns: id, name, neraikata (aim: 0 near, 1 affinity, 2 spread), tatakaikata (fight style).
/// </summary>
public class SakusenData : BaseData {
	public int neraikata_;
	public int tatakaikata_;
	public string name_;
	public SakusenData(string src) { Load(src); }
	public void Load(string src)
	{
		int idx = 0;
		string[] s = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(s[idx++]);
		name_ = s[idx++];
		neraikata_ = JInteger.ParseInt(s[idx++]);
		tatakaikata_ = JInteger.ParseInt(s[idx++]);
	}
}
}
