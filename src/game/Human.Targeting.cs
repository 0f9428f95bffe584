/*
 * Chooses targets, escape cells and attack motions for a battle unit, and reads its skills,
 * nouryoku, sakusen settings and kenkou. Most targeting routines scan apdat_.battleHumans_ and
 * skip units that are hidden, at zero HP, on the own side, outside CheckLot or, for type 1, on a
 * stage other than the current one. They differ only in how they rank the units that remain.
 * GetAttackTarget picks a routine, mostly from the neraikata value, and falls back to
 * get_target_random when that routine returns null. SetTarget keeps target_ and also a sticky
 * lock_, which get_target returns before anything else.
 */
using System;
using java.lang;
using java.util;
using kairo.unity;
using kairo.unity.util;
using main;
using system.friend.ui;
using data;
namespace game {
public partial class Human {
	/// <summary>
	/// True when another live, visible unit in state 2, STATE_WAIT_ATTACK or STATE_ATTACK shares this unit's
	/// cell or overlaps its body cells. A moveCount_ of 2 or more always gives false, whatever the
	/// neighbours are.
	/// </summary>
	public bool IsEncircleBodyWaitState()
	{
		if (moveCount_ >= 2) {
			return false;
		}
		Character ch = GetCharacter();
		int[] l = apdat_.stageMap_.GetCellLocation(x_, y_);
		int[][] body = AppData.BODY_CELL_LOCATION[ch.bodySize_];
		for (int i = 0; i < apdat_.battleHumans_.Size(); i++) {
			Human h = apdat_.battleHumans_.ElementAt(i);
			if (h == this) {
				continue;
			}
			if (!h.Visible()) {
				continue;
			}
			if (h.GetHp() <= 0) {
				continue;
			}
			if (h.type_ == 1 && h.stageIndex_ != apdat_.stageMap_.stageIndex_) {
				continue;
			}
			if (h.state_ != 2 && h.state_ != STATE_WAIT_ATTACK && h.state_ != STATE_ATTACK) {
				continue;
			}
			int[] l2 = apdat_.stageMap_.GetCellLocation(h.x_, h.y_);
			// A shared anchor cell counts as overlap whatever the two body sizes are.
			if (l2[0] == l[0] && l2[1] == l[1]) {
				return true;
			}
			Character chOther = h.GetCharacter();
			// When this unit is the larger one and at least size 2, only the shared-anchor test
			// above applies to this neighbour, and the body-cell comparison is skipped.
			if (ch.bodySize_ > chOther.bodySize_ && ch.bodySize_ >= 2) {
				continue;
			}
			int[][] bodyOther = AppData.BODY_CELL_LOCATION[chOther.bodySize_];
			// Compares every body cell of this unit with every body cell of the neighbour. Each
			// cell is an offset from the anchor cell that GetCellLocation gives.
			for (int j = 0; j < body.Length; j++) {
				int xi = l[0] + body[j][0];
				int yi = l[1] + body[j][1];
				// Only this unit's body cells go through CheckLot; the neighbour's cells are
				// compared unfiltered.
				if (!apdat_.stageMap_.CheckLot(xi, yi)) {
					continue;
				}
				for (int k = 0; k < bodyOther.Length; k++) {
					int xi2 = l2[0] + bodyOther[k][0];
					int yi2 = l2[1] + bodyOther[k][1];
					if (xi == xi2 && yi == yi2) {
						return true;
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Tells whether cell (xi, yi) is covered by a body cell of any other live, visible unit.
	/// Unlike IsEncircleBodyWaitState, it ignores the other unit's state and this unit's own body
	/// size. Cells failing CheckLot never match.
	/// </summary>
	public bool IsEncircle(int xi, int yi)
	{
		for (int i = 0; i < apdat_.battleHumans_.Size(); i++) {
			Human h = apdat_.battleHumans_.ElementAt(i);
			if (h == this) {
				continue;
			}
			if (h.type_ == 1 && h.stageIndex_ != apdat_.stageMap_.stageIndex_) {
				continue;
			}
			if (!h.Visible()) {
				continue;
			}
			if (h.GetHp() <= 0) {
				continue;
			}
			Character ch = h.GetCharacter();
			int[][] body = AppData.BODY_CELL_LOCATION[ch.bodySize_];
			int[] l2 = apdat_.stageMap_.GetCellLocation(h.x_, h.y_);
			for (int j = 0; j < body.Length; j++) {
				int xi2 = l2[0] + body[j][0];
				int yi2 = l2[1] + body[j][1];
				if (!apdat_.stageMap_.CheckLot(xi2, yi2)) {
					continue;
				}
				if (xi == xi2 && yi == yi2) {
					return true;
				}
			}
		}
		return false;
	}
	public bool CheckAttackHumans()
	{
		return apdat_.stageMap_.CheckAttackOtherHuman(this);
	}
	/// <summary>
	/// Switching to a different target clears the remembered attack cell by setting both
	/// coordinates to int.MaxValue; reassigning the same target keeps it. lock_ is set only while
	/// it is null, so the first non-null target stays locked even after target_ changes or is
	/// cleared.
	/// </summary>
	public void SetTarget(Human target)
	{
		if (target_ != target) {
			attackXi_ = int.MaxValue;
			attackYi_ = int.MaxValue;
		}
		target_ = target;
		if (lock_ == null && target != null) {
			lock_ = target;
		}
	}
	public void SetDir(int dir)
	{
		// Logs the old and new direction only for the character whose index equals
		// _debugCharacterIndex.
		if (characterIndex_ == _debugCharacterIndex) {
			Log.Info("@@ " + GetName() + " " + dir_ + " " + dir);
		}
		dir_ = dir;
	}
	/// <summary>
	/// Returns the first cell from GetArroundCell(..., 3) that lies in the data range and has no
	/// unit on it, or null when none is free.
	/// </summary>
	public int[] GetEscapeCell()
	{
		// onHumans_ is refreshed first so the occupancy test below sees current positions; it is
		// indexed [y][x].
		apdat_.stageMap_.UpdateOnHumans();
		int[] index = apdat_.stageMap_.GetCellLocation(x_, y_);
		Vector<int[]> cells = apdat_.stageMap_.GetArroundCell(index[0], index[1], 3);
		for (int i = 0; i < cells.Size(); i++) {
			int[] c = cells.ElementAt(i);
			if (!apdat_.stageMap_.CheckDataRange(c[0], c[1])) {
				continue;
			}
			if (apdat_.stageMap_.onHumans_[c[1]][c[0]] == 0) {
				return c;
			}
		}
		return null;
	}
	/// <summary>
	/// Works like GetEscapeCell, but passes 4 to GetArroundCell and starts at a random position,
	/// wrapping around the list. With 8 cells and rnd 5 it tests indices 5, 6, 7, 0, 1 and so on.
	/// </summary>
	public int[] GetEscapeCell2()
	{
		apdat_.stageMap_.UpdateOnHumans();
		int[] index = apdat_.stageMap_.GetCellLocation(x_, y_);
		Vector<int[]> cells = apdat_.stageMap_.GetArroundCell(index[0], index[1], 4);
		int rnd = AppData.Random4battle(cells.Size());
		for (int j = 0; j < cells.Size(); j++) {
			int i = (j + rnd) % cells.Size();
			int[] c = cells.ElementAt(i);
			if (!apdat_.stageMap_.CheckDataRange(c[0], c[1])) {
				continue;
			}
			if (apdat_.stageMap_.onHumans_[c[1]][c[0]] == 0) {
				return c;
			}
		}
		return null;
	}
	public Skill GetSkill()
	{
		// Both -1 and any index past the end of skill_ give null.
		if (skillIndex_ == -1 || skillIndex_ >= skill_.Size()) {
			return null;
		}
		return skill_.ElementAt(skillIndex_);
	}
	/// <summary>
	/// Returns the first skill whose attackId_ matches, or null.
	/// </summary>
	public Skill GetAttackSkill(int attackId)
	{
		for (int i = 0; i < skill_.Size(); i++) {
			Skill sk = skill_.ElementAt(i);
			if (attackId == sk.attackId_) {
				return sk;
			}
		}
		return null;
	}
	public void SetCorrectWait(int wait)
	{
		correctWait_ = wait;
	}
	/// <summary>
	/// Returns false when the current attackId_ matches one of this unit's own skills, when the
	/// unit is dead or hidden, or while it is in STATE_DAMAGE or STATE_ATTACK; otherwise true.
	/// </summary>
	public bool IsOKSkill()
	{
		Skill sk = GetAttackSkill(attackId_);
		if (sk != null) {
			return false;
		}
		if (GetHp() <= 0 || !Visible()) {
			return false;
		}
		if (state_ == STATE_DAMAGE || state_ == STATE_ATTACK) {
			return false;
		}
		return true;
	}
	public bool IsSkill()
	{
		return IsSkill(attackId_);
	}
	public bool IsSkill(int attackId)
	{
		// Out-of-range ids, negative ones included, are not skills; otherwise the result is flag 8
		// of that attack motion data, read through Check.
		if (attackId < 0 || attackId >= apdat_.attackMotionData_.Length) {
			return false;
		}
		return apdat_.attackMotionData_[attackId].Check(8);
	}
	/// <summary>
	/// Type 1 units on a map whose sakusen_ is -1 use get_target. Otherwise neraikata 0 uses near,
	/// 1 affinity and 2 bunsan. Any other value uses get_target, including the -1 that
	/// GetSakusenNeraikata returns by default. A null from any of these falls back to
	/// get_target_random.
	/// </summary>
	public Human GetAttackTarget()
	{
		Human tg = null;
		if (type_ == 1 && apdat_.stageMap_.mapData_.sakusen_ == -1) {
			tg = get_target();
		} else {
			int neraikata = GetSakusenNeraikata();
			if (neraikata == 0) {
				tg = get_target_near();
			} else if (neraikata == 1) {
				tg = get_target_affinity();
			} else if (neraikata == 2) {
				tg = get_target_bunsan();
			} else {
				tg = get_target();
			}
		}
		if (tg == null) {
			tg = get_target_random();
		}
		return tg;
	}
	public Human get_target_affinity()
	{
		return get_target_affinity(false);
	}

	/// <summary>
	/// Collects opponents for which GetElementAffinity of this unit's element against theirs is 0,
	/// scanning from a random start. With only_target, it returns the first match already targeted
	/// by some unit in hm, or else the last match seen. Without it, it returns the match that the
	/// fewest units in battleHumans_ target, falling back to get_target_random.
	/// </summary>
	public Human get_target_affinity(bool only_target)
	{
		Human id = null;
		Human idtmp = null;
		Vector<Human> hm;
		// Type 0 units search GetEnemies and other types search the battle resident list;
		// same-type entries are skipped either way.
		if (type_ == 0) {
			hm = apdat_.stageMap_.GetEnemies();
		} else {
			hm = apdat_.GetBattleResidentList();
		}
		int rnd = AppData.Random4battle(hm.Size());
		Vector<Human> vec = new Vector<Human>();
		for (int j = 0; j < hm.Size(); j++) {
			int i = (j + rnd) % hm.Size();
			Human h = hm.ElementAt(i);
			if (h.type_ == type_) {
				continue;
			}
			if (!h.Visible()) {
				continue;
			}
			if (h.hp_ <= 0) {
				continue;
			}
			if (h.type_ == 1 && h.stageIndex_ != apdat_.stageMap_.stageIndex_) {
				continue;
			}
			int[] cell = apdat_.stageMap_.GetCellLocation(h.x_, h.y_);
			if (!apdat_.stageMap_.CheckLot(cell[0], cell[1])) {
				continue;
			}
			if (apdat_.GetElementAffinity(GetElement(), h.GetElement()) == 0) {
				if (only_target) {
					bool b = false;
					for (int k = 0; k < hm.Size(); k++) {
						Human h1 = hm.ElementAt(k);
						if (h1.target_ == h) {
							b = true;
						}
					}
					if (b) {
						return h;
					}
					idtmp = h;
				} else {
					vec.AddElement(h);
				}
			}
		}
		if (only_target && idtmp != null) {
			return idtmp;
		}
		if (vec.Size() > 0) {
			int[] anum = new int[vec.Size()];
			for (int j = 0; j < vec.Size(); j++) {
				Human h = vec.ElementAt(j);
				for (int k = 0; k < apdat_.battleHumans_.Size(); k++) {
					Human h1 = apdat_.battleHumans_.ElementAt(k);
					if (h1.target_ == h) {
						anum[j]++;
					}
				}
			}
			// Picks the first index with the smallest count, because only a strictly smaller count
			// replaces li; counts {2, 0, 0} give index 1.
			int li = 0;
			for (int j = 1; j < anum.Length; j++) {
				if (anum[li] > anum[j]) {
					li = j;
				}
			}
			id = vec.ElementAt(li);
		}
		if (id == null) {
			id = get_target_random();
		}
		return id;
	}
	/// <summary>
	/// Works like the affinity search without the element test: it picks the valid opponent that
	/// the fewest units currently target. Ties go to the earlier entry in the randomly rotated
	/// order. An empty source list returns null at once instead of using the random fallback.
	/// </summary>
	public Human get_target_bunsan()
	{
		Human id = null;
		Vector<Human> hm;
		if (type_ == 0) {
			hm = apdat_.stageMap_.GetAvailableEnemyList();
		} else {
			hm = apdat_.GetBattleResidentList();
		}
		if (hm.Size() == 0) {
			return null;
		}
		Vector<Human> vec = new Vector<Human>();
		int rnd = AppData.Random4battle(hm.Size());
		for (int j = 0; j < hm.Size(); j++) {
			int i = (j + rnd) % hm.Size();
			Human h = hm.ElementAt(i);
			if (h.type_ == type_) {
				continue;
			}
			if (!h.Visible()) {
				continue;
			}
			if (h.hp_ <= 0) {
				continue;
			}
			if (h.type_ == 1 && h.stageIndex_ != apdat_.stageMap_.stageIndex_) {
				continue;
			}
			int[] cell = apdat_.stageMap_.GetCellLocation(h.x_, h.y_);
			if (!apdat_.stageMap_.CheckLot(cell[0], cell[1])) {
				continue;
			}
			vec.AddElement(h);
		}
		if (vec.Size() > 0) {
			int[] anum = new int[vec.Size()];
			for (int j = 0; j < vec.Size(); j++) {
				Human h = vec.ElementAt(j);
				for (int k = 0; k < apdat_.battleHumans_.Size(); k++) {
					Human h1 = apdat_.battleHumans_.ElementAt(k);
					if (h1.target_ == h) {
						anum[j]++;
					}
				}
			}
			int li = 0;
			for (int j = 1; j < anum.Length; j++) {
				if (anum[li] > anum[j]) {
					li = j;
				}
			}
			id = vec.ElementAt(li);
		}
		if (id == null) {
			id = get_target_random();
		}
		return id;
	}
	/// <summary>
	/// Returns lock_ when set. Otherwise it returns the first valid opponent already targeting this
	/// unit. Failing that, it picks the opponent with the smallest vertical distance to this unit,
	/// keeping the earlier one on ties. If none qualifies it uses get_target_near.
	/// </summary>
	public Human get_target()
	{
		if (lock_ != null) {
			return lock_;
		}
		for (int i = 0; i < apdat_.battleHumans_.Size(); i++) {
			Human h = apdat_.battleHumans_.ElementAt(i);
			if (h.type_ == type_) {
				continue;
			}
			if (!h.Visible()) {
				continue;
			}
			if (h.GetHp() <= 0) {
				continue;
			}
			int[] cell = apdat_.stageMap_.GetCellLocation(h.x_, h.y_);
			if (!apdat_.stageMap_.CheckLot(cell[0], cell[1])) {
				continue;
			}
			// Units with FLAG_APPEAR_STAGE set are never chosen by this method.
			if (BitUtil.Check(h.flag_, FLAG_APPEAR_STAGE)) {
				continue;
			}
			if (h.target_ == this) {
				return h;
			}
		}
		Human id = null;
		for (int i = 0; i < apdat_.battleHumans_.Size(); i++) {
			Human h = apdat_.battleHumans_.ElementAt(i);
			if (h.type_ == type_) {
				continue;
			}
			if (!h.Visible()) {
				continue;
			}
			if (h.GetHp() <= 0) {
				continue;
			}
			int[] cell = apdat_.stageMap_.GetCellLocation(h.x_, h.y_);
			if (!apdat_.stageMap_.CheckLot(cell[0], cell[1])) {
				continue;
			}
			if (BitUtil.Check(h.flag_, FLAG_APPEAR_STAGE)) {
				continue;
			}
			bool b = true;
			for (int j = 0; j < apdat_.battleHumans_.Size(); j++) {
				Human h1 = apdat_.battleHumans_.ElementAt(j);
				if (h1.type_ != type_) {
					continue;
				}
				if (!h1.Visible()) {
					continue;
				}
				if (h1.GetHp() <= 0) {
					continue;
				}
				if (h1.type_ == 1 && h1.stageIndex_ != apdat_.stageMap_.stageIndex_) {
					continue;
				}
				// An opponent in a mutual pair with a live ally, where each one's target_ is the
				// other, is left out.
				if (h1.target_ == h && h.target_ == h1) {
					b = false;
					break;
				}
			}
			if (!b) {
				continue;
			}
			if (id == null) {
				id = h;
			} else {
				float d = JMath.Abs(id.y_ - y_);
				float d2 = JMath.Abs(h.y_ - y_);
				if (d2 < d) {
					id = h;
				}
			}
		}
		if (id == null) {
			id = get_target_near();
		}
		return id;
	}
	/// <summary>
	/// Rotates the scan start by an offset from Random4battle, then overwrites id on every valid
	/// opponent. The result is the last valid one in that rotated order, or null when none is
	/// valid.
	/// </summary>
	public Human get_target_random()
	{
		Human id = null;
		int rnd = AppData.Random4battle(apdat_.battleHumans_.Size(), this);
		for (int j = 0; j < apdat_.battleHumans_.Size(); j++) {
			int i = (j + rnd) % apdat_.battleHumans_.Size();
			Human h = apdat_.battleHumans_.ElementAt(i);
			if (h.type_ == type_) {
				continue;
			}
			if (!h.Visible()) {
				continue;
			}
			if (h.GetHp() <= 0) {
				continue;
			}
			int[] cell = apdat_.stageMap_.GetCellLocation(h.x_, h.y_);
			if (!apdat_.stageMap_.CheckLot(cell[0], cell[1])) {
				continue;
			}
			if (h.type_ == 1 && h.stageIndex_ != apdat_.stageMap_.stageIndex_) {
				continue;
			}
			id = h;
		}
		return id;
	}
	/// <summary>
	/// Finds the nearest valid opponent by squared distance, and a tie keeps the earlier entry.
	/// From (0, 0), an opponent at (3, 4) and one at (5, 0) both give 25, so the first in the list
	/// wins.
	/// </summary>
	public Human get_target_near()
	{
		Human id = null;
		for (int i = 0; i < apdat_.battleHumans_.Size(); i++) {
			Human h = apdat_.battleHumans_.ElementAt(i);
			if (h.type_ == type_) {
				continue;
			}
			if (!h.Visible()) {
				continue;
			}
			if (h.GetHp() <= 0) {
				continue;
			}
			if (h.type_ == 1 && h.stageIndex_ != apdat_.stageMap_.stageIndex_) {
				continue;
			}
			int[] cell = apdat_.stageMap_.GetCellLocation(h.x_, h.y_);
			if (!apdat_.stageMap_.CheckLot(cell[0], cell[1])) {
				continue;
			}
			if (id == null) {
				id = h;
			} else {
				float length = (id.x_ - x_) * (id.x_ - x_) + (id.y_ - y_) * (id.y_ - y_);
				float d = (h.x_ - x_) * (h.x_ - x_) + (h.y_ - y_) * (h.y_ - y_);
				if (d < length) {
					id = h;
				}
			}
		}
		return id;
	}
	/// <summary>
	/// Mirrors get_target_near but keeps the larger squared distance, again keeping the earlier
	/// entry on ties.
	/// </summary>
	public Human get_target_far()
	{
		Human id = null;
		for (int i = 0; i < apdat_.battleHumans_.Size(); i++) {
			Human h = apdat_.battleHumans_.ElementAt(i);
			if (h.type_ == type_) {
				continue;
			}
			if (!h.Visible()) {
				continue;
			}
			if (h.GetHp() <= 0) {
				continue;
			}
			if (h.type_ == 1 && h.stageIndex_ != apdat_.stageMap_.stageIndex_) {
				continue;
			}
			int[] cell = apdat_.stageMap_.GetCellLocation(h.x_, h.y_);
			if (!apdat_.stageMap_.CheckLot(cell[0], cell[1])) {
				continue;
			}
			if (id == null) {
				id = h;
			} else {
				float length = (id.x_ - x_) * (id.x_ - x_) + (id.y_ - y_) * (id.y_ - y_);
				float d = (h.x_ - x_) * (h.x_ - x_) + (h.y_ - y_) * (h.y_ - y_);
				if (d > length) {
					id = h;
				}
			}
		}
		return id;
	}
	/// <summary>
	/// Returns nouryoku whose equipped state equals equip. It leaves out entries that are not
	/// enable_ and whose syuutoku level in the kosei data is above GetLevelMax.
	/// </summary>
	public Vector<Nouryoku> GetEquipNouryokuList(bool equip = true)
	{
		var ks = GetKosei();
		Vector<Nouryoku> vec = new Vector<Nouryoku>();
		for (int i = 0; i < nouryoku_.Size(); i++) {
			Nouryoku n = nouryoku_.ElementAt(i);
			if (equip != n.IsEquip()) {
				continue;
			}
			if (!n.enable_ && GetLevelMax() < ks.GetSyuutokuLevel(n.GetData())) {
				continue;
			}
			vec.AddElement(n);
		}
		return vec;
	}
	/// <summary>
	/// Applies the same filter as GetEquipNouryokuList, without the equip test.
	/// </summary>
	public Vector<Nouryoku> GetEquipNouryokuListAll()
	{
		var ks = GetKosei();
		Vector<Nouryoku> vec = new Vector<Nouryoku>();
		for (int i = 0; i < nouryoku_.Size(); i++) {
			Nouryoku n = nouryoku_.ElementAt(i);
			if (!n.enable_ && GetLevelMax() < ks.GetSyuutokuLevel(n.GetData())) {
				continue;
			}
			vec.AddElement(n);
		}
		return vec;
	}
	/// <summary>
	/// Rebuilds nouryoku_ from scratch in the kosei data's order. Each entry is enabled once
	/// GetLevel reaches its syuutoku level. An enabled entry is also equipped if GetCost plus its
	/// own cost stays within GetCostMax; the entry joins nouryoku_ before that cost check.
	/// </summary>
	public void InitializeKosei2Nouryoku()
	{
		var ks = GetKosei();
		nouryoku_ = new Vector<Nouryoku>();
		for (int i = 0; i < ks.nouryoku_.Length; i++) {
			Nouryoku n = new Nouryoku(ks.GetNouryokuData(i),
				GetLevel() >= ks.GetSyuutokuLevel(i));
			nouryoku_.AddElement(n);
			if (GetLevel() >= ks.GetSyuutokuLevel(i)) {
				if (GetCost() + n.GetCost() <= GetCostMax()) {
					n.Equip();
				}
			}
		}
	}
	public KoseiData GetKosei()
	{
		return apdat_.koseiData_[GetCharacter().kosei_];
	}
	public MotionData GetMotion()
	{
		return apdat_.motionData_[GetCharacter().motion_];
	}
	/// <summary>
	/// Any parameter id not listed returns 0.
	/// </summary>
	public int GetParam(int p)
	{
		switch (p) {
		case Character.PARAM_HP:
			return GetHpMax();
		case Character.PARAM_MP:
			return GetMpMax();
		case Character.PARAM_POWER:
			return GetPower();
		case Character.PARAM_DEFENCE:
			return GetDefence();
		case Character.PARAM_CHIRYOKU:
			return GetChiryoku();
		case Character.PARAM_SPEED:
			return GetSpeed();
		case Character.PARAM_COST:
			return GetCostMax();
		default:
			return 0;
		}
	}
	/// <summary>
	/// An equipped type 8 nouryoku supplies the next attack motion unless far is set; otherwise
	/// GetNextAttackMotion(far, exclude) decides. skp records whether a type 0 unit was on a skill
	/// before the change. If it leaves a skill after event 33 has run and before event 34 has,
	/// events 34 and 35 run.
	/// </summary>
	public void UpdateAttackMotion(bool update_attack_wait, bool update_attack_cnt, bool far = false, int exclude = -1)
	{
		bool skp = false;
		if (type_ == 0 && IsSkill()) {
			skp = true;
		}
		if (!far && GetNouryokuByType(8) != null) {
			AttackMotionData improve=GetNouryokuByType(8).GetData().GetAttackMotionData();
			attackId_ = improve.id_;
		} else {
			attackId_ = GetNextAttackMotion(far, exclude);
		}
		if (update_attack_wait) {
			attackWait_ = GetAttackInterval();
		}
		if (update_attack_cnt) {
			attackCnt_++;
		}
		if (skp && !IsSkill() && apdat_.CheckAlreadyEvent(33) && !apdat_.CheckAlreadyEvent(34)) {
			apdat_.ExecEvent(34);
			apdat_.ExecEvent(35);
		}
	}
	public bool IsBunshin()
	{
		return BitUtil.Check(flag_, 2);
	}
	public bool IsMuteki()
	{
		return ExistStageItem(8);
	}
	public bool IsPiyoPiyo()
	{
		return ExistStageItem(20);
	}
	public bool IsDoku()
	{
		return ExistStageItem(23);
	}
	/// <summary>
	/// Units with friend_ set are capped at the leader's level: level_ 30 under a level 25 leader
	/// returns 25.
	/// </summary>
	public int GetLevel()
	{
		if (friend_ != null) {
			if (level_ > apdat_.GetLeader().GetLevel()) {
				return apdat_.GetLeader().GetLevel();
			}
			return level_;
		}
		return level_;
	}
	/// <summary>
	/// Sums value_ over equipped nouryoku of the given type; the sum is 0 when none is equipped.
	/// </summary>
	public int GetNouryokuValue(int type)
	{
		int value = 0;
		for (int i = 0; i < nouryoku_.Size(); i++) {
			Nouryoku n = nouryoku_.ElementAt(i);
			if (!n.IsEquip()) {
				continue;
			}
			if (n.GetData().type_ != type) {
				continue;
			}
			value += n.GetData().value_;
		}
		return value;
	}
	public bool ExistNouryoku(int type)
	{
		for (int i = 0; i < nouryoku_.Size(); i++) {
			Nouryoku n = nouryoku_.ElementAt(i);
			if (!n.IsEquip()) {
				continue;
			}
			if (n.GetData().type_ != type) {
				continue;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns the first equipped nouryoku of that type in list order, or null.
	/// </summary>
	public Nouryoku GetNouryokuByType(int type)
	{
		for (int i = 0; i < nouryoku_.Size(); i++) {
			Nouryoku n = nouryoku_.ElementAt(i);
			if (!n.IsEquip()) {
				continue;
			}
			if (n.GetData().type_ != type) {
				continue;
			}
			return n;
		}
		return null;
	}
	/// <summary>
	/// Returns -1 when there are no battle humans. For type 0, when save_.ints[27] is 3, each
	/// resident reads its own slot ints[29 + index], so index 2 reads ints[31]. A type 0 unit
	/// missing from the resident list falls through to -1. Otherwise type 0 uses the current
	/// sakusen, and other types use the map's sakusen_ unless it is 3 or -1.
	/// </summary>
	public int GetSakusenNeraikata()
	{
		if (apdat_.battleHumans_ == null || apdat_.battleHumans_.Size() == 0) {
			return -1;
		}
		if (type_ == 0) {
			if (apdat_.save_.ints[27] == 3) {
				int index = apdat_.GetBattleResidentIndex(this);
				if (index != -1) {
					return apdat_.save_.ints[29 + index];
				}
			} else {
				return apdat_.GetSakusen().neraikata_;
			}
		} else {
			if (apdat_.stageMap_.mapData_.sakusen_ != 3 && apdat_.stageMap_.mapData_.sakusen_ != -1) {
				return apdat_.sakusenData_[apdat_.stageMap_.mapData_.sakusen_].neraikata_;
			}
		}
		return -1;
	}
	/// <summary>
	/// Does the same lookup as GetSakusenNeraikata, but reads tatakaikata_ and the slots at ints[33
	/// + index], with 1 as the default.
	/// </summary>
	public int GetSakusenTatakaikata()
	{
		if (apdat_.battleHumans_ == null || apdat_.battleHumans_.Size() == 0) {
			return 1;
		}
		if (type_ == 0) {
			if (apdat_.save_.ints[27] == 3) {
				int index = apdat_.GetBattleResidentIndex(this);
				if (index != -1) {
					return apdat_.save_.ints[33 + index];
				}
			} else {
				return apdat_.GetSakusen().tatakaikata_;
			}
		} else {
			if (apdat_.stageMap_.mapData_.sakusen_ != 3 && apdat_.stageMap_.mapData_.sakusen_ != -1) {
				return apdat_.sakusenData_[apdat_.stageMap_.mapData_.sakusen_].tatakaikata_;
			}
		}
		return 1;
	}
	public void Escape()
	{
		// HP is set to 0 before the state change. Event 39 runs only while CheckAlreadyEvent(39)
		// is false.
		SetHp(0);
		ChangeState(STATE_ESCAPE);
		apdat_.frmStage_.AddPopup(2, 56, "逃げられた・・・", new int[] { id_ }, apdat_.frmStage_.GetPopupNullLine(), 0);
		if (!apdat_.CheckAlreadyEvent(39)) {
			apdat_.ExecEvent(39);
		}
	}
	public void KaihukuZehhutyou()
	{
		// Raises kenkou_ to at least 10 and leaves higher values alone.
		if (kenkou_ < 10) {
			kenkou_ = 10;
		}
	}
	public bool IsZekkoutyou()
	{
		return kenkou_ >= 20;
	}
	public bool IsZehhutyou()
	{
		return kenkou_ <= -1;
	}
	/// <summary>
	/// Keeps kenkou_ clamped to -10..30. In battle, 20 or more resets to 10. A value of -1 or below
	/// climbs by 1 and jumps to 10 once it leaves that range, so -1 goes to 0 and then 10. Other
	/// values drop by Random4battle(2), and a drop below 0 resets to -7 + Random(2) +
	/// heyaData_[7].level_. Outside battle, 20 or more drops, below 0 recovers the same way, and
	/// other values rise.
	/// </summary>
	public void UpdateKenkou(bool battle)
	{
		if (battle) {
			if (IsZekkoutyou()) {
				kenkou_ = 10;
			} else if (IsZehhutyou()) {
				kenkou_ = AppData.Clamp(kenkou_ + 1, -10, 30);
				if (!IsZehhutyou()) {
					kenkou_ = 10;
				}
			} else {
				kenkou_ = AppData.Clamp(kenkou_ - AppData.Random4battle(2), -10, 30);
				if (IsZehhutyou()) {
					kenkou_ = -7 + AppData.Random(2) + apdat_.heyaData_[7].level_;
				}
			}
		} else {
			if (IsZekkoutyou()) {
				kenkou_ = AppData.Clamp(kenkou_ - AppData.Random4battle(2), -10, 30);
			} else if (IsZehhutyou()) {
				kenkou_ = AppData.Clamp(kenkou_ + 1, -10, 30);
				if (!IsZehhutyou()) {
					kenkou_ = 10;
				}
			} else {
				kenkou_ = AppData.Clamp(kenkou_ + AppData.Random4battle(2), -10, 30);
			}
		}
	}
}
}
