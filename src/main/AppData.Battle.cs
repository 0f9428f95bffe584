using java.util;
using data;
using game;
using form;

namespace main {
public partial class AppData {
	public Vector<Human> battleHumans_;
	public FrmStage frmStage_;
	public StageMap stageMap_;
	/// <summary>
	/// The party slot (0..3, 3 = the friend) of h, -1 when h is not in the party.
	/// </summary>
	public int GetBattleResidentIndex(Human h)
	{
		for (int i = 0; i < editResidents_.Length; i++) {
			if (editResidents_[i] == h) {
				return i;
			}
		}
		return -1;
	}
	public Vector<Human> GetBattleResidentList()
	{
		Vector<Human> list = new Vector<Human>();
		for (int i = 0; i < editResidents_.Length; i++) {
			if (editResidents_[i] != null) {
				list.AddElement(editResidents_[i]);
			}
		}
		return list;
	}
	/// <summary>
	/// Elements 1..4 beat the next in a ring (1 > 2 > 3 > 4 > 1); 0 has none. 0 = favourable for
	/// the attacker, 2 = unfavourable, 1 = even.
	/// </summary>
	public int GetElementAffinity(int atk, int def)
	{
		if (atk == 0 || def == 0) {
			return 1;
		}
		return def == atk % 4 + 1 ? 0 : atk == def % 4 + 1 ? 2 : 1;
	}
	/// <summary>
	/// The party tactics of save slot 27 (modes 0..2; mode 3, per member, is read by Human itself).
	/// </summary>
	public SakusenData GetSakusen()
	{
		return sakusenData_[save_.ints[27]];
	}
}
}
