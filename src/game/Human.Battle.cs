using java.lang;
using java.util;
using kairo.unity.util;
using main;
using data;

namespace game {
/// <summary>
/// The battle half of a fighter: states, the command script that moves it, attacks, hits and the
/// effects (stage items) on it.
/// </summary>
public partial class Human {
	// The continue screen sets this on members walking back in; they cannot be targeted until they
	// think again.
	public const int FLAG_APPEAR_STAGE = 0x400;
	public const int FLAG_CHECK_ONHUMAN = 0x80;
	public const int FLAG_JUMP = 0x20;
	// Command flag 16: dash along the queued moves.
	public const int FLAG_DASH = 0x10;
	public const int STATE_DAMAGE = 8;
	public const int STATE_DEAD = 9;
	public const int STATE_ATTACK = 11;
	public const int STATE_WAIT_ATTACK = 12;
	public const int STATE_ENTER = 16;
	public const int STATE_ESCAPE = 27;
	private const int CMD_FLAG_ON = 0;
	private const int CMD_FLAG_OFF = 1;
	private const int CMD_STATE = 2;
	private const int CMD_WAIT = 3;
	private const int CMD_MOVE = 4;
	private const int CMD_PREPARE_HIT = 5;
	// An attack lasts 16 frames and lands on the 8th.
	private const int ATTACK_FRAME = 16;
	private static int attackUniqueCount_;
	public int _debugCharacterIndex = -1;
	public int attackCnt_;
	public int attackId_;
	public int attackUniqueId_;
	public int attackWait_;
	public int attackXi_;
	public int attackYi_;
	public int correctWait_;
	public int dir_ = 1;
	public int flag_;
	public int frame_;
	public int hp_;
	public Human lock_;
	public int moveCount_;
	public int notMoveAttackCount_;
	public int stageIndex_;
	public int state_;
	public Human target_;
	public int trace_line_;
	public int type_;
	public float x_;
	public float y_;
	public Vector<int[]> script_ = new Vector<int[]>();
	// Effects on the fighter: {kouka, value, frames left}.
	public Vector<int[]> stageItem_ = new Vector<int[]>();

	public void ChangeState(int state)
	{
		state_ = state;
		frame_ = 0;
	}
	public void AddCommandFlagOn(int flag) { script_.AddElement(new int[] { CMD_FLAG_ON, flag }); }
	public void AddCommandFlagOff(int flag) { script_.AddElement(new int[] { CMD_FLAG_OFF, flag }); }
	public void AddCommandState(int state) { script_.AddElement(new int[] { CMD_STATE, state }); }
	public void AddCommandWait(int frames, bool p1) { script_.AddElement(new int[] { CMD_WAIT, frames }); }
	public void AddCommandMove2(int x, int y, int z) { script_.AddElement(new int[] { CMD_MOVE, x, y }); }
	public void AddCommandPrepareHit() { script_.AddElement(new int[] { CMD_PREPARE_HIT }); }
	public void ClearScript() { script_.RemoveAllElements(); }

	/// <summary>
	/// Queues the walk to (x, y) cell by cell along the route map. The first try keeps off the
	/// cells other fighters stand on; big goes through them. False when there is no route.
	/// </summary>
	public bool MoveStart(int x, int y, int z, bool p3, int p4, bool big)
	{
		StageMap map = apdat_.stageMap_;
		int[] c = map.GetCellLocation(x_, y_);
		int[] t = map.GetCellLocation(x, y);
		int[][][] route = map.GetRouteMapDFS(t[0], t[1], big);
		if (!map.CheckDataRange(c[0], c[1]) || route[c[1]][c[0]][0] == int.MaxValue) {
			return false;
		}
		while (route[c[1]][c[0]][0] > 0) {
			int cost = route[c[1]][c[0]][0];
			for (int d = 0; d < 4; d++) {
				int xi = c[0] + (d == 0 ? 1 : d == 1 ? -1 : 0);
				int yi = c[1] + (d == 2 ? 1 : d == 3 ? -1 : 0);
				if (map.CheckDataRange(xi, yi) && route[yi][xi][0] == cost - 1 && (route[yi][xi][1] == 0 || cost == 1)) {
					c = new int[] { xi, yi };
					break;
				}
			}
			int[] p = map.GetCellCenter(c[0], c[1]);
			AddCommandMove2(p[0], p[1], z);
		}
		return true;
	}

	/// <summary>
	/// One frame: runs the script, and once it is empty does the work of the state, thinking
	/// (Action) whenever the fighter has to decide.
	/// </summary>
	public void Update()
	{
		frame_++;
		apdat_.stageMap_.routeHuman_ = this;
		if (correctWait_ > 0) {
			correctWait_--;
		}
		if (attackWait_ > 0) {
			attackWait_--;
		}
		if (lock_ != null && (lock_.GetHp() <= 0 || !lock_.Visible())) {
			lock_ = null;
		}
		if (target_ != null && (target_.GetHp() <= 0 || !target_.Visible())) {
			SetTarget(null);
		}
		// Effects wear off; poison takes its value every 20 frames.
		for (int i = stageItem_.Size() - 1; i >= 0; i--) {
			int[] item = stageItem_.ElementAt(i);
			if (item[0] == 23 && item[2] % 20 == 0 && GetHp() > 0) {
				SetHp(GetHp() - item[1]);
				if (GetHp() <= 0) {
					ClearScript();
					ChangeState(STATE_DEAD);
				}
			}
			if (--item[2] <= 0) {
				stageItem_.RemoveElementAt(i);
			}
		}
		if (IsPiyoPiyo() || RunScript()) {
			return;
		}
		if (state_ == 0 || state_ == 2 || state_ == STATE_DAMAGE || state_ == STATE_ENTER) {
			// Enemies of a later wave wait for it.
			if (frame_ < 10 || type_ == 1 && stageIndex_ != apdat_.stageMap_.stageIndex_) {
				return;
			}
			flag_ = BitUtil.Off(flag_, FLAG_APPEAR_STAGE);
			if (type_ == 1 && GetCharacter().Check(Character.FLAG_METARU_SURAIMU) && moveCount_ >= 3) {
				Escape();
				return;
			}
			Action();
		} else if (state_ == STATE_WAIT_ATTACK) {
			if (attackWait_ > 0) {
				return;
			}
			if (target_ != null && CheckHitAttack(target_, attackId_)) {
				dir_ = target_.x_ < x_ ? -1 : 1;
				moveCount_ = 0;
				UpdateAttackUniqueId();
				ChangeState(STATE_ATTACK);
			} else if (frame_ >= 10) {
				Action();
			}
		} else if (state_ == STATE_ATTACK) {
			if (frame_ == ATTACK_FRAME / 2) {
				Hit(target_);
			}
			if (frame_ >= ATTACK_FRAME) {
				// The lock holds until one attack is done.
				lock_ = null;
				UpdateAttackMotion(true, true, target_ != null && JMath.Abs(target_.x_ - x_) >= 60, -1);
				Action();
			}
		}
	}
	// True while the script still has work for later frames.
	private bool RunScript()
	{
		while (script_.Size() > 0) {
			int[] c = script_.ElementAt(0);
			if (c[0] == CMD_WAIT) {
				if (--c[1] > 0) {
					return true;
				}
			} else if (c[0] == CMD_MOVE) {
				float sp = BitUtil.Check(flag_, FLAG_DASH) && !GetCharacter().Check(Character.FLAG_DONT_DASH) ? 4 : 2;
				float dx = c[1] - x_;
				float dy = c[2] - y_;
				if (dx != 0) {
					dir_ = dx < 0 ? -1 : 1;
				}
				if (JMath.Abs(dx) > sp || JMath.Abs(dy) > sp) {
					x_ += System.Math.Clamp(dx, -sp, sp);
					y_ += System.Math.Clamp(dy, -sp, sp);
					return true;
				}
				x_ = c[1];
				y_ = c[2];
			} else if (c[0] == CMD_FLAG_ON) {
				flag_ = BitUtil.On(flag_, c[1]);
			} else if (c[0] == CMD_FLAG_OFF) {
				flag_ = BitUtil.Off(flag_, c[1]);
			} else if (c[0] == CMD_STATE) {
				ChangeState(c[1]);
			} else if (target_ != null) {
				target_.PrepareHit(this);
			}
			script_.RemoveElementAt(0);
		}
		return false;
	}
	/// <summary>
	/// A melee swing misses a target that has left its reach; a shot always lands, unless the target
	/// is invincible (stage item 8). Power by the
	/// attack's value less half the defence, at least 1, times 1.5 on a favourable element and
	/// halved on an unfavourable one.
	/// </summary>
	private void Hit(Human t)
	{
		if (t == null || t.GetHp() <= 0 || t.IsMuteki() || !IsAttackBallet(attackId_) && !CheckHitAttack(t, attackId_)) {
			return;
		}
		int dmg = AppData.ClampMin(GetPower() * apdat_.attackMotionData_[attackId_].GetValue() / 100 - t.GetDefence() / 2, 1);
		int affinity = apdat_.GetElementAffinity(GetElement(), t.GetElement());
		dmg = affinity == 0 ? dmg * 3 / 2 : affinity == 2 ? AppData.ClampMin(dmg / 2, 1) : dmg;
		t.SetHp(t.GetHp() - dmg);
		t.ClearScript();
		if (t.GetHp() <= 0) {
			t.ChangeState(STATE_DEAD);
		} else if (!t.IsAttackState()) {
			t.ChangeState(STATE_DAMAGE);
		}
	}
	/// <summary>
	/// The cells to attack t from with this attack, by the kind tested in UpdateAttackPoint's order.
	/// </summary>
	private Vector<int[]> GetAttackPointsByKind(Human t, int attackId)
	{
		if (IsAttackJump(attackId)) {
			return GetJumpAttackPoints(t);
		}
		if (IsAttackMoving(attackId)) {
			return GetMovingAttackPoints(t, attackId);
		}
		if (IsAttackBallet(attackId) && IsAttackBalletStraight(attackId)) {
			return GetBalletAttackPoints(t, attackId);
		}
		if (IsAttackBallet(attackId) && IsAttackBalletYamanari(attackId)) {
			return GetBalletYamanariAttackPoints(t, attackId);
		}
		if (IsAttackBallet(attackId) && IsAttackBalletNone(attackId)) {
			return GetBalletNoneAttackPoints(t, attackId);
		}
		return GetAttackPoints(t);
	}
	public bool CheckHitAttack(Human target, int attackId)
	{
		int[] cell = apdat_.stageMap_.GetCellLocation(x_, y_);
		foreach (int[] p in GetAttackPointsByKind(target, attackId)) {
			if (p[0] == cell[0] && p[1] == cell[1]) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// The nearest candidate cell that no other fighter stands on and no ally has claimed for the
	/// same target; failing that the nearest one at all; failing that (no candidate) the own cell.
	/// </summary>
	public int[] DecideAttackPoint(Human target, int attackId, bool p2, int excludeXi, int excludeYi)
	{
		int[] cell = apdat_.stageMap_.GetCellLocation(x_, y_);
		Vector<int[]> points = GetAttackPointsByKind(target, attackId);
		int best = -1;
		int bestD = int.MaxValue;
		bool bestFree = false;
		for (int i = 0; i < points.Size(); i++) {
			int[] val = points.ElementAt(i);
			if (val[2] == excludeXi && val[3] == excludeYi) {
				continue;
			}
			bool free = !IsEncircle(val[0], val[1]);
			foreach (Human h in apdat_.battleHumans_) {
				if (h != this && h.type_ == type_ && h.GetHp() > 0 && h.target_ == target && h.attackXi_ == val[2] && h.attackYi_ == val[3]) {
					free = false;
				}
			}
			int d = (val[0] - cell[0]) * (val[0] - cell[0]) + (val[1] - cell[1]) * (val[1] - cell[1]);
			if (free && !bestFree || free == bestFree && d < bestD) {
				best = i;
				bestD = d;
				bestFree = free;
			}
		}
		if (best == -1) {
			return new int[] { cell[0], cell[1], -1 };
		}
		int[] p = points.ElementAt(best);
		attackXi_ = p[2];
		attackYi_ = p[3];
		return new int[] { p[0], p[1], best };
	}
	public int GetNextAttackMotion(bool far, int exclude)
	{
		Character ch = GetCharacter();
		int id = ch.GetAttackMotionIndexPercent(far, AppData.Random4battle(ch.GetAttackMotionPercentNum(far), this));
		if (id == exclude) {
			id = ch.GetAttackMotionIndexPercent(far, AppData.Random4battle(ch.GetAttackMotionPercentNum(far), this));
		}
		return id;
	}
	public int GetAttackInterval()
	{
		return AppData.ClampMin(40 - GetSpeed() / 5, 10);
	}
	// The attack data's type, -1 for no attack.
	private int GetAttackType(int attackId)
	{
		return attackId < 0 || attackId >= apdat_.attackMotionData_.Length ? -1 : apdat_.attackMotionData_[attackId].type_;
	}
	public bool IsAttackBallet(int attackId) { return GetAttackType(attackId) == 2; }
	public bool IsAttackJump(int attackId) { return GetAttackType(attackId) == 3; }
	// The art that would mark a moving attack is missing, so the attack data's type 1 marks it too.
	public bool IsAttackMoving(int attackId) { return GetAttackType(attackId) == 1 || GetAttackType(attackId) != -1 && ExistHitMovingInfo(attackId); }
	// The shot's path comes from the attack's flags: 0x10 an arc, 0x20 "none", else straight.
	public bool IsAttackBalletYamanari(int attackId) { return apdat_.attackMotionData_[attackId].Check(0x10); }
	public bool IsAttackBalletNone(int attackId) { return apdat_.attackMotionData_[attackId].Check(0x20); }
	public bool IsAttackBalletStraight(int attackId) { return !IsAttackBalletYamanari(attackId) && !IsAttackBalletNone(attackId); }
	public int GetAttackSeb(int attackId) { return apdat_.attackMotionData_[attackId].seb_; }
	public int GetJumpDistance() { return GetCharacter().jumpHeight_; }
	public float GetMovingDistance(int attackId) { return apdat_.attackMotionData_[attackId].balletCellNum_ * 30f; }
	/// <summary>
	/// An arc lands balletCellNum_ cells (at least 1) away on the target's row, on either side.
	/// </summary>
	public int[][] GetHitBalletYamanariAttackCells(int dir, int attackId, Human h)
	{
		int n = AppData.ClampMin(apdat_.attackMotionData_[attackId].balletCellNum_, 1);
		return new int[][] { new int[] { -n, 0 }, new int[] { n, 0 } };
	}
	/// <summary>
	/// A "none" shot reaches every cell up to balletCellNum_ away on the target's row.
	/// </summary>
	public int[][] GetHitBalletNoneAttackCells(int dir, int attackId, Human h)
	{
		int n = AppData.ClampMin(apdat_.attackMotionData_[attackId].balletCellNum_, 1);
		int[][] cells = new int[n * 2][];
		for (int i = 0; i < n; i++) {
			cells[i * 2] = new int[] { -(i + 1), 0 };
			cells[i * 2 + 1] = new int[] { i + 1, 0 };
		}
		return cells;
	}
	/// <summary>
	/// The player's side shares the stage's team hp while a battle runs.
	/// </summary>
	public int GetHp()
	{
		return type_ == 0 && apdat_.frmStage_ != null ? apdat_.stageMap_.totalHp_ : hp_;
	}
	public void SetHp(int hp)
	{
		if (type_ == 0 && apdat_.frmStage_ != null) {
			apdat_.stageMap_.totalHp_ = AppData.ClampMin(hp, 0);
		} else {
			hp_ = hp;
		}
	}
	public bool Visible()
	{
		return state_ != STATE_ESCAPE && (type_ == 0 || stageIndex_ == apdat_.stageMap_.stageIndex_);
	}
	public int GetSky() { return GetCharacter().sky_; }
	public bool IsDamageState() { return state_ == STATE_DAMAGE || state_ == STATE_DEAD; }
	public bool IsAttackState() { return state_ == STATE_ATTACK; }
	public void LockTarget(object target) { lock_ = (Human)target; }
	/// <summary>
	/// Warned of an attacker that has come up to it, a fighter stops where it is and, unless it is
	/// already fighting someone who is after it, turns on the attacker. Two fighters after each
	/// other would otherwise keep walking round to where the other was.
	/// </summary>
	public void PrepareHit(Human attacker)
	{
		if (GetHp() <= 0 || IsAttackState() || IsDamageState()) {
			return;
		}
		if (target_ == null || target_.target_ != this) {
			SetTarget(attacker);
		}
		ClearScript();
		ChangeState(STATE_WAIT_ATTACK);
	}
	public void UpdateAttackUniqueId() { attackUniqueId_ = ++attackUniqueCount_; }
	public bool ExistStageItem(int kouka)
	{
		foreach (int[] item in stageItem_) {
			if (item[0] == kouka) {
				return true;
			}
		}
		return false;
	}
	public int GetStageItemValue(int kouka)
	{
		int v = 0;
		foreach (int[] item in stageItem_) {
			if (item[0] == kouka) {
				v += item[1];
			}
		}
		return v;
	}
	public void RemoveStageItemByItemKouka(int kouka)
	{
		for (int i = stageItem_.Size() - 1; i >= 0; i--) {
			if (stageItem_.ElementAt(i)[0] == kouka) {
				stageItem_.RemoveElementAt(i);
			}
		}
	}
}
}
