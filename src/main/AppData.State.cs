using System;
using java.lang;
using java.util;
using java.io;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.form;
using main;
using data;
using game;
using form;
using system.friend;
using system.friend.ui;
using system.form;

namespace main {
public partial class AppData {
	public Human[] editResidents_;
	public Vector<StageItemData> editStageItem_;
	public Gakkou gakkou_;
	public Vector<Syugyou> syugyouList_;
	public Vector<Takarabako> takarabako_;
	public void AddExpHonbu(int expGain) { throw new NotImplementedException(); }
	public void AddMedal(int point, int p1) { throw new NotImplementedException(); }
	public void AddMoney(int rewardMoney) { throw new NotImplementedException(); }
	public void AddResearchPoint(int p0) { throw new NotImplementedException(); }
	public Human AddResident(int id) { throw new NotImplementedException(); }
	public void AddResidentBox(int p0) { throw new NotImplementedException(); }
	public void AddStamina(int p0) { throw new NotImplementedException(); }
	public bool CheckAlreadyEvent(int p0) { throw new NotImplementedException(); }
	public SubForm ExecEvent(int p0, object p1 = default, int[] p2 = default) { throw new NotImplementedException(); }
	public void ExecuteScript(int[] itemScript, bool p1, object p2, object p3, int p4 = default) { throw new NotImplementedException(); }
	public int GetExp() { throw new NotImplementedException(); }
	public int GetItemShopLevel() { throw new NotImplementedException(); }
	public int GetMedal() { throw new NotImplementedException(); }
	public int GetMoney() { throw new NotImplementedException(); }
	public int GetNextExpHonbu(int p0) { throw new NotImplementedException(); }
	public int GetRank() { throw new NotImplementedException(); }
	public long GetResearchPoint() { throw new NotImplementedException(); }
	public Vector GetResidentItemList() { throw new NotImplementedException(); }
	public int GetResidentLimitNum() { throw new NotImplementedException(); }
	public int GetStamina() { throw new NotImplementedException(); }
	public int GetStaminaMax() { throw new NotImplementedException(); }
	public int GetStaminaRecoverySecond() { throw new NotImplementedException(); }
	public bool IsBattleMember(Human selected) { throw new NotImplementedException(); }
	public bool IsBonusDayTakarabakoRank() { throw new NotImplementedException(); }
	public bool IsSyugyouHuman(Human selected) { throw new NotImplementedException(); }
	public void RemoveBattleResident(Human material) { throw new NotImplementedException(); }
	public void RemoveHuman(Human human) { throw new NotImplementedException(); }
	public Vector SortResidentList(Vector ary3, int value1) { throw new NotImplementedException(); }
	public void SubMedal(int p0) { throw new NotImplementedException(); }
	public void SubMoney(int cost) { throw new NotImplementedException(); }
	public void SubResearchPoint(long p0) { throw new NotImplementedException(); }
	public void SubStamina(int p0) { throw new NotImplementedException(); }
	// Hooks of the save (system.BririlinService): the state this part keeps beyond save_.ints.
	public void NewGameState() { throw new NotImplementedException(); }
	public void SerializeState(OutputStream os) { throw new NotImplementedException(); }
	public void DeserializeState(InputStream stream) { throw new NotImplementedException(); }
}
}
