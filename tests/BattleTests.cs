using System;
using System.IO;
using form;
using game;
using kairo.unity.util;
using main;
using system;
using Xunit;

namespace tests
{
	// Battles on map 0 (a slime and a scarecrow, then two scarecrows) as the home form starts them, run frame by frame.
	[Collection("game")]
	public class BattleTests
	{
		private readonly AppData apdat_ = AppData.GetInstance();

		// A new game on the home form with this party (character ids).
		private GameMain Home(params int[] party)
		{
			string dir = Path.Combine(Path.GetTempPath(), "battletests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
			GameMain game = new GameMain();
			game.Start();
			BririlinService.GetInstance().NewGame(false);
			game.formMan_.RemoveAllForms();
			game.formMan_.Push(new FrmMain());
			for (int i = 0; i < 4; i++) {
				apdat_.editResidents_[i] = null;
				if (i < party.Length) {
					apdat_.editResidents_[i] = new Human { characterIndex_ = party[i] };
					apdat_.editResidents_[i].InitializeValue();
				}
			}
			return game;
		}

		// The same at the start of map 0's battle.
		private GameMain Battle(params int[] party)
		{
			GameMain game = Home(party);
			apdat_.frmStage_ = new FrmStage(apdat_.mapData_[0]);
			game.formMan_.Push(apdat_.frmStage_);
			return game;
		}

		private void Tap(GameMain game, int id)
		{
			kairo.unity.surface.GameView.Region r = game.view_.regions_.FindLast(x => x.id_ == id);
			game.view_.Tap(r.x_ + 1, r.y_ + 1);
			game.Update();
		}

		// Stands h idle on a cell of the first wave's section.
		private void Place(Human h, int xi, int yi)
		{
			int[] c = apdat_.stageMap_.GetCellCenter(xi, yi);
			h.x_ = c[0];
			h.y_ = c[1];
			h.flag_ = 0;
			h.ClearScript();
			h.ChangeState(2);
		}

		private Human Enemy(int i) { return apdat_.stageMap_.GetEnemies().ElementAt(i); }

		// Runs frames (pressing keys) until the top form is a T that passes the test, or fails.
		private T RunUntil<T>(GameMain game, Func<T, bool> test, int keys = 0, int frames = 3000) where T : class
		{
			for (int f = 0; f < frames; f++) {
				if (game.formMan_.Top() is T t && test(t)) {
					return t;
				}
				game.canvas_.Press(keys);
				game.Update();
			}
			throw new Xunit.Sdk.XunitException("still " + game.formMan_.Top());
		}

		[Fact]
		public void TargetsFollowEachTacticsRule()
		{
			Battle(6, 2);	// a dragon (element 4) and a warrior
			Human r0 = apdat_.editResidents_[0], r1 = apdat_.editResidents_[1], near = Enemy(0), far = Enemy(1);
			near.characterIndex_ = 8;	// element 2: even for the dragon
			far.characterIndex_ = 5;	// element 1: the dragon's 4 beats it
			Place(r0, 5, 1);
			Place(r1, 5, 3);
			Place(near, 7, 1);
			Place(far, 10, 3);
			// Tactics set per member: the first member's aim in slot 29.
			apdat_.save_.ints[27] = (SecureInt)3;
			Func<int, Human> aim = rule => { apdat_.save_.ints[29] = (SecureInt)rule; return r0.GetAttackTarget(); };
			Assert.Same(near, aim(0));
			Assert.Same(far, aim(1));
			r1.SetTarget(near);
			Assert.Same(far, aim(2));	// the one fewest are after
			// Enemies without a map tactic go for whoever is after them.
			Assert.Same(r1, near.GetAttackTarget());
			// Nothing to spread over while both are still appearing: the random pick finds one anyway.
			near.flag_ = far.flag_ = Human.FLAG_APPEAR_STAGE;
			Assert.NotNull(aim(2));
		}

		[Fact]
		public void AttackCellIsTheNearestOneNoOtherFighterHolds()
		{
			Battle(2, 3);
			Human r0 = apdat_.editResidents_[0], r1 = apdat_.editResidents_[1], e = Enemy(0);
			Place(r0, 5, 2);
			Place(e, 8, 2);
			Place(Enemy(1), 11, 0);
			Place(r1, 7, 2);	// on the nearest cell of the slash's ring around e
			Assert.Equal(new[] { 7, 1 }, r0.UpdateAttackPoint(e, 1)[..2]);
			Assert.Equal(new[] { -1, -1 }, new[] { r0.attackXi_, r0.attackYi_ });
			Place(r1, 3, 4);
			Assert.Equal(new[] { 7, 2 }, r0.UpdateAttackPoint(e, 1)[..2]);
		}

		[Fact]
		public void ShotsJumpsAndDashesAreAimedFromTheRightCells()
		{
			Battle(3);
			Human r0 = apdat_.editResidents_[0], e = Enemy(0);
			Place(e, 8, 2);
			Place(Enemy(1), 11, 0);
			Place(r0, 2, 2);
			// An arc (stone, 4 cells) lands on the target's row, 4 cells off; "none" (magic, 5 cells) reaches
			// every cell of the row up to 5 off.
			r0.attackId_ = 5;
			Assert.Equal(new[] { 4, 2 }, r0.UpdateAttackPoint(e, 5)[..2]);
			r0.attackId_ = 6;
			Assert.Equal(new[] { 3, 2 }, r0.UpdateAttackPoint(e, 6)[..2]);
			// A dash (charge, 2 cells) may start a cell further off than a slash.
			Assert.Equal(new[] { 6, 2 }, r0.UpdateAttackPoint(e, 3)[..2]);
			// A long spear (item 22, +2) lets the dash start two cells further still.
			r0.stageItem_.AddElement(new[] { 22, 2, 600 });
			Assert.Equal(new[] { 4, 2 }, r0.UpdateAttackPoint(e, 3)[..2]);
			r0.stageItem_.RemoveAllElements();
			// A special reach of 2 widens the six ring cells by one to each side: the rows 6 to 10 but the target's cell.
			Assert.Equal(14, r0.GetSpecialAttackPoints(e, 2, false).Size());
			// A jump of 90 reaches two cells past the ring.
			data.Character ch = r0.GetCharacter();
			int jump = ch.jumpHeight_;
			try {
				ch.jumpHeight_ = 90;
				Assert.Equal(new[] { 5, 2 }, r0.UpdateAttackPoint(e, 2)[..2]);
			} finally {
				ch.jumpHeight_ = jump;
			}
		}

		// A dragon's body holds its cell and those left, right and above it. Hemmed in by its own body and a
		// warrior below it, the dragon still finds its route; so does a warrior whose cell and open sides a
		// dragon's body holds.
		[Theory]
		[InlineData(6, 2, 2, 3)]
		[InlineData(2, 6, 0, 1)]
		public void AFighterHemmedInByABigBodyStillFindsItsRoute(int chara0, int chara1, int y0, int y1)
		{
			Battle(chara0, chara1);
			Human r0 = apdat_.editResidents_[0];
			Place(r0, 5, y0);
			Place(apdat_.editResidents_[1], 5, y1);
			Place(Enemy(0), 10, 2);
			Place(Enemy(1), 11, 0);
			r0.frame_ = 10;
			r0.Update();
			Assert.NotNull(r0.target_);
		}

		[Fact]
		public void FighterWalksToItsCellAndHits()
		{
			GameMain game = Battle(2);
			Human r0 = apdat_.editResidents_[0];
			for (int f = 0; f < 600 && r0.state_ != Human.STATE_ATTACK; f++) {
				game.Update();
			}
			Human t = r0.target_;
			int hp = t.GetHp();
			Assert.True(r0.CheckHitAttack(t, r0.attackId_));
			for (int f = 0; f < 8; f++) {
				game.Update();
			}
			Assert.True(t.GetHp() < hp);
		}

		[Fact]
		public void DropsAreCollectedAndTheTallyPaysThemOut()
		{
			GameMain game = Battle(6);
			// Coins and an item (a herb) from the first wave, a slime fighter and a chest from the second.
			int[][] drops = { new[] { 100, 1, 20 }, new[] { 100, 5, 0 }, new[] { 100, 4, 5 }, new[] { 100, 2, 5 } };
			int[] chara = { 1, 4, 7, 9 };
			int[][][] saved = new int[chara.Length][][];
			try {
				for (int i = 0; i < 4; i++) {
					Human e = apdat_.stageMap_.stageEnemies_.ElementAt(i / 2).ElementAt(i % 2);
					e.characterIndex_ = chara[i];
					saved[i] = e.GetCharacter().dropReward_;
					e.GetCharacter().dropReward_ = new[] { drops[i] };
					e.hp_ = 1;
				}
				int money = apdat_.GetMoney(), box = apdat_.residents_.Size(), chests = apdat_.takarabako_.Size(), herbs = apdat_.stageItemData_[0].GetStock();
				Assert.Equal(4, RunUntil<SubForm>(game, f => f.type_ == 11).ary1_.Size());
				Assert.Equal(20, apdat_.stageMap_.rewardMoney_);
				RunUntil<FrmMain>(game, f => true, MyFormBase.KEY_OK);
				Assert.Equal(money + 20, apdat_.GetMoney());
				Assert.Equal(herbs + 1, apdat_.stageItemData_[0].GetStock());
				Assert.Equal(box + 1, apdat_.residents_.Size());
				Assert.Equal(5, apdat_.residents_.ElementAt(box).characterIndex_);
				Assert.Equal(chests + 1, apdat_.takarabako_.Size());
				Assert.Null(apdat_.frmStage_);
			} finally {
				for (int i = 3; i >= 0; i--) {
					apdat_.characters_[chara[i]].dropReward_ = saved[i];
				}
			}
		}

		[Fact]
		public void ATallyWithNothingPickedUpTurnsItsOnePage()
		{
			GameMain game = Battle(6);
			SubForm tally = new SubForm(11);
			tally.ary1_ = new java.util.Vector();
			tally.list1_ = new int[] { 0, 0, 20, 40 };
			game.formMan_.Push(tally);
			for (int i = 0; i < 3; i++) {
				game.canvas_.Press(kairo.unity.ui.Canvas.KEY_LEFT);
				game.Update();
			}
			Assert.Equal(0, tally.page_);
		}

		[Fact]
		public void FallenPartyIsOfferedAContinue()
		{
			GameMain game = Battle(0);
			apdat_.stageMap_.totalHp_ = 1;
			RunUntil<SubForm>(game, f => f.type_ == SubForm.TYPE_CONFIRM_CONTINUE);
			apdat_.AddMedal(150, 0);
			RunUntil<FrmStage>(game, f => true, MyFormBase.KEY_OK);
			Assert.Equal(apdat_.stageMap_.GetStageResidentsTotalHPMax(), apdat_.stageMap_.totalHp_);
			Human r0 = apdat_.editResidents_[0];
			RunUntil<FrmStage>(game, f => r0.state_ == Human.STATE_WAIT_ATTACK || r0.state_ == Human.STATE_ATTACK);
		}

		[Fact]
		public void AMetalSlimeLeftWithoutATargetRunsAway()
		{
			GameMain game = Battle(2);
			Enemy(0).hp_ = Enemy(1).hp_ = 1;
			// The second wave's metal slime finds nobody on its section while the party walks over.
			Human e = apdat_.stageMap_.stageEnemies_.ElementAt(1).ElementAt(0);
			e.characterIndex_ = 10;
			RunUntil<MyFormBase>(game, f => e.state_ == Human.STATE_ESCAPE);
			Assert.Equal(0, e.GetHp());
			Assert.True(apdat_.CheckAlreadyEvent(39));
		}

		[Fact]
		public void ASortieFromTheScreensBringsTheHelperAndThePauseGivesUp()
		{
			GameMain game = Home(2);
			java.lang.JThread.inline_ = true;
			try {
				system.friend.MyFriend.GetInstance().SetFriendName("テスト");
				apdat_.RefreshServerInfo();
				// Past the talks the home shows on a new game.
				for (int i = 0; i < 8; i++) {
					game.Update();
					if (game.formMan_.Top() is SubForm) {
						Tap(game, 2);
					}
				}
				Tap(game, 0x20000);	// sortie (12), the first area (13), map 0: the helper list (56)
				Tap(game, 0x20000);
				Tap(game, 0x20000);
				// The list fetches the helpers on its first frame, and takes them on a later one (a talk may open on top).
				SubForm helpers = RunUntil<SubForm>(game, f => f.type_ == 56, 0, 5);
				game.Update();
				RunUntil<SubForm>(game, f => f == helpers, MyFormBase.KEY_OK, 10);
				game.Update();
				Tap(game, 0x20000);	// the first helper, then the sortie (16)
				RunUntil<SubForm>(game, f => f.type_ == 16, 0, 5);
				Tap(game, 0xC0000);
				RunUntil<FrmStage>(game, f => true, 0, 10);
			} finally {
				java.lang.JThread.inline_ = false;
			}
			Human friend = apdat_.editResidents_[3];
			Assert.Contains(friend, apdat_.battleHumans_);
			RunUntil<FrmStage>(game, f => friend.state_ == Human.STATE_ATTACK);
			RunUntil<SubForm>(game, f => f.type_ == 54, kairo.unity.ui.Canvas.KEY_SOFT1);
			int frame = friend.frame_;
			game.Update();
			Assert.Equal(frame, friend.frame_);
			Tap(game, 0x20000 | 17);
			RunUntil<SubForm>(game, f => f.type_ == 14);
			RunUntil<FrmMain>(game, f => true, MyFormBase.KEY_OK);
			Assert.Null(apdat_.frmStage_);
			Assert.Null(apdat_.editResidents_[3]);
		}

		[Fact]
		public void ATappedSkillIsPaidInMpLandsItsDamageAndGivesWayToTheNormalAttacks()
		{
			GameMain game = Battle(2);	// a warrior with かえん斬り (10 MP, 200%) chosen
			Human r0 = apdat_.editResidents_[0];
			Skill sk = r0.GetSkill();
			game.Update();
			int mp = apdat_.stageMap_.totalMp_;
			Tap(game, 0x20000 | 200);
			Assert.Equal(mp - sk.GetMp(), apdat_.stageMap_.totalMp_);
			for (int f = 0; f < 600 && r0.state_ != Human.STATE_ATTACK; f++) {
				game.Update();
			}
			Assert.Equal(sk.attackId_, r0.attackId_);
			Human t = r0.target_;
			int hp = t.GetHp();
			for (int f = 0; f < 40 && r0.state_ == Human.STATE_ATTACK; f++) {
				game.Update();
			}
			// Neither enemy of this map has an affinity with the warrior.
			Assert.Equal(Math.Max(r0.GetPower() * 200 / 100 - t.GetDefence() / 2, 1), hp - t.GetHp());
			Assert.False(r0.IsSkill());
			// Too little MP: the tap changes nothing.
			apdat_.stageMap_.totalMp_ = sk.GetMp() - 1;
			Tap(game, 0x20000 | 200);
			Assert.Equal(sk.GetMp() - 1, apdat_.stageMap_.totalMp_);
			Assert.False(r0.IsSkill());
		}

		[Fact]
		public void BattleItemsHealThePartyAndStunTheEnemies()
		{
			GameMain game = Battle(2);
			apdat_.editStageItem_.RemoveAllElements();
			apdat_.editStageItem_.AddElement(apdat_.stageItemData_[0]);	// herb: hp +50
			apdat_.editStageItem_.AddElement(apdat_.stageItemData_[4]);	// numbing ball: stuns for 100 frames
			apdat_.stageMap_.totalHp_ = 10;
			game.Update();
			Tap(game, 0x20000);
			Assert.Equal(60, apdat_.stageMap_.totalHp_);
			Tap(game, 0x20000);
			Assert.Equal(0, apdat_.editStageItem_.Size());
			Assert.True(Enemy(0).IsPiyoPiyo() && Enemy(1).IsPiyoPiyo());
			Assert.False(apdat_.editResidents_[0].IsPiyoPiyo());
		}

		[Fact]
		public void AutoEquipKeepsWithinTheCostLimit()
		{
			// A warrior at level 5 (cost limit 6) learns ability 1 (cost 3) and 4 (cost 4): only the first fits.
			Human h = new Human { characterIndex_ = 2 };
			h.InitializeValue();
			h.level_ = (SecureInt)5;
			h.InitializeKosei2Nouryoku();
			Assert.Equal(3, h.GetCost());
		}
	}
}
