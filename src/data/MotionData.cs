using java.lang;
using kairo.unity.util;
using main;

namespace data {
/// <summary>
/// Columns: id, name, near attacks, far attacks; each list is rows "weight,attackId" joined by '&amp;'.
/// </summary>
public class MotionData : BaseData {
	public int[][] attackMotionFar_;
	public int[][] attackMotion_;
	public string name_;
	public MotionData(string src) { Load(src); }
	public void Load(string src)
	{
		int idx = 0;
		string[] s = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(s[idx++]);
		name_ = s[idx++];
		attackMotion_ = AppData.GetInt2Array(s[idx++]);
		attackMotionFar_ = AppData.GetInt2Array(s[idx++]);
	}
}
}
