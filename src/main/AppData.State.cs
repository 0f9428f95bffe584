using System;
using java.lang;
using java.util;
using java.io;
using kairo.unity.util;
using data;
using game;
using form;
using system.friend;

namespace main {
public partial class AppData {
	// Save slots (save_.ints) of the state part; the screens read 27, 29..36, 52 and 61..67 by number.
	public const int SLOT_MONEY = 0;
	public const int SLOT_MEDAL = 1;
	public const int SLOT_RESEARCH_POINT = 2;
	public const int SLOT_STAMINA = 3;
	public const int SLOT_RANK = 4;
	public const int SLOT_EXP = 5;
	public const int SLOT_RESIDENT_BOX = 6;
	public const int SLOT_DAY = 7;
	public const int SLOT_STAMINA_TIME = 18;
	public const int RESIDENT_NUM_BASE = 30;
	public const int STAMINA_MAX_BASE = 20;
	public const int STAMINA_RECOVERY_SECOND = 300;
	public Human[] editResidents_;
	public Vector<StageItemData> editStageItem_;
	public Gakkou gakkou_;
	public Vector<Syugyou> syugyouList_;
	public Vector<Takarabako> takarabako_;
	private Vector<int> eventDone_ = new Vector<int>();
	private int GetInt(int slot) { return save_.ints[slot]; }
	private void SetInt(int slot, int v) { save_.ints[slot] = new SecureInt(v); }
	// Bonus of the school's rooms; the school exists once a game is started or loaded.
	private int HeyaBonus(Func<HeyaData, int> f) { return gakkou_ == null ? 0 : gakkou_.GetBonus(f); }
	// Seconds on the game clock (GetTimeMillis), shared by stamina, chests and training.
	public static int GetSecond() { return (int)(GetTimeMillis() / 1000); }

	public int GetMoney() { return GetInt(SLOT_MONEY); }
	public void AddMoney(int rewardMoney) { SetInt(SLOT_MONEY, GetMoney() + rewardMoney); }
	public void SubMoney(int cost) { SetInt(SLOT_MONEY, GetMoney() - cost); }
	public int GetMedal() { return GetInt(SLOT_MEDAL); }
	public void AddMedal(int point, int p1) { SetInt(SLOT_MEDAL, GetMedal() + point); }
	public void SubMedal(int point) { SetInt(SLOT_MEDAL, GetMedal() - point); }
	public long GetResearchPoint() { return GetInt(SLOT_RESEARCH_POINT); }
	public void AddResearchPoint(int point) { SetInt(SLOT_RESEARCH_POINT, (int)GetResearchPoint() + point); }
	public void SubResearchPoint(long point) { SetInt(SLOT_RESEARCH_POINT, (int)(GetResearchPoint() - point)); }

	public int GetRank() { return GetInt(SLOT_RANK); }
	public int GetExp() { return GetInt(SLOT_EXP); }
	public int GetNextExpHonbu(int rank) { return 100 * rank; }
	// The rank rises here, inside the call: the stage-clear tally compares the rank before and after.
	public void AddExpHonbu(int expGain)
	{
		int exp = GetExp() + expGain;
		int rank = GetRank();
		while (exp >= GetNextExpHonbu(rank)) {
			exp -= GetNextExpHonbu(rank);
			rank++;
		}
		SetInt(SLOT_EXP, exp);
		SetInt(SLOT_RANK, rank);
	}

	public int GetStaminaMax() { return STAMINA_MAX_BASE + HeyaBonus(h => h.bonusStaminaMax_); }
	public int GetStaminaRecoverySecond() { return STAMINA_RECOVERY_SECOND - HeyaBonus(h => h.bonusStaminaKaihukuSecond_); }
	// Slot 18 holds the second the next point started to recover, 0 while stamina is full.
	private void UpdateStamina()
	{
		int stamina = GetInt(SLOT_STAMINA);
		int start = GetInt(SLOT_STAMINA_TIME);
		if (stamina >= GetStaminaMax()) {
			SetInt(SLOT_STAMINA_TIME, 0);
		} else if (start == 0) {
			SetInt(SLOT_STAMINA_TIME, GetSecond());
		} else {
			int n = (GetSecond() - start) / GetStaminaRecoverySecond();
			if (n <= 0) return;
			stamina = Math.Min(stamina + n, GetStaminaMax());
			SetInt(SLOT_STAMINA, stamina);
			SetInt(SLOT_STAMINA_TIME, stamina >= GetStaminaMax() ? 0 : start + n * GetStaminaRecoverySecond());
		}
	}
	public int GetStamina() { UpdateStamina(); return GetInt(SLOT_STAMINA); }
	public void AddStamina(int stamina) { SetInt(SLOT_STAMINA, Math.Min(GetStamina() + stamina, GetStaminaMax())); UpdateStamina(); }
	public void SubStamina(int stamina) { SetInt(SLOT_STAMINA, GetStamina() - stamina); UpdateStamina(); }

	public int GetResidentLimitNum() { return RESIDENT_NUM_BASE + GetInt(SLOT_RESIDENT_BOX) + HeyaBonus(h => h.bonusResidentNum_); }
	public void AddResidentBox(int count) { SetInt(SLOT_RESIDENT_BOX, GetInt(SLOT_RESIDENT_BOX) + count); }
	public int GetItemShopLevel() { return HeyaBonus(h => h.type_ == 6 ? 1 : 0); }
	// Weekends are the chests' bonus days.
	public bool IsBonusDayTakarabakoRank()
	{
		DayOfWeek d = DateTimeOffset.FromUnixTimeMilliseconds(GetTimeMillis()).LocalDateTime.DayOfWeek;
		return d == DayOfWeek.Saturday || d == DayOfWeek.Sunday;
	}

	// No box limit is checked here: callers that add fighters never check it either.
	public Human AddResident(int id)
	{
		Human h = new Human();
		h.characterIndex_ = id;
		h.InitializeValue();
		// Own fighters are numbered after the highest one (friends' ids lie far above).
		foreach (Human r in residents_) h.id_ = Math.Max(h.id_, r.id_);
		h.id_++;
		h.GetCharacter().ChangeState(Character.STATE_FINDED);
		residents_.AddElement(h);
		return h;
	}
	public void RemoveHuman(Human human)
	{
		residents_.RemoveElement(human);
		humans_.RemoveElement(human);
		friends_.RemoveElement(human);
		if (human.friend_ != null) MyFriend.GetInstance().friends_.RemoveElement(human.friend_);
	}
	public void RemoveBattleResident(Human material)
	{
		for (int i = 0; i < editResidents_.Length; i++) {
			if (editResidents_[i] == material) editResidents_[i] = null;
		}
	}
	public bool IsBattleMember(Human selected) { return Array.IndexOf(editResidents_, selected) != -1; }
	public bool IsSyugyouHuman(Human selected)
	{
		foreach (Syugyou s in syugyouList_) {
			if (s.mapgroup_ != null && s.residents_.Contains(selected)) return true;
		}
		return false;
	}
	// Sort keys: 0 order of arrival, 1 level, 2 rarity, 3 element; ties keep the order of arrival.
	public Vector SortResidentList(Vector residents, int sortKey)
	{
		System.Collections.Generic.List<Human> list = new System.Collections.Generic.List<Human>();
		foreach (object o in residents) list.Add((Human)o);
		Vector sorted = new Vector();
		foreach (Human h in System.Linq.Enumerable.ThenBy(System.Linq.Enumerable.OrderBy(list, h => sortKey == 1 ? -h.GetLevel() : sortKey == 2 ? -h.GetCharacter().star_ : sortKey == 3 ? h.GetElement() : 0), h => residents_.IndexOf(h))) {
			sorted.AddElement(h);
		}
		return sorted;
	}
	public Vector GetResidentItemList()
	{
		Vector items = new Vector();
		foreach (StageItemData item in stageItemData_) {
			if (item != null && item.GetStock() > 0) items.AddElement(item);
		}
		return items;
	}

	public bool CheckAlreadyEvent(int id) { return eventDone_.Contains(id); }
	// What the home checks when it is back on top: on a new day (slot SLOT_DAY) the daily achievements can be
	// claimed again; the events checked at home (type 1: the welcome and other tutorials the called ones wait
	// for, the recycle shops by HQ rank) run in id order once their terms hold, until one shows its talk.
	public void UpdateHome()
	{
		int day = (int)(GetTimeMillis() / 86400000L);
		if (GetInt(SLOT_DAY) != day) {
			SetInt(SLOT_DAY, day);
			foreach (ZissekiData z in zissekiData_) {
				if (z.type_ == 1) z.count_ = 0;
			}
		}
		foreach (EventData e in eventData_) {
			if (e == null || e.type_ != 1 || CheckAlreadyEvent(e.id_)) continue;
			bool term = true;
			foreach (int[] t in e.termsScript_) term &= t[0] == EventData.TERM_HONBU_RANK && GetRank() >= t[2];
			if (term && ExecEvent(e.id_) != null) return;
		}
	}
	// Runs the exec script of event id once; its talk is pushed as a dialog and returned (null when silent).
	// args fill <0>.. of the talk (a fighter id is shown as that fighter's name).
	public SubForm ExecEvent(int id, object p1 = default, int[] args = default)
	{
		if (CheckAlreadyEvent(id)) return null;
		eventDone_.AddElement(id);
		// The table sits at the index of each id (absent ids are null).
		if (id >= eventData_.Length || eventData_[id] == null) return null;
		string talk = "";
		foreach (int[] cmd in eventData_[id].execsScript_) {
			string line = RunScript(cmd);
			if (line != null) talk += (talk.Length > 0 ? "\n" : "") + line;
		}
		if (talk.Length == 0) return null;
		if (args != null && args.Length > 0) {
			Human h = GetHuman(args[0]);
			talk = StringUtil.Replace(talk, h != null ? h.GetName() : JString.ValueOf(args[0]));
		}
		return ShowTalk(talk);
	}
	// One command of an item's or achievement's script; a talk shows as ExecEvent's does.
	public void ExecuteScript(int[] itemScript, bool p1, object p2, object p3, int p4 = default)
	{
		string line = RunScript(itemScript);
		if (line != null) ShowTalk(line);
	}
	// One SCR_* command of EventData; returns the text of a talk command, else null.
	private string RunScript(int[] c)
	{
		int v = c.Length > 1 ? c[1] : 0;
		switch (c[0]) {
		case EventData.SCR_MONEY: AddMoney(v); break;
		case EventData.SCR_EVENT: ExecEvent(v); break;
		case EventData.SCR_RESEARCH_POINT: AddResearchPoint(v); break;
		case EventData.SCR_TICKET: AddMedal(v, 0); break;
		case EventData.SCR_TALK: case EventData.SCR_NEWS: case EventData.SCR_EVTMSG:
		case EventData.SCR_TALK_CHARACTER: case EventData.SCR_TALK_LEADER:
			return EventData.stringTable_[c[c.Length - 1]];
		case EventData.SCR_TAKARABAKO_ITEM: takarabako_.AddElement(new Takarabako(stageItemData_[v], 7200L)); break;
		case EventData.SCR_TAKARABAKO_CHARACTER: takarabako_.AddElement(new Takarabako(characters_[v], 7200L)); break;
		case EventData.SCR_ITEM: case EventData.SCR_BATTLE_ITEM: stageItemData_[v].AddStock(c.Length > 2 ? c[2] : 1); break;
		case EventData.SCR_CHARACTER: AddResident(v); break;
		case EventData.SCR_RARE_TAKARABAKO_CHARACTER: takarabako_.AddElement(new Takarabako(PickCharacter(true), 7200L)); break;
		case EventData.SCR_RARE_TAKARABAKO_SKILL: takarabako_.AddElement(new Takarabako(PickItem(2), 7200L)); break;
		case EventData.SCR_RARE_TAKARABAKO_NOURYOKU: takarabako_.AddElement(new Takarabako(PickItem(3), 7200L)); break;
		case EventData.SCR_RARE_TAKARABAKO: RunScript(new int[] { EventData.SCR_RARE_TAKARABAKO_CHARACTER + Random(3) }); break;
		case EventData.SCR_RANDOM_ITEM: PickItem(-1).AddStock(1); break;
		case EventData.SCR_RESIDENT_NUM_UP: AddResidentBox(v); break;
		}
		return null;
	}
	// A random rare character (or any character), or a random item of the given type (-1 any).
	public Character PickCharacter(bool rare)
	{
		Vector<Character> list = new Vector<Character>();
		foreach (Character c in characters_) {
			if (c != null && (!rare || c.IsRare())) list.AddElement(c);
		}
		return list.ElementAt(Random(list.Size()));
	}
	public StageItemData PickItem(int type)
	{
		Vector<StageItemData> list = new Vector<StageItemData>();
		foreach (StageItemData item in stageItemData_) {
			if (item != null && (type == -1 || item.type_ == type)) list.AddElement(item);
		}
		return list.ElementAt(Random(list.Size()));
	}
	// The talk shows as a message dialog (MakeDialog's type 1) on top of the forms.
	private SubForm ShowTalk(string talk)
	{
		SubForm dialog = new SubForm(1);
		dialog.text_ = talk;
		dialog.Push(dialog);
		return dialog;
	}

	// The state beyond save_.ints: party, battle items, chests, training, school and events done.
	public void NewGameState()
	{
		ResetState();
		SetInt(SLOT_MONEY, 1000);
		SetInt(SLOT_RANK, 1);
		SetInt(SLOT_STAMINA, GetStaminaMax());
		for (int i = 0; i < 3 && i < residents_.Size(); i++) editResidents_[i] = residents_.ElementAt(i);
	}
	private void ResetState()
	{
		gakkou_ = new Gakkou();
		editResidents_ = new Human[4];
		editStageItem_ = new Vector<StageItemData>();
		takarabako_ = new Vector<Takarabako>();
		syugyouList_ = new Vector<Syugyou>();
		for (int i = 0; i < 3; i++) {
			Syugyou s = new Syugyou();
			s.enable_ = i == 0;
			syugyouList_.AddElement(s);
		}
		eventDone_ = new Vector<int>();
	}
	public void SerializeState(OutputStream os)
	{
		for (int i = 0; i < editResidents_.Length; i++) StreamUtil.WriteInt(os, editResidents_[i] != null ? editResidents_[i].id_ : -1);
		StreamUtil.WriteInt(os, editStageItem_.Size());
		foreach (StageItemData item in editStageItem_) StreamUtil.WriteInt(os, item.id_);
		StreamUtil.WriteInt(os, takarabako_.Size());
		foreach (Takarabako t in takarabako_) t.Serialize(os);
		StreamUtil.WriteInt(os, syugyouList_.Size());
		foreach (Syugyou s in syugyouList_) s.Serialize(os);
		gakkou_.Serialize(os);
		StreamUtil.WriteInt(os, eventDone_.Size());
		foreach (int id in eventDone_) StreamUtil.WriteInt(os, id);
	}
	public void DeserializeState(InputStream stream)
	{
		ResetState();
		for (int i = 0; i < editResidents_.Length; i++) editResidents_[i] = GetHuman(StreamUtil.ReadInt(stream));
		for (int n = StreamUtil.ReadInt(stream); n > 0; n--) editStageItem_.AddElement(stageItemData_[StreamUtil.ReadInt(stream)]);
		for (int n = StreamUtil.ReadInt(stream); n > 0; n--) {
			Takarabako t = new Takarabako();
			t.Deserialize(stream);
			// A chest whose time ran out while the game was closed is gone.
			if (t.second_ > 0) takarabako_.AddElement(t);
		}
		syugyouList_.RemoveAllElements();
		for (int n = StreamUtil.ReadInt(stream); n > 0; n--) {
			Syugyou s = new Syugyou();
			s.Deserialize(stream);
			syugyouList_.AddElement(s);
		}
		gakkou_.Deserialize(stream);
		for (int n = StreamUtil.ReadInt(stream); n > 0; n--) eventDone_.AddElement(StreamUtil.ReadInt(stream));
	}
}
}
