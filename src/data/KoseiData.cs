using java.lang;
using kairo.unity.util;
using main;

namespace data {
/// <summary>
/// Columns: id, name, abilities as rows "learnLevel,abilityId" joined by '&amp;'.
/// </summary>
public class KoseiData : BaseData {
	public int[][] nouryoku_;
	public string name_;
	private static AppData apdat_;
	public KoseiData(string src) { Load(src); }
	public void Load(string src)
	{
		if (apdat_ == null) {
			apdat_ = AppData.GetInstance();
		}
		int idx = 0;
		string[] s = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(s[idx++]);
		name_ = s[idx++];
		nouryoku_ = AppData.GetInt2Array(s[idx++]);
	}
	public NouryokuData GetNouryokuData(int i) { return apdat_.nouryokuData_[nouryoku_[i][1]]; }
	/// <summary>
	/// The learn level of an ability this kosei teaches; one it does not teach (learnt from an item) is
	/// never locked, so 0.
	/// </summary>
	public int GetSyuutokuLevel(NouryokuData nouryoku)
	{
		for (int i = 0; i < nouryoku_.Length; i++) {
			if (nouryoku_[i][1] == nouryoku.id_) {
				return nouryoku_[i][0];
			}
		}
		return 0;
	}
	public int GetSyuutokuLevel(int i) { return nouryoku_[i][0]; }
}
}
