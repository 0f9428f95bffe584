using System;
using System.IO;
using form;
using java.lang;
using kairo.unity.form;
using kairo.unity.surface;
using kairo.unity.ui;
using main;
using Xunit;

namespace tests
{
	// The start, the form core and screens driven through it as the host drives them: taps on the regions drawn
	// last frame, keys, frames.
	[Collection("game")]
	public class FormTests
	{
		private static GameMain Start()
		{
			string dir = Path.Combine(Path.GetTempPath(), "formtests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
			GameMain game = new GameMain();
			game.Start();
			game.Update();
			return game;
		}

		// Taps the region with this id drawn last frame, then runs a frame.
		private static void Tap(GameMain game, int id)
		{
			GameView.Region r = game.view_.regions_.Find(x => x.id_ == id);
			Assert.NotNull(r);
			Assert.Equal(id, game.view_.Tap(r.x_ + r.w_ / 2, r.y_ + r.h_ / 2));
			game.Update();
		}

		private static void Key(GameMain game, int bits, int frames = 1)
		{
			game.canvas_.Press(bits);
			for (int i = 0; i < frames; i++)
				game.Update();
		}

		private static Form Top(GameMain game) { return game.formMan_.Top(); }

		// Closes the event talks a screen opens on its first frame.
		private static void Talks(GameMain game)
		{
			while (Top(game) is SubForm talk && talk.type_ == 1)
				Key(game, MyFormBase.KEY_OK, 2);
		}

		// Opens a home row's screen (the home form has to be on top).
		private static SubForm Open(GameMain game, int row)
		{
			Assert.IsType<FrmMain>(Top(game));
			Tap(game, 0x20000 | row);
			game.Update();
			Talks(game);
			return (SubForm)Top(game);
		}

		private static GameMain Home()
		{
			GameMain game = Start();
			game.formMan_.Remove(Top(game));
			game.Update();
			Talks(game);
			return game;
		}

		[Fact]
		public void StartOnAFreshSaveShowsTheNewGameScreenAndItsNameInput()
		{
			GameMain game = Start();
			SubForm newGame = Assert.IsType<SubForm>(Top(game));
			Assert.Equal(SubForm.TYPE_NEW_GAME, newGame.type_);
			Assert.Contains(game.g_.texts_, t => t.text_ == "ニューゲーム");
			// The name row's id sets select_ 100 and stands for ok: the screen opens the text input.
			Tap(game, 0x20064);
			Assert.Equal(100, newGame.select_);
			Assert.True(game.canvas_.CheckKeyPulse(MyFormBase.KEY_OK));
			Assert.True(system.panel.InputPanel.Answer("たろう"));
			Assert.Equal("たろう", newGame.text2_);
		}

		[Fact]
		public void CellsWithADescriptionTakeTheFirstTapAsASelection()
		{
			GameMain game = Home();
			SubForm shop = new SubForm(SubForm.TYPE_ITEM_SHOP);
			game.formMan_.Push(shop);
			game.Update();
			Talks(game);
			int stock = ((data.StageItemData)shop.ary1_.ElementAt(1)).GetStock();
			Tap(game, 0x20001);
			Assert.Equal(1, shop.select_);
			Assert.False(game.canvas_.CheckKeyPulse(MyFormBase.KEY_OK));
			Assert.Equal(stock, ((data.StageItemData)shop.ary1_.ElementAt(1)).GetStock());
			// A tab id switches the list and clears the selection without ok, so nothing is bought.
			Tap(game, 0x110001);
			Assert.Equal(1, shop.page_);
			Assert.Same(shop.ary2_.ElementAt(1), shop.ary1_);
			Assert.Equal(-1, shop.select_);
			Assert.False(game.canvas_.CheckKeyPulse(MyFormBase.KEY_OK));
		}

		[Fact]
		public void AnEmptyRoomSlotOpensTheRoomListAndOkWithoutARowDoesNothing()
		{
			GameMain game = Home();
			SubForm rooms = Open(game, 10);
			Assert.Equal(68, rooms.type_);
			Tap(game, 0x110001);
			// The room list takes its row unchecked: with no row selected, ok must not reach it.
			Key(game, MyFormBase.KEY_OK);
			Assert.Same(rooms, Top(game));
			Key(game, Canvas.KEY_SOFT1);
			Assert.IsType<FrmMain>(Top(game));
		}

		[Fact]
		public void AChildDialogClosesItselfAndLeavesItsAnswerToTheParent()
		{
			GameMain game = Home();
			SubForm menu = Open(game, 5);
			Assert.Equal(34, menu.type_);
			// The quit item acts 10 frames after the pick and opens a yes/no dialog.
			Tap(game, 0x20000 | 15);
			for (int i = 0; i < 10; i++)
				game.Update();
			SubForm dialog = Assert.IsType<SubForm>(Top(game));
			Assert.Same(menu.dialog_, dialog);
			Tap(game, 0x20001);
			Assert.Same(menu, Top(game));
			Assert.Equal(1, menu.dialog_.result_);
			Assert.True(dialog.Pop());
			Assert.Same(menu, Top(game));
			// Back on a dialog answers -1.
			SubForm message = menu.MakeDialog("x");
			menu.Push(message);
			game.Update();
			Key(game, Canvas.KEY_SOFT1);
			Assert.Equal(-1, message.result_);
			Assert.Same(menu, Top(game));
		}

		[Fact]
		public void BackToTopClosesEverySubForm()
		{
			GameMain game = Home();
			SubForm shop = Open(game, 4);
			Tap(game, 0x20000 | 9);
			for (int i = 0; i < 12; i++)
				game.Update();
			Talks(game);
			Assert.Equal(SubForm.TYPE_ITEM_SHOP, ((SubForm)Top(game)).type_);
			Key(game, Canvas.KEY_SOFT2);
			Assert.IsType<FrmMain>(Top(game));
			Assert.Single(game.formMan_.Forms());
		}

		[Fact]
		public void TheLastRecycleShopOpensAndTheCountsPlusInsideItsRowTakesTheTap()
		{
			GameMain game = Home();
			AppData.GetInstance().stageItemData_[6].AddStock(3);
			SubForm shop = new SubForm(SubForm.TYPE_RECYCLE_SHOP);
			shop.value1_ = 3;
			game.formMan_.Push(shop);
			game.Update();
			Key(game, MyFormBase.KEY_OK, 2);
			SubForm counts = Assert.IsType<SubForm>(Top(game));
			Assert.Equal(SubForm.TYPE_ITEM_RECYCLE_LIST, counts.type_);
			// The + of the selected row overlaps the row's own region.
			GameView.Region plus = game.view_.regions_.Find(r => r.option_ != null && r.option_.extend_ == 0x10012);
			game.view_.Tap(plus.x_ + 4, plus.y_ + plus.h_ / 2);
			game.Update();
			Assert.Equal(1, counts.list1_[0]);
		}

		[Fact]
		public void TheRecycleShopTopOpensOnlyAnUnlockedShopThatWasTouched()
		{
			GameMain game = Home();
			SubForm top = new SubForm(SubForm.TYPE_RECYCLE_SHOP_TOP);
			game.formMan_.Push(top);
			game.Update();
			// At rank 1 every shop is locked: a plain ok opens none.
			Key(game, MyFormBase.KEY_OK, 2);
			Assert.Same(top, Top(game));
			AppData.GetInstance().ExecEvent(SubForm.TYPE_FRIEND_LIST);
			game.Update();
			Tap(game, 0x20000);
			game.Update();
			SubForm shop = Assert.IsType<SubForm>(Top(game));
			Assert.Equal(SubForm.TYPE_RECYCLE_SHOP, shop.type_);
			Assert.Equal(0, shop.value1_);
		}

		[Fact]
		public void PushesAndPopsFromAWorkerThreadWaitForTheNextFrame()
		{
			GameMain game = Home();
			FrmMain home = (FrmMain)Top(game);
			SubForm dialog = MyFormBase.MakeErrorDialog("error", null);
			JThread th = new JThread(() => home.Push(dialog));
			th.Start();
			th.Join();
			Assert.Same(home, Top(game));
			game.Update();
			Assert.Same(dialog, Top(game));
			th = new JThread(() => dialog.Pop());
			th.Start();
			th.Join();
			game.Update();
			Assert.Same(home, Top(game));
		}
	}
}
