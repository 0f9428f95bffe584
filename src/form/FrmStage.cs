using System;
using java.util;
using kairo.unity.ui;
using kairo.unity.surface;
using main;
using data;
using game;

namespace form {
/// <summary>
/// The battle screen: the party (editResidents_, the friend in slot 3) against the map's waves,
/// with the battle items (editStageItem_) to tap. Opens the clear tally (11) after the last wave,
/// the continue offer (21) when the party falls or time runs out, and the pause menu (54) on soft
/// key 1 or its tap.
/// </summary>
public class FrmStage : MyFormBase {
	// Drop table types: 0 none, 1 coins, 2 fighter chest, 3 item chest, 4 fighter, 5 item, 6 research points.
	private static readonly int[] DROP_REWARD = { -1, Reward.TYPE_COINS, Reward.TYPE_TAKARABAKO_CHARA, Reward.TYPE_TAKARABAKO_ITEM, Reward.TYPE_CHARA, Reward.TYPE_ITEM, Reward.TYPE_RESEARCH_POINT };
	public int nokoriSecondFrame_;
	public SubForm dialog_;
	public StageMap stageMap_;
	public Vector<Reward> rewards_ = new Vector<Reward>();
	// Every drop picked up; the clear tally hands over the fighters, items and chests among them.
	public Vector getRewards_ = new Vector();
	// {message, line, frame}
	private Vector<object[]> popups_ = new Vector<object[]>();
	// The row tapped this frame: a battle item, 100 for the menu, or 200 + a party slot for its skill.
	private int touched_ = -1;

	public FrmStage(MapData mapData)
	{
		apdat_.frmStage_ = this;
		stageMap_ = apdat_.stageMap_ = new StageMap(mapData);
		apdat_.battleHumans_ = new Vector<Human>();
		for (int j = 0; j < apdat_.editResidents_.Length; j++) {
			Human h = apdat_.editResidents_[j];
			if (h == null) {
				continue;
			}
			h.stageItem_.RemoveAllElements();
			h.LockTarget(null);
			h.SetTarget(null);
			h.UpdateKenkou(true);
			Enter(h, j, true);
			apdat_.battleHumans_.AddElement(h);
		}
		foreach (Vector<Human> wave in stageMap_.stageEnemies_) {
			foreach (Human h in wave) {
				apdat_.battleHumans_.AddElement(h);
			}
		}
		foreach (Human h in apdat_.battleHumans_) {
			h.UpdateAttackMotion(false, false, false, -1);
		}
		stageMap_.SetStageResidentsTotalHP(stageMap_.GetStageResidentsTotalHPMax());
		stageMap_.SetStageResidentsTotalMP(stageMap_.GetStageResidentsTotalMPMax());
		nokoriSecondFrame_ = mapData.second_ == -1 ? -1 : mapData.second_ * 20 + 19;
	}
	/// <summary>
	/// Walks party slot j to its place in the current section, from off the left edge when
	/// fromLeft, as the continue screen does.
	/// </summary>
	private void Enter(Human h, int j, bool fromLeft)
	{
		int[] cell = stageMap_.GetCellLocation(stageMap_.GetStageLeft() + StageMap.CHARA_POS[j][0], 123 + StageMap.CHARA_POS[j][1]);
		int[] c = stageMap_.GetCellCenter(cell[0], cell[1]);
		if (fromLeft) {
			h.x_ = c[0] - StageMap.CHARA_POS[j][0] - h.GetCharacter().GetBodyWidth();
			h.y_ = c[1];
		}
		h.ClearScript();
		h.ChangeState(0);
		h.AddCommandFlagOn(Human.FLAG_APPEAR_STAGE);
		h.AddCommandMove2(c[0], c[1], 0);
		h.AddCommandState(Human.STATE_ENTER);
	}
	public override void Update()
	{
		if (labelOwner_ != this) {
			labelOwner_ = this;
			SetSoftLabel("メニュー", "", null, null);
		}
		if (dialog_ != null) {
			SubForm d = dialog_;
			dialog_ = null;
			// Over after the tally, a refused continue (21 answers 0 to go on) or a give-up from the
			// pause menu (its confirm answers 0).
			if (d.type_ == 11 || (d.type_ == SubForm.TYPE_CONFIRM_CONTINUE ? d.result_ != 0 : d.result_ == 0)) {
				result_ = d.type_ == 11 ? 0 : 1;
				// The friend is borrowed for one sortie (a map without helpers must not get it).
				apdat_.editResidents_[3] = null;
				apdat_.battleHumans_ = null;
				apdat_.frmStage_ = null;
				Pop();
				return;
			}
		}
		int touched = touched_;
		touched_ = -1;
		if (canvas_.CheckKeyPulse(Canvas.KEY_SOFT1) || touched == 100) {
			Open(new SubForm(54));
			return;
		}
		if (touched >= 0 && touched < apdat_.editStageItem_.Size()) {
			UseItem(apdat_.editStageItem_.ElementAt(touched));
		}
		if (touched >= 200 && touched < 200 + apdat_.editResidents_.Length) {
			UseSkill(apdat_.editResidents_[touched - 200]);
		}
		foreach (Human h in apdat_.battleHumans_) {
			h.Update();
			// Target rules that read hp_ see the party's shared hp.
			if (h.type_ == 0) {
				h.hp_ = h.GetHp();
			} else if (h.state_ == Human.STATE_DEAD && h.frame_ == 1) {
				Drop(h);
			}
		}
		bool settled = true;
		foreach (Reward r in rewards_) {
			r.Update();
			settled &= r.state_ != Reward.STATE_APPEAR && r.state_ != Reward.STATE_DISPOSE_WAIT;
		}
		for (int i = popups_.Size() - 1; i >= 0; i--) {
			if (++((int[])popups_.ElementAt(i)[2])[0] >= 60) {
				popups_.RemoveElementAt(i);
			}
		}
		if (nokoriSecondFrame_ > 0) {
			nokoriSecondFrame_--;
		}
		if (stageMap_.totalHp_ <= 0 || nokoriSecondFrame_ == 0) {
			Open(new SubForm(SubForm.TYPE_CONFIRM_CONTINUE));
		} else if (settled && stageMap_.IsStageFinish(stageMap_.stageIndex_)) {
			if (stageMap_.stageIndex_ + 1 < stageMap_.stageEnemies_.Size()) {
				stageMap_.stageIndex_++;
				stageMap_.viewX_ = (int)stageMap_.GetStageLeft();
				for (int j = 0; j < apdat_.editResidents_.Length; j++) {
					if (apdat_.editResidents_[j] != null) {
						apdat_.editResidents_[j].SetTarget(null);
						Enter(apdat_.editResidents_[j], j, false);
					}
				}
			} else {
				SubForm tally = new SubForm(11);
				tally.ary1_ = getRewards_;
				tally.list1_ = new int[] { 0, 0, 20, 40 };
				tally.value3_ = stageMap_.mapData_.GetExp(apdat_.save_.ints[67]);
				Open(tally);
			}
		}
	}
	protected override bool Touched(int kind, int n, bool selectFirst)
	{
		touched_ = n;
		return false;
	}
	/// <summary>
	/// A battle item is used up: kouka 5 heals the team's hp, 4 its mp; stun (20) and poison (23)
	/// go on the enemies of the wave, other effects on the party, for the item's frames.
	/// </summary>
	private void UseItem(StageItemData item)
	{
		apdat_.editStageItem_.RemoveElement(item);
		foreach (int[] k in item.kouka_) {
			if (k[0] == 5) {
				stageMap_.totalHp_ = Math.Min(stageMap_.totalHp_ + k[1], stageMap_.GetStageResidentsTotalHPMax());
			} else if (k[0] == 4) {
				stageMap_.totalMp_ = Math.Min(stageMap_.totalMp_ + k[1], stageMap_.GetStageResidentsTotalMPMax());
			} else {
				foreach (Human h in apdat_.battleHumans_) {
					if (h.GetHp() > 0 && h.Visible() && (h.type_ == 1) == (k[0] == 20 || k[0] == 23)) {
						h.stageItem_.AddElement(new int[] { k[0], k[1], k[2] });
					}
				}
			}
		}
	}
	/// <summary>
	/// The fighter's chosen skill becomes its next attack, paid from the party's MP: its own think step
	/// aims and lands it, and UpdateAttackMotion takes the normal attacks back after.
	/// </summary>
	private void UseSkill(Human h)
	{
		Skill sk = h.GetSkill();
		if (sk != null && h.IsOKSkill() && stageMap_.totalMp_ >= sk.GetMp()) {
			stageMap_.totalMp_ -= sk.GetMp();
			h.attackId_ = sk.attackId_;
		}
	}
	private void Open(SubForm f)
	{
		dialog_ = f;
		Push(f);
	}
	/// <summary>
	/// Rolls the knocked-out enemy's drop table; a drop flies from it to a spot near by.
	/// </summary>
	private void Drop(Human h)
	{
		Character ch = h.GetCharacter();
		int[] d = ch.GetDropRewardIndex4Percent(AppData.Random4battle(ch.GetDropRewardPercentNum()));
		if (d == null || d[Character.REWARD_TYPE] == Character.REWARD_TYPE_NONE) {
			return;
		}
		rewards_.AddElement(new Reward(DROP_REWARD[d[Character.REWARD_TYPE]], h.x_, h.y_, h.x_ + AppData.Random4battle(41) - 20, h.y_, d[Character.REWARD_VALUE]));
	}
	/// <summary>
	/// Nothing is paid here: the clear tally pays coins and research points from the stage's sums
	/// and the fighters, chests and items it finds in the list (money, the box, takarabako_, item
	/// stock). Every pick-up is listed, as the tally pages through the list.
	/// </summary>
	public void TouchReward(Reward r, bool byUser)
	{
		if (r.type_ == Reward.TYPE_COIN || r.type_ == Reward.TYPE_COINS) {
			stageMap_.rewardMoney_ += r.value_;
		} else if (r.type_ == Reward.TYPE_RESEARCH_POINT) {
			stageMap_.rewardResearchPoint_ += r.value_;
		}
		getRewards_.AddElement(r);
		r.ChangeState(Reward.STATE_GETTED);
	}
	public void AddPopup(int kind, int icon, string message, int[] humanIds, int line, int opt)
	{
		popups_.AddElement(new object[] { message, line, new int[1] });
	}
	// The lowest line no popup is using.
	public int GetPopupNullLine()
	{
		for (int line = 0; ; line++) {
			bool used = false;
			foreach (object[] p in popups_) {
				used |= (int)p[1] == line;
			}
			if (!used) {
				return line;
			}
		}
	}
	public override void Draw(Graphics g)
	{
		int vx = stageMap_.viewX_;
		foreach (Human h in apdat_.battleHumans_) {
			if (!h.Visible() || h.GetHp() <= 0 && (h.state_ != Human.STATE_DEAD || h.frame_ > 20)) {
				continue;
			}
			Character ch = h.GetCharacter();
			int seb = h.state_ == Human.STATE_ATTACK ? h.GetAttackSeb(h.attackId_) : h.IsDamageState() ? ch.GetSebDamage() : h.script_.Size() > 0 ? ch.GetSebWalk() : ch.GetSebWait();
			ch.Draw(g, (int)h.x_ - vx, (int)h.y_, 0, seb + (h.dir_ == 1 ? 0 : 1), 0, h.type_ == 1);
			g.DrawString(h.type_ == 1 ? h.GetName() + " " + h.GetHp() : h.GetName(), h.x_ - vx, h.y_ - 30, 2);
		}
		foreach (Reward r in rewards_) {
			if (r.state_ != Reward.STATE_GETTED) {
				g.DrawString("*", r.x_ - vx, r.y_ - r.z_, 2);
			}
		}
		g.DrawString("HP " + stageMap_.totalHp_ + "/" + stageMap_.GetStageResidentsTotalHPMax() + " MP " + stageMap_.totalMp_, 4, 4);
		g.DrawString("WAVE " + (stageMap_.stageIndex_ + 1) + "/" + stageMap_.stageEnemies_.Size() + (nokoriSecondFrame_ >= 0 ? " TIME " + nokoriSecondFrame_ / 20 : ""), 4, 18);
		foreach (object[] p in popups_) {
			g.DrawString((string)p[0], VIEW_W / 2, 60 + 12 * (int)p[1], 2);
		}
		g.DrawString("メニュー", VIEW_W - 4, 4, 4);
		GameView.AddTouch(g, 0, VIEW_W - 60, 0, 60, 16, 0x20000 | 100);
		for (int k = 0; k < apdat_.editStageItem_.Size(); k++) {
			g.DrawString(apdat_.editStageItem_.ElementAt(k).name_, 4 + 47 * k, 290);
			GameView.AddTouch(g, 0, 47 * k, 284, 47, 20, 0x20000 | k);
		}
		// The party's chosen skills, a row above the items.
		for (int j = 0; j < apdat_.editResidents_.Length; j++) {
			Skill sk = apdat_.editResidents_[j] == null ? null : apdat_.editResidents_[j].GetSkill();
			if (sk != null) {
				g.DrawString(sk.GetName() + " MP" + sk.GetMp(), 4 + 60 * j, 268);
				GameView.AddTouch(g, 0, 60 * j, 262, 60, 20, 0x20000 | (200 + j));
			}
		}
	}
}
}
