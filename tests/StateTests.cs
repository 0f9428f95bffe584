/*
 * Tests the game state behind single screens. Start builds a new GameMain with its own save
 * directory, reloads the shared talk table, begins a new game, optionally runs every event once,
 * and removes every form but the home. Open sets a SubForm's fields, pushes it and runs a frame.
 * Ok presses OK with an optional selection and runs a frame, and Top reads the SubForm on top.
 * Tests chain these helpers, then check money, medals, stamina, residents, stock and save slots.
 */
using System;
using System.IO;
using data;
using form;
using game;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using Xunit;

namespace tests
{
	// The state behind the screens, each job driven through its screen as the program joins it: the
	// parent's fields set, keys pressed, frames run, the state read back.
	[Collection("game")]
	public class StateTests
	{
		private GameMain game_;
		private AppData apdat_;

		// A new game on the home form; with tutorials the one-time events are already done (their talk closed).
		private void Start(bool tutorials = true)
		{
			// A new save directory per test, set in the environment before GameMain starts.
			string dir = Path.Combine(Path.GetTempPath(), "statetests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
			game_ = new GameMain();
			game_.Start();
			// AppData comes from a static GetInstance, so every test works on the same object.
			apdat_ = AppData.GetInstance();
			// Another test may have swapped the shared talk table.
			EventData.LoadStringTable(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "res", "strings.txt")));
			system.BririlinService.GetInstance().NewGame(false);
			// Running every event id up front marks the one-time events as done; null table
			// entries are skipped.
			foreach (EventData e in apdat_.eventData_)
				if (tutorials && e != null)
					apdat_.ExecEvent(e.id_);
			// Every form above the home, such as talks from the new game, is removed, so each test
			// starts from the home form.
			foreach (Form f in game_.formMan_.Forms())
				if (!(f is FrmMain))
					game_.formMan_.Remove(f);
			game_.Update();
		}

		// Pushes a screen as its parent does and runs its first frame.
		private SubForm Open(SubForm f, Action<SubForm> fields = null)
		{
			// Fields are set before Push so that the screen's first frame already sees them, as
			// when its parent opens it.
			if (fields != null)
				fields(f);
			game_.formMan_.Push(f);
			game_.Update();
			return f;
		}

		private void Ok(SubForm f, int select = int.MinValue)
		{
			// int.MinValue means the current selection is kept.
			if (select != int.MinValue)
				f.select_ = select;
			game_.canvas_.Press(Canvas.KEY_OK);
			game_.Update();
		}

		private SubForm Top() { return game_.formMan_.Top() as SubForm; }

		private Human Fighter(int level = 1)
		{
			// A new resident of the same character as the first resident, at the given level.
			Human h = apdat_.AddResident(apdat_.residents_.ElementAt(0).characterIndex_);
			h.level_ = new SecureInt(level);
			return h;
		}

		[Fact]
		public void StaminaRefillCostsTicketsOnceAndIsRefusedWhenShort()
		{
			Start();
			int max = apdat_.GetStaminaMax();
			// Five points short, with 150 tickets for a refill that costs 100, so 50 remain
			// afterwards.
			apdat_.SubStamina(5);
			apdat_.AddMedal(150, 0);
			SubForm refill = Open(new SubForm(24));
			Ok(refill, 0);
			Assert.Equal(50, apdat_.GetMedal());
			Assert.Equal(max, apdat_.GetStamina());
			// Save slot 64 reads 1 after this one refill.
			Assert.Equal(1, (int)apdat_.save_.ints[64]);
			Assert.Equal(SubForm.TYPE_STAMINA_KAIHUKU, Top().type_);
			Ok(Top());
			apdat_.SubStamina(5);
			// A second refill with only 50 tickets is refused, and the tickets and the stamina
			// stay as they were.
			Ok(Open(new SubForm(24)), 0);
			Assert.Equal(SubForm.TYPE_TICKET_TARINAI, Top().type_);
			Assert.Equal(50, apdat_.GetMedal());
			Assert.Equal(max - 5, apdat_.GetStamina());
			// A point comes back per recovery time (slot 18 holds when the next point started).
			apdat_.save_.ints[AppData.SLOT_STAMINA_TIME] = new SecureInt(AppData.GetSecond() - 2 * apdat_.GetStaminaRecoverySecond() - 1);
			// A start time 2 × recovery + 1 seconds ago gives back two whole points: max - 5 + 2 =
			// max - 3.
			Assert.Equal(max - 3, apdat_.GetStamina());
		}

		[Fact]
		public void AFullBoxOpensItsPromptForTheSortieWhichFollowsOnceTheBoxIsExpanded()
		{
			Start();
			// The box is filled to its limit, so the sortie stops at the full-box prompt.
			while (apdat_.residents_.Size() < apdat_.GetResidentLimitNum())
				Fighter();
			int limit = apdat_.GetResidentLimitNum();
			// 800 medals is exactly the price of the expansion here, as the balance drops to 0.
			apdat_.AddMedal(800, 0);
			// The home's first row is the sortie.
			game_.canvas_.Press(Canvas.KEY_OK);
			game_.Update();
			SubForm full = Top();
			Assert.Equal(28, full.type_);
			// Option 0 on the prompt, then option 0 on the next screen, leads to the expansion
			// confirmation.
			Ok(full, 0);
			Ok(Top(), 0);
			Assert.Equal(SubForm.TYPE_RESIDENT_BOX_KAKUTYOU, Top().type_);
			Ok(Top());
			game_.Update();
			// The expansion adds six places; one more frame then goes on to the sortie (type 12).
			Assert.Equal(limit + 6, apdat_.GetResidentLimitNum());
			Assert.Equal(0, apdat_.GetMedal());
			game_.Update();
			Assert.Equal(12, Top().type_);
		}

		[Fact]
		public void TheHomeRunsItsEventsOneTalkAtATimeAndTheShopsOnceTheirRankIsReached()
		{
			Start(false);
			// Without tutorials the home opens on the first talk of the table, and three OKs close
			// the talks of events 10, 17 and 33.
			Assert.Equal(EventData.stringTable_[0], Top().text_);
			for (int i = 0; i < 3; i++, game_.Update())
				Ok(Top());
			Assert.IsType<FrmMain>(game_.formMan_.Top());
			Assert.True(apdat_.CheckAlreadyEvent(10) && apdat_.CheckAlreadyEvent(17) && apdat_.CheckAlreadyEvent(33));
			Assert.False(apdat_.CheckAlreadyEvent(57));
			// The experience for ranks 1 and 2 plus 7 lands at rank 3 with 7 left over.
			apdat_.AddExpHonbu(apdat_.GetNextExpHonbu(1) + apdat_.GetNextExpHonbu(2) + 7);
			Assert.Equal(3, apdat_.GetRank());
			Assert.Equal(7, apdat_.GetExp());
			// Closing the rank-up screen runs event 57, while event 58 has still not run.
			Ok(Open(new SubForm(SubForm.TYPE_HONBU_LEVEL_UP)));
			game_.Update();
			Assert.True(apdat_.CheckAlreadyEvent(57));
			Assert.False(apdat_.CheckAlreadyEvent(58));
		}

		[Fact]
		public void SellingPaysThePricesOfThePickedFighters()
		{
			Start();
			Human a = Fighter(3), b = Fighter(5);
			int money = apdat_.GetMoney();
			// select_ -1 starts with no row picked, and each OK on a row picks that fighter.
			SubForm list = Open(new SubForm(SubForm.TYPE_RESIDENT_CELL_LIST), f => f.select_ = -1);
			Ok(list, list.ary3_.IndexOf(a));
			Ok(list, list.ary3_.IndexOf(b));
			// select2_ 2 with OK starts the sale, and option 0 on the next screen confirms it.
			list.select2_ = 2;
			Ok(list);
			Ok(Top(), 0);
			game_.Update();
			// The money rises by the two prices together, and both fighters leave the residents.
			Assert.Equal(money + a.GetPrice() + b.GetPrice(), apdat_.GetMoney());
			Assert.False(apdat_.residents_.Contains(a) || apdat_.residents_.Contains(b));
		}

		[Fact]
		public void TheDetailOfAFighterWithoutASkillShowsDashes()
		{
			Start();
			// Character 1 has no skill, so its detail screen must show dashes.
			Human pumpkin = apdat_.AddResident(1);
			Assert.Null(pumpkin.GetSkill());
			java.util.Vector list = new java.util.Vector();
			list.AddElement(pumpkin);
			// The detail screen (type 10) reads its list and its fighter from ary1_ and human_,
			// and the second frame draws it.
			Open(new SubForm(10), f => { f.ary1_ = list; f.human_ = pumpkin; });
			game_.Update();
			Assert.Contains(game_.g_.texts_, t => t.text_ == "スキル ---");
		}

		[Fact]
		public void FusionSpendsMaterialsAndMoneyForExpAndIsRefusedAtMaxLevel()
		{
			Start();
			Human target = apdat_.residents_.ElementAt(0), m1 = Fighter(4), m2 = Fighter(6);
			// Exactly the materials' fusion price is added, so the balance checks below can see
			// all of it spent.
			int price = m1.GetGouseiPrice() + m2.GetGouseiPrice();
			apdat_.AddMoney(price);
			int money = apdat_.GetMoney();
			SubForm gousei = Open(new SubForm(SubForm.TYPE_RESIDENT_GOUSEI), f => f.human_ = target);
			// There are four material slots, and -1 marks an empty one; selection 6 runs the
			// fusion.
			gousei.list1_ = new[] { m1.id_, m2.id_, -1, -1 };
			Ok(gousei, 6);
			Assert.Equal(30, Top().type_);
			Assert.Equal(money - price, apdat_.GetMoney());
			Assert.Null(apdat_.GetHuman(m1.id_));
			int level = target.GetLevel();
			// Up to 2000 OKs step through the result screens back to the fusion form.
			for (int i = 0; i < 2000 && Top() != gousei; i++)
				Ok(Top());
			Assert.True(target.GetLevel() > level || target.exp_ > 0);
			// The level reached unlocks the abilities its kosei teaches up to it.
			Assert.Contains(target.nouryoku_, n => n.enable_ && target.GetKosei().GetSyuutokuLevel(n.GetData()) > level);
			// Each ability is enabled exactly when the level has reached its learning level.
			Assert.All(target.nouryoku_, n => Assert.Equal(target.GetLevel() >= target.GetKosei().GetSyuutokuLevel(n.GetData()), n.enable_));
			Human m3 = Fighter();
			// At the maximum level the fusion is refused, and the material m3 stays a resident.
			target.level_ = new SecureInt(target.GetLevelMax());
			gousei.list1_ = new[] { m3.id_, -1, -1, -1 };
			Ok(gousei, 6);
			Assert.Equal("最大レベルです。", Top().text_);
			Assert.Same(m3, apdat_.GetHuman(m3.id_));
		}

		[Fact]
		public void AnAbilityEquipsOnlyWithinTheCostCap()
		{
			Start();
			Human h = apdat_.residents_.ElementAt(0);
			// Every ability is unequipped first, so after equipping, the fighter's cost equals
			// this one ability's cost.
			foreach (Nouryoku n in h.nouryoku_)
				n.UnEquip();
			Nouryoku first = h.nouryoku_.ElementAt(0);
			first.enable_ = true;
			int cost = first.GetData().cost_;
			SubForm list = Open(new SubForm(38), f => f.human_ = h);
			// The cost is raised above the cap only while this OK is handled, then restored, so
			// the next OK on the same row can equip.
			first.GetData().cost_ = h.GetCostMax() + 1;
			Ok(list, 0);
			first.GetData().cost_ = cost;
			Assert.Equal("コストが足りません。", Top().text_);
			Assert.False(first.IsEquip());
			Ok(Top());
			Ok(list, 0);
			Assert.True(first.IsEquip());
			Assert.Equal(cost, h.GetCost());
		}

		[Fact]
		public void ThePartyTakesAPickedFighterAndABattleItemOutOfStock()
		{
			Start();
			Human h = Fighter();
			StageItemData herb = apdat_.stageItemData_[0];
			int stock = herb.GetStock();
			// On the party screen (type 15), row 1 opens the fighter pick, and the fighter picked
			// there lands in party slot 1.
			SubForm party = Open(new SubForm(15));
			Ok(party, 1);
			SubForm pick = Top();
			game_.Update();
			Ok(pick, pick.ary3_.IndexOf(h));
			game_.Update();
			Assert.Same(h, apdat_.editResidents_[1]);
			// select2_ 100 with OK opens the item pick; picking the herb puts it in the first item
			// slot and takes one from its stock.
			party.select2_ = 100;
			Ok(party);
			SubForm items = Top();
			game_.Update();
			Ok(items, items.ary1_.IndexOf(herb));
			game_.Update();
			Assert.Same(herb, apdat_.editStageItem_.ElementAt(0));
			Assert.Equal(stock - 1, herb.GetStock());
		}

		[Fact]
		public void TeachingChargesTheAbilitiesAndTheTeacherLeaves()
		{
			Start();
			// Character 5 is the teacher, and the learner is a new level 1 fighter.
			Human learner = Fighter(), teacher = apdat_.AddResident(5);
			SubForm teach = Open(new SubForm(SubForm.TYPE_NOURYOKU_SYUUTOKU), f => f.human_ = learner);
			// OK at 200 opens the teacher pick; once the teacher is picked, the ability list
			// follows.
			Ok(teach, 200);
			SubForm pick = Top();
			game_.Update();
			Ok(pick, pick.ary3_.IndexOf(teacher));
			game_.Update();
			SubForm list = Top();
			game_.Update();
			int row = 0;
			// Skips every ability found in ary2_, ary4_ or ary5_; the first row found in none of
			// them is picked.
			while (list.ary2_.Contains(list.ary1_.ElementAt(row)) || list.ary4_.Contains(list.ary1_.ElementAt(row)) || list.ary5_.Contains(list.ary1_.ElementAt(row)))
				row++;
			NouryokuData ability = (NouryokuData)list.ary1_.ElementAt(row);
			Ok(list, row);
			// select2_ 1 with OK confirms the list.
			list.select2_ = 1;
			Ok(list);
			game_.Update();
			// The ability's exact price is added, so the charge can be checked to the unit.
			apdat_.AddMoney(ability.money_);
			int money = apdat_.GetMoney();
			// OK at 300 charges at once and starts the teaching; frames then run until page 3.
			Ok(teach, 300);
			Assert.Equal(money - ability.money_, apdat_.GetMoney());
			for (int i = 0; i < 300 && teach.page_ != 3; i++)
				game_.Update();
			Assert.Null(apdat_.GetHuman(teacher.id_));
			Assert.Contains(learner.nouryoku_, n => n.GetData() == ability && n.enable_);
			// OK again once the list is spent charges and teaches nothing.
			Ok(teach);
			Assert.Equal(money - ability.money_, apdat_.GetMoney());
			Assert.Equal(0, teach.page_);
		}

		[Fact]
		public void AnItemTeachesItsSkillToThePickedFighterAndAScriptedItemTellsWhatItDid()
		{
			Start();
			// Item 6 teaches a skill to a picked fighter, and item 10 runs a script that shows a
			// talk.
			StageItemData book = apdat_.stageItemData_[6], drink = apdat_.stageItemData_[10];
			// One extra book in stock, so there is always one to use.
			book.AddStock(1);
			int books = book.GetStock(), drinks = drink.GetStock();
			Human h = apdat_.AddResident(1);
			int skills = h.skill_.Size();
			SubForm items = Open(new SubForm(46));
			Ok(items, items.ary1_.IndexOf(book));
			SubForm pick = Top();
			game_.Update();
			Ok(pick, pick.ary3_.IndexOf(h));
			game_.Update();
			Assert.Equal(50, Top().type_);
			Assert.Equal(books - 1, book.GetStock());
			// OKs close the result screens, type 50 first, until the item list is back on top.
			for (int i = 0; i < 100 && Top() != items; i++)
				Ok(Top());
			Assert.Equal(skills + 1, h.skill_.Size());
			game_.Update();
			Ok(items, items.ary1_.IndexOf(drink));
			Assert.Equal(drinks - 1, drink.GetStock());
			// The drink's talk is the table entry at the second number of its item script.
			Assert.Equal(EventData.stringTable_[drink.itemScript_[1]], Top().text_);
		}

		[Fact]
		public void TheShopSellsForMoneyRefusesWhenShortAndPopsItsRowFonts()
		{
			Start();
			SubForm shop = Open(new SubForm(SubForm.TYPE_ITEM_SHOP));
			// The font depth is 0 once the rows are drawn, so every font a row pushed was popped.
			Assert.Equal(0, game_.g_.FontDepth());
			StageItemData item = (StageItemData)shop.ary1_.ElementAt(0);
			int stock = item.GetStock();
			// Ok with no row picked buys nothing.
			Ok(shop);
			Assert.Equal(stock, item.GetStock());
			// Leaves the money one short: money - (money - price + 1) = price - 1.
			apdat_.SubMoney(apdat_.GetMoney() - item.price_ + 1);
			Ok(shop, 0);
			Assert.Equal("お金が足りません。", Top().text_);
			Assert.Equal(stock, item.GetStock());
			Ok(Top());
			// One more makes exactly the price, which the purchase spends down to 0 while adding
			// one to the stock.
			apdat_.AddMoney(1);
			Ok(shop, 0);
			Assert.Equal(0, apdat_.GetMoney());
			Assert.Equal(stock + 1, item.GetStock());
		}

		[Fact]
		public void AChestOpensForItsTicketsAndOnlyNewChestsBlink()
		{
			Start();
			// Two chests built with the same 7200L: one holds a character, the other a type 2 item
			// already marked as seen.
			Takarabako chest = new Takarabako(apdat_.characters_[apdat_.residents_.ElementAt(0).characterIndex_], 7200L);
			Takarabako seen = new Takarabako(Array.Find(apdat_.stageItemData_, i => i != null && i.type_ == 2), 7200L);
			seen.new_ = false;
			apdat_.takarabako_.AddElement(seen);
			apdat_.takarabako_.AddElement(chest);
			SubForm list = Open(new SubForm(SubForm.TYPE_TAKARABAKO_LIST));
			// The NEW mark (common sprite 45) is drawn on the new chest only, in its visible blink phase.
			Seb mark = apdat_.resCom_.seb[SubForm.TYPE_ITEM_SHOP];
			// Frames run until update_ is a multiple of 20, and the next frame then draws the mark
			// exactly once, for the new chest only.
			while (list.update_ % 20 != 0)
				game_.Update();
			int drawn = mark.drawn_;
			game_.Update();
			Assert.Equal(1, mark.drawn_ - drawn);
			int residents = apdat_.residents_.Size();
			// select2_ 100 with row 1 opens the new chest; with no tickets it is refused, and no
			// resident is added.
			list.select2_ = 100;
			Ok(list, 1);
			Assert.Equal(SubForm.TYPE_TICKET_TARINAI, Top().type_);
			Assert.Equal(residents, apdat_.residents_.Size());
			Ok(Top(), 1);
			// Exactly the chest's tickets, spent down to 0; opening it adds one resident and
			// removes the chest.
			apdat_.AddMedal(chest.GetTicket(), 0);
			list.select2_ = 100;
			Ok(list, 1);
			Assert.Equal(0, apdat_.GetMedal());
			Assert.Equal(residents + 1, apdat_.residents_.Size());
			Assert.DoesNotContain(chest, apdat_.takarabako_);
		}

		[Fact]
		public void TrainingRunsItsTimeAndItsResultPaysOnce()
		{
			Start();
			Human h = Fighter();
			// Type 44 lists the training boxes, and option 0 opens the confirmation.
			SubForm boxes = Open(new SubForm(44));
			Ok(boxes, 0);
			SubForm confirm = Top();
			game_.Update();
			// A group whose training costs money, so the payment can be checked.
			MapGroupData group = Array.Find(apdat_.mapgroupData_, g => g != null && g.syugyouMoney_ > 0);
			confirm.value1_ = group.id_;
			confirm.ary1_.AddElement(h);
			int money = apdat_.GetMoney();
			// OK at 300 starts the training and records the group, the fighter and the charge.
			Ok(confirm, 300);
			game_.Update();
			Syugyou s = apdat_.syugyouList_.ElementAt(0);
			Assert.Same(group, s.mapgroup_);
			Assert.Equal(money - group.syugyouMoney_, apdat_.GetMoney());
			Assert.True(apdat_.IsSyugyouHuman(h));
			Assert.False(s.IsFinish());
			// Moving the start back by the group's hours finishes the training, and the next frame
			// shows the result.
			s.start_ -= (int)group.syugyouHour_ * 3600;
			game_.Update();
			SubForm result = Top();
			Assert.Equal(SubForm.TYPE_SYUGYOU_RESULT, result.type_);
			int chests = apdat_.takarabako_.Size();
			// Each reward of type 5 or 6 adds one chest.
			foreach (Reward r in s.rewards_)
				chests += r.type_ == 5 || r.type_ == 6 ? 1 : 0;
			int level = h.GetLevel();
			float exp = h.exp_;
			Ok(result);
			// Two hundred frames let the result finish paying; calling ResultUpdate again
			// afterwards must change nothing.
			for (int i = 0; i < 200; i++)
				game_.Update();
			Assert.True(s.IsResultFinish());
			Assert.True(h.GetLevel() > level || h.exp_ > exp);
			level = h.GetLevel();
			exp = h.exp_;
			s.ResultUpdate();
			Assert.Equal(level, h.GetLevel());
			Assert.Equal(exp, h.exp_);
			// Option 0 closes the result, which frees the fighter and clears the box's group.
			Ok(result, 0);
			Assert.Null(s.mapgroup_);
			Assert.False(apdat_.IsSyugyouHuman(h));
			Assert.Equal(chests, apdat_.takarabako_.Size());
		}

		[Fact]
		public void ARoomIsBuiltAndLevelledForFighterMedalsAndRaisesItsLimit()
		{
			Start();
			HeyaData tosyo = apdat_.heyaData_[1];
			int limit = apdat_.GetResidentLimitNum();
			long price = apdat_.gakkou_.GetHeyaPrice(tosyo.id_);
			// One point short of the room's price.
			apdat_.AddResearchPoint((int)price - 1);
			// The home form's first school row is an empty slot of one cell: it opens the room list for that size.
			GakkouFloor.Heya slot = apdat_.gakkou_.floor_[0].heya_[0];
			// Find, not FindLast, so this is the first region recorded with that id.
			kairo.unity.surface.GameView.Region row = game_.view_.regions_.Find(r => r.id_ == (0x20000 | 10));
			game_.view_.Tap(row.x_ + 1, row.y_ + 1);
			game_.Update();
			SubForm rooms = Top();
			Ok(rooms, rooms.ary1_.IndexOf(tosyo));
			SubForm confirm = Top();
			Assert.Equal(SubForm.TYPE_HEYA_CONFIRM, confirm.type_);
			// One point short, the confirmation refuses. After one more point, it builds the room
			// and spends everything.
			Ok(confirm, 0);
			Assert.Equal("ファイターメダル\nが足りません", Top().text_);
			Ok(Top());
			apdat_.AddResearchPoint(1);
			Ok(confirm, 0);
			game_.Update();
			game_.Update();
			Assert.Same(tosyo, slot.data_);
			Assert.True(slot.enable_);
			Assert.Equal(0, apdat_.GetResearchPoint());
			// The room adds bonusResidentNum_ places to the limit per level.
			Assert.Equal(limit + tosyo.bonusResidentNum_, apdat_.GetResidentLimitNum());
			apdat_.AddResearchPoint((int)apdat_.gakkou_.GetHeyaPrice(tosyo.id_));
			// The level-up screen gets the room id in value1_; option 0 followed by OK raises the
			// room from level 1 to 2.
			SubForm up = Open(new SubForm(SubForm.TYPE_HEYA_LEVEL_UP), f => f.value1_ = tosyo.id_);
			Ok(up, 0);
			Ok(up);
			Assert.Equal(2, tosyo.level_);
			Assert.Equal(limit + 2 * tosyo.bonusResidentNum_, apdat_.GetResidentLimitNum());
			Assert.Equal(0, apdat_.GetResearchPoint());
			// The level is kept in the save.
			system.BririlinService.GetInstance().SaveAll();
			system.BririlinService.GetInstance().NewGame(false);
			system.BririlinService.GetInstance().Load();
			Assert.Equal(2, tosyo.level_);
		}

		[Fact]
		public void AnEventRunsItsScriptOnceAndShowsItsTalk()
		{
			Start(false);
			// Enough medals for two box openings at OPEN_COST each, so the balance ends at zero.
			apdat_.AddMedal(2 * Syugyou.OPEN_COST, 0);
			SubForm boxes = Open(new SubForm(44));
			Ok(Top());
			for (int i = 1; i <= 2; i++)
			{
				// Boxes 1 and 2 are bought, and each becomes enabled.
				Ok(boxes, i);
				Ok(Top(), 0);
				game_.Update();
				Assert.True(apdat_.syugyouList_.ElementAt(i).enable_);
				// The box purchase runs event 48 each time; only the first shows its talk.
				Assert.Equal(i == 1 ? EventData.stringTable_[20] : null, Top().text_);
				// Only the first purchase leaves a talk to close.
				if (i == 1)
					Ok(Top());
			}
			Assert.Equal(0, apdat_.GetMedal());
		}

		[Fact]
		public void TacticsKeysStepTheSettingDownAndUpInBothBlocks()
		{
			Start();
			SubForm tactics = Open(new SubForm(36));
			// Row 3 opens the tactics settings; select2_ 100 and 101 pick the two blocks.
			Ok(tactics, 3);
			int[] keys = { Canvas.KEY_LEFT, Canvas.KEY_RIGHT };
			for (int block = 0; block < 2; block++)
			{
				tactics.select2_ = 100 + block;
				foreach (int key in keys)
				{
					game_.canvas_.Press(key);
					game_.Update();
					// LEFT leaves 2 and RIGHT then leaves 0, in save slot 30 for block 0 and slot
					// 34 for block 1.
					Assert.Equal(key == Canvas.KEY_LEFT ? 2 : 0, (int)apdat_.save_.ints[(block == 0 ? 29 : 33) + 1]);
				}
			}
		}

		[Fact]
		public void AClaimedAchievementStaysClaimedAfterLoadingAndItsBannerHasItsTitle()
		{
			Start();
			// The rank term (13) holds from the start.
			ZissekiData z = Array.Find(apdat_.zissekiData_, d => d != null && d.pointType_ == 0 && d.termScript_[0][0] == EventData.TERM_HONBU_RANK);
			SubForm list = Open(new SubForm(52));
			// The list is replaced by a single row holding only this achievement.
			list.ary1_ = new java.util.Vector();
			list.ary1_.AddElement(z);
			int medal = apdat_.GetMedal();
			Assert.True(z.IsTassei());
			Ok(list, 0);
			// Claiming adds point_ medals and shows the get screen.
			Assert.Equal(medal + z.point_, apdat_.GetMedal());
			Assert.Equal(SubForm.TYPE_ZISSEKI_GET, Top().type_);
			game_.Update();
			// Centred on the banner (6 px a character), below the list's own title.
			Assert.Contains(game_.g_.texts_, t => t.text_ == "実績" && t.x_ + 6 == SubForm.VIEW_W / 2 && t.y_ > 20);
			// Load reads the claim back from the save, so count_ stays 1.
			system.BririlinService.GetInstance().Load();
			Assert.Equal(1, z.count_);
		}

		[Fact]
		public void ADailyAchievementCanBeClaimedAgainOnceTheHomeSeesANewDay()
		{
			Start();
			// A daily achievement (type 1) with the rank term, marked as already claimed once.
			ZissekiData daily = Array.Find(apdat_.zissekiData_, d => d.type_ == 1 && d.termScript_[0][0] == EventData.TERM_HONBU_RANK);
			daily.count_ = 1;
			// A home frame on the same day keeps the achievement claimed. After the day slot is
			// moved back by one, the next home frame makes it claimable again.
			Ok(Open(new SubForm(SubForm.TYPE_STAMINA_KAIHUKU)));
			game_.Update();
			Assert.False(daily.IsTassei());
			apdat_.save_.ints[AppData.SLOT_DAY] = new SecureInt((int)apdat_.save_.ints[AppData.SLOT_DAY] - 1);
			Ok(Open(new SubForm(SubForm.TYPE_STAMINA_KAIHUKU)));
			game_.Update();
			Assert.True(daily.IsTassei());
		}
	}
}
