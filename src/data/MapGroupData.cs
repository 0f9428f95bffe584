using java.lang;
using kairo.unity.util;

namespace data {
/// <summary>
/// Columns: id, name, type (1 = a timed group: a cleared map waits, clears counted in save slot 52),
/// syugyouMoney (training fee per fighter), syugyouHour, flag.
/// </summary>
public class MapGroupData : BaseData {
	public string name_;
	public long syugyouHour_;
	public int syugyouMoney_;
	public int type_;
	public MapGroupData(string src) { Load(src); }
	public void Load(string src)
	{
		int idx = 0;
		string[] s = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(s[idx++]);
		name_ = s[idx++];
		type_ = JInteger.ParseInt(s[idx++]);
		syugyouMoney_ = JInteger.ParseInt(s[idx++]);
		syugyouHour_ = JInteger.ParseInt(s[idx++]);
		flag_ = JInteger.ParseInt(s[idx++]);
	}
}
}
