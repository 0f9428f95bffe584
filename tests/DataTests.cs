/*
 * Checks the game's loaded tables and its save through the shared AppData singleton: level lines,
 * the school bonus, drop and attack rolls, events, abilities and skills, items, achievements, row
 * parsing and a save round trip. Tests that change shared entries put them back in finally blocks,
 * because every test in the "game" collection works on the same instance. The save test points
 * GAME_SAVE_DIR at a fresh temp folder before NewGame, SaveAll and Load, so only its own file is
 * read back.
 */
using System;
using System.IO;
using data;
using game;
using main;
using system;
using Xunit;

namespace tests
{
	/// <summary>
	/// Tests in one xUnit collection never run in parallel, which keeps the shared AppData state
	/// from being changed by two tests at once.
	/// </summary>
	[Collection("game")]
	public class DataTests
	{
		private readonly AppData apdat_ = AppData.GetInstance();

		[Fact]
		public void FighterStatsFollowTheLevelLineToFiveHundred()
		{
			Character c = apdat_.characters_[0];	// hp 100 at lv 1 .. 1099 at lv 500
			Assert.Equal(100, c.GetParam(Character.PARAM_HP, 0));
			Assert.Equal(100, c.GetParam(Character.PARAM_HP, 1));
			// 100 + 999/499*10 = 120.02, truncated.
			Assert.Equal(120, c.GetHpMax(11));
			// Level 500 is the top of the line, and level 900 past it is held at the same 1099.
			Assert.Equal(1099, c.GetHpMax(500));
			Assert.Equal(1099, c.GetHpMax(900));
			Assert.Equal(c.costMax_, c.GetParam(Character.PARAM_COST, 500));
			Assert.Equal(42, apdat_.characters_[2].GetGouseiExp(3));	// 30 * 140 / 100
			Assert.True(apdat_.characters_[6].IsRare());
			Assert.False(apdat_.characters_[5].IsRare());
			Assert.Equal(0f, apdat_.characters_[7].GetDamageMoveX());	// cannot be moved
		}

		[Fact]
		public void SchoolBonusComesOnlyFromEnabledRooms()
		{
			Character c = apdat_.characters_[2];
			// Restored in finally so later tests see the original school.
			Gakkou saved = apdat_.gakkou_;
			try {
				apdat_.gakkou_ = null;
				// With no school there is no bonus, so the maximum is the table's own levelMax_.
				Assert.Equal(c.levelMax_, c.GetLevelMax());
				HeyaData room = apdat_.heyaData_[0];	// +2 per level
				GakkouFloor floor = new GakkouFloor(new[] { 1, 2 });
				floor.heya_[0].data_ = room;
				floor.heya_[0].enable_ = true;
				// This room is set but never enabled, so only room 0 adds its bonusLevelMax_ times
				// level_.
				floor.heya_[1].data_ = apdat_.heyaData_[5];	// locked
				apdat_.gakkou_ = new Gakkou { floor_ = new[] { floor } };
				Assert.Equal(c.levelMax_ + room.bonusLevelMax_ * room.level_, c.GetLevelMax());
				// The base maximum ignores the school.
				Assert.Equal(c.levelMax_, c.GetLevelMaxSyoki());
			} finally {
				apdat_.gakkou_ = saved;
			}
		}

		[Fact]
		public void DropRollHasItsBandsAndNothingPastTheTotal()
		{
			Character slime = apdat_.characters_[5];	// 50 coins, 25 nothing, 10 chest, 10 item, 5 fighter medals
			Assert.Equal(100, slime.GetDropRewardPercentNum());
			// Rolls fall into bands in table order: 0 to 49 coins (type 1), 50 to 74 nothing (type
			// 0), 75 to 84 chest (type 2).
			Assert.Equal(1, slime.GetDropRewardIndex4Percent(49)[Character.REWARD_TYPE]);
			Assert.Equal(0, slime.GetDropRewardIndex4Percent(50)[Character.REWARD_TYPE]);
			Assert.Equal(2, slime.GetDropRewardIndex4Percent(75)[Character.REWARD_TYPE]);
			// A roll equal to the total of 100 lies past every band and gives null.
			Assert.Null(slime.GetDropRewardIndex4Percent(100));
			// The chest bonus widens the chest band and shifts the later ones.
			Assert.Equal(2, slime.GetDropRewardIndex4Percent(104, 20)[Character.REWARD_TYPE]);
			Assert.Equal(5, slime.GetDropRewardIndex4Percent(105, 20)[Character.REWARD_TYPE]);
		}

		[Fact]
		public void AttackRollReadsMotionsAndFallsBackToTheNearList()
		{
			Character slime = apdat_.characters_[5];
			// The slime has no far list of its own, so both calls return the same array.
			Assert.Same(slime.GetAttackMotionArray(false), slime.GetAttackMotionArray(true));
			Assert.Equal(10, slime.GetAttackMotionIndexPercent(true, 99));
			// As with drops, a roll equal to the total matches no motion and gives -1.
			Assert.Equal(-1, slime.GetAttackMotionIndexPercent(true, slime.GetAttackMotionPercentNum(true)));
			Character warrior = apdat_.characters_[2];	// far list: 60 jump, 40 moving
			// Roll 60 is just past the jump band 0 to 59, so it falls in the moving band and gives
			// motion 3.
			Assert.Equal(3, warrior.GetAttackMotionIndexPercent(true, 60));
			Assert.Equal(2, warrior.GetJumpAttack());
			Assert.Equal(-1, warrior.GetBalletAttack());
			Assert.Equal(4, apdat_.characters_[3].GetBalletAttack());
			Assert.Equal(0, AppData.Random4battle(0));
		}

		[Fact]
		public void EveryNamedEventExistsWithItsTalk()
		{
			// Each id must hold an event whose own id_ matches its index.
			foreach (int id in new[] { 10, 12, 13, 15, 17, 18, 19, 20, 22, 23, 25, 27, 29, 31, 33, 34, 35, 39, 42, 43, 48, 52, 53, 54, 57, 58, 59, 60, 69 }) {
				EventData e = apdat_.eventData_[id];
				Assert.Equal(id, e.id_);
				// A talk's text is looked up through the first command's argument.
				if (EventData.CheckScript(e.execsScript_, EventData.SCR_TALK))
					Assert.NotEmpty(EventData.stringTable_[e.execsScript_[0][1]]);
			}
			// The shop menu reads the unlocking rank from the first term.
			Assert.Equal(3, apdat_.eventData_[57].termsScript_[0][2]);
		}

		[Fact]
		public void AbilitiesAndSkillsAreLookedUpById()
		{
			Nouryoku n = new Nouryoku(apdat_.nouryokuData_[4]);
			Assert.Equal("ためパンチ", n.GetName());
			Assert.Equal(4, n.GetCost());
			Assert.Equal(9, n.GetData().GetAttackMotionData().id_);
			Skill sk = new Skill(apdat_.attackMotionData_[7]);
			Assert.Equal(10, sk.GetMp());
			Assert.Equal(200, sk.GetValue());
			Assert.Equal(30, sk.GetFrame());
			Assert.True(sk.GetAttackMotionData().Check(8));
			KoseiData kosei = apdat_.koseiData_[1];
			// The learning level comes out the same whether asked by ability id or by ability
			// data.
			Assert.Equal(5, kosei.GetSyuutokuLevel(1));
			Assert.Equal(5, kosei.GetSyuutokuLevel(apdat_.nouryokuData_[4]));
			Assert.Equal(0, kosei.GetSyuutokuLevel(apdat_.nouryokuData_[6]));	// not taught: never locked
		}

		[Fact]
		public void ItemsAnswerTheirEffectsAndUsers()
		{
			StageItemData herb = apdat_.stageItemData_[0];
			Assert.True(herb.CheckItemKouka(5));
			Assert.False(herb.CheckItemKouka(4));
			StageItemData book = apdat_.stageItemData_[6];
			Assert.True(book.IsItemUseCharaType(Character.TYPE_HUMAN));
			Assert.False(book.IsItemUseCharaType(Character.TYPE_SLIME));
			int stock = book.GetStock();
			// Buy gives null and adds one to the stock; the SubStock below takes it back so other
			// tests see the original stock.
			Assert.Null(book.Buy());
			Assert.Equal(stock + 1, book.GetStock());
			book.SubStock(1);
		}

		[Fact]
		public void AchievementIsMetOnlyUntilClaimed()
		{
			ZissekiData z = apdat_.zissekiData_[0];	// clear map 0
			MapData map = apdat_.mapData_[0];
			// Both clear_ and count_ are restored in finally.
			bool clear = map.clear_;
			try {
				map.clear_ = false;
				Assert.False(z.IsTassei());
				map.clear_ = true;
				Assert.True(z.IsTassei());
				Assert.Equal("1/1", z.GetGenzaiText());
				// A count_ of 1 marks the achievement as claimed, so it no longer counts as met
				// although the map is still cleared.
				z.count_ = 1;
				Assert.False(z.IsTassei());
			} finally {
				map.clear_ = clear;
				z.count_ = 0;
			}
		}

		[Fact]
		public void BadNumberInARowFails()
		{
			// The non-number "x" in a comma field throws instead of being skipped.
			Assert.Throws<FormatException>(() => new MotionData("0\tname\t50,x\t"));
			// The empty field between two commas throws.
			Assert.Throws<FormatException>(() => AppData.GetInt2Array("1,2&3,,4"));
			Assert.Empty(AppData.GetInt2Array(""));
			// At frame 20 of 20 the arc is back at 0, and at frame 10 it reaches the full height
			// of 60.
			Assert.Equal(0f, AppData.GetParabolaValue(60, 20, 20));
			Assert.Equal(60f, AppData.GetParabolaValue(60, 20, 10));
		}

		// Reading the save back and writing it again gives the same file, so the hooks of the state and friend
		// parts read what they wrote.
		[Fact]
		public void SaveWrittenAndReadBackGivesTheSameState()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid());
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
			BririlinService service = BririlinService.GetInstance();
			// Starts from a new game before changing each kind of saved state.
			service.NewGame(false);
			Human leader = apdat_.GetLeader();
			leader.characterIndex_ = 3;
			leader.InitializeValue();
			Assert.Equal(3, leader.nouryoku_.Size());
			leader.level_ = (kairo.unity.util.SecureInt)12;
			apdat_.save_.ints[67] = (kairo.unity.util.SecureInt)2;
			apdat_.mapData_[1].clear_ = true;
			apdat_.mapData_[3].waitSecond_ = 14400;
			apdat_.stageItemData_[2].AddStock(4);
			apdat_.editStageItem_.AddElement(apdat_.stageItemData_[2]);
			apdat_.gakkou_.floor_[0].heya_[0].data_ = apdat_.heyaData_[0];
			apdat_.gakkou_.floor_[0].heya_[0].enable_ = true;
			apdat_.heyaData_[0].level_ = 3;
			apdat_.takarabako_.AddElement(new Takarabako(apdat_.characters_[6], 7200L));
			java.util.Vector team = new java.util.Vector();
			team.AddElement(leader);
			apdat_.syugyouList_.ElementAt(0).Setup(apdat_.mapgroupData_[1], team);
			apdat_.ExecEvent(0);
			service.SaveAll();
			byte[] saved = File.ReadAllBytes(Path.Combine(dir, BririlinService.SAVE_FILE));
			// Resets to a new game, so what is loaded below can only come from the file.
			service.NewGame(false);
			Assert.Equal(-1, apdat_.mapData_[3].waitSecond_);
			Assert.True(service.Load());
			leader = apdat_.GetLeader();
			Assert.Equal(3, leader.characterIndex_);
			Assert.Equal(12, leader.GetLevel());
			Assert.Equal(8, leader.skill_.ElementAt(0).attackId_);
			Assert.Same(leader, apdat_.residents_.ElementAt(0));
			Assert.Same(leader, apdat_.editResidents_[0]);
			Assert.Equal(2, (int)apdat_.save_.ints[67]);
			Assert.True(apdat_.mapData_[1].clear_);
			// The range lets the wait count down a little between save and load.
			Assert.InRange(apdat_.mapData_[3].waitSecond_, 14000, 14400);
			Assert.Equal(4, apdat_.stageItemData_[2].GetStock());
			// The room's bonus of 2 per level at level 3 gives +6.
			Assert.Equal(apdat_.characters_[2].levelMax_ + 6, apdat_.characters_[2].GetLevelMax());
			Assert.Equal(1, apdat_.takarabako_.Size());
			// After loading, the training team holds the same object as the residents list.
			Assert.Same(leader, apdat_.syugyouList_.ElementAt(0).residents_.ElementAt(0));
			Assert.True(apdat_.CheckAlreadyEvent(0));
			service.SaveAll();
			// Writing the loaded state again must give the same bytes as the first save.
			Assert.Equal(saved, File.ReadAllBytes(Path.Combine(dir, BririlinService.SAVE_FILE)));
			// A wait that has run out lets the map be entered.
			apdat_.mapData_[3].waitSecond_ = 0;
			// A wait of 0 reads back as -1, the value for no wait.
			Assert.Equal(-1, apdat_.mapData_[3].waitSecond_);
			// The forms let a leader out of the party be sold; it still leads after a restart.
			apdat_.RemoveBattleResident(leader);
			// The leader is dropped from the party and the residents, then saved and reloaded.
			apdat_.RemoveHuman(leader);
			service.SaveAll();
			Assert.True(service.Load());
			Assert.Equal(12, apdat_.GetLeader().GetLevel());
		}
	}
}
