/*
 * Drives the friend features end to end through a GameMain, as the host does. It taps touch
 * regions by id, types into the input panel and runs frames, then reads back the game data, the
 * friend singleton and the record on the friend server. Each test gets a new save directory
 * through GAME_SAVE_DIR and begins a new game; Dispose turns inline threads off and calls
 * FriendServer.Register again. The helpers build on each other: Home leaves the new-game screen,
 * Menu opens an item from the home, and FriendList and OpenHelpers reach the list screens.
 */
using System;
using System.IO;
using form;
using game;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.surface;
using main;
using system.friend;
using system.friend.ui;
using system.panel;
using Xunit;

namespace tests
{
	// Friends through the friend-server stand-in and the billing stand-in, driven as the host drives the screens.
	// Worker threads run inside Start() here, so a request that ends at once is replayed every time.
	[Collection("game")]
	public class FriendTests : IDisposable
	{
		private readonly GameMain game_;
		private readonly AppData apdat_;

		public FriendTests()
		{
			// A unique temp directory keeps each test's save files apart from the other tests and
			// from earlier runs.
			string dir = Path.Combine(Path.GetTempPath(), "friendtests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
			JThread.inline_ = true;
			apdat_ = AppData.GetInstance();
			// The new game is begun before GameMain starts, so the first Update shows the new-game
			// screen that the first test reads with TopSub.
			system.BririlinService.GetInstance().NewGame(false);
			game_ = new GameMain();
			game_.Start();
			game_.Update();
		}

		public void Dispose()
		{
			JThread.inline_ = false;
			// Inline threads are turned off again for the other tests in the collection.
			system.FriendServer.Register();
		}

		// Leaves the new-game screen for a game already registered on the server as "テスト".
		private void Home()
		{
			MyFriend.GetInstance().SetFriendName("テスト");
			apdat_.RefreshServerInfo();
			// Removing the new-game form uncovers the home form, and its first frame may push
			// event talks.
			game_.formMan_.Remove(Top());
			Frames(1);
			// The home's event talks.
			while (Top() is SubForm talk && talk.type_ == 1)
				Tap(2);
		}

		private void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				game_.Update();
		}

		private void Tap(int id)
		{
			// FindLast takes the region with that id recorded last, which is the one drawn on top.
			// The tap lands on its centre: a region at x 10 with width 40 is tapped at x 30.
			GameView.Region r = game_.view_.regions_.FindLast(x => x.id_ == id);
			Assert.NotNull(r);
			game_.view_.Tap(r.x_ + r.w_ / 2, r.y_ + r.h_ / 2);
			// One frame runs so that the top form handles the tap.
			game_.Update();
		}

		private void Text(string text)
		{
			// Only valid after a tap has opened the input panel; if Answer returns false, the test
			// fails here.
			Assert.True(InputPanel.Answer(text));
			game_.Update();
		}

		private Form Top() { return game_.formMan_.Top(); }

		private SubForm TopSub(int type)
		{
			// Fails unless the top form is a SubForm of exactly this type, so a wrong screen is
			// reported where it first shows.
			SubForm top = Assert.IsType<SubForm>(Top());
			Assert.Equal(type, top.type_);
			return top;
		}

		/// <summary>
		/// Matches by substring against every text drawn since the graphics object last cleared its
		/// list.
		/// </summary>
		private bool Drawn(string text) { return game_.g_.texts_.Exists(t => t.text_.Contains(text)); }

		// Opens a menu item of the home row's menu (it acts 10 frames after the pick).
		private void Menu(int row, int item)
		{
			// Region ids carry 0x20000 above the row or item number, so row 5 is 0x20005.
			Tap(0x20000 | row);
			// A menu's tutorial talk opens on its 10th frame.
			Frames(11);
			while (Top() is SubForm talk && talk.type_ == 1)
				Tap(2);
			Tap(0x20000 | item);
			Frames(11);
		}

		// The friend list through the menu "その他" > "フレンド" (FriendForm(2)) > "フレンド一覧".
		private SubForm FriendList()
		{
			Menu(5, 11);
			Assert.IsType<FriendForm>(Top());
			Tap(0x20000);
			Frames(1);
			return TopSub(SubForm.TYPE_FRIEND_LIST);
		}

		// The helper list of a sortie fetches the helpers online on its first frame (an event talk may open on top).
		private SubForm OpenHelpers()
		{
			SubForm helpers = TopSub(56);
			Frames(2);
			// Talks are closed through region 2 until the helper list itself is back on top.
			while (Top() != helpers)
				Tap(2);
			Frames(1);
			return helpers;
		}

		private Human ServerFriend(string id)
		{
			Vector<string> ids = new Vector<string>();
			ids.AddElement(id);
			// Asks the server directly for one id and takes the Human of the first friend it
			// returns, without going through any screen.
			return MyFriend.GetInstance().CgiGetFriendDataList(ids, false).FirstElement().GetHuman();
		}

		[Fact]
		public void NewGameRegistersTheCheckedNameAndTheChosenLeaderOnTheServer()
		{
			SubForm newGame = TopSub(SubForm.TYPE_NEW_GAME);
			// Region 0x20064 opens the name input.
			Tap(0x20064);
			Text("タロウ");
			// A refused name leaves the checked one in place.
			Tap(0x20064);
			// A name with a tab in it is refused with a message talk, which region 2 then closes.
			Text("タ\tロウ");
			Assert.Equal("利用できない文字があります", TopSub(1).text_);
			Tap(2);
			// After region 18, the character at the current page is taken as the expected leader.
			Tap(18);
			data.Character chosen = (data.Character)newGame.ary1_.ElementAt(newGame.page_);
			// Three frames let the registration finish and the main form appear.
			Tap(0x200C8);
			Frames(3);
			Assert.IsType<FrmMain>(Top());
			MyFriend me = MyFriend.GetInstance();
			Assert.Equal("タロウ", me.GetFriendName());
			Assert.Equal(chosen.id_, apdat_.GetLeader().characterIndex_);
			// The record is read back from the server, not from local state, so this proves that
			// the registration was sent.
			Friend onServer = MyFriend.GetInstance().CgiGetFriendDataList(new Vector<string> { me.GetFriendID() }, false).FirstElement();
			Assert.Equal("タロウ", onServer.name_);
			Assert.Equal(chosen.id_, onServer.chara_);
			// The registration is saved, so a restart keeps the friend id.
			string id = me.GetFriendID();
			// NewGame followed by Load shows that the id comes from the save and not from values
			// left in the singleton.
			system.BririlinService.GetInstance().NewGame(false);
			Assert.True(system.BririlinService.GetInstance().Load());
			Assert.Equal(id, me.GetFriendID());
		}

		[Fact]
		public void AFriendAddedByIdAppearsInTheList()
		{
			Home();
			SubForm list = FriendList();
			// Region 0xC0001 opens the id input; one frame after the id is typed, the lookup's
			// confirmation (type 59) is on top.
			Tap(0xC0001);
			Text("100000002");
			Frames(1);
			SubForm confirm = TopSub(59);
			Assert.Equal("100000002", confirm.human_.friend_.id_);
			// Confirming adds the friend and returns to the same list instance, which then holds
			// the very Human stored in the game data.
			Tap(0x20000);
			Frames(1);
			Assert.Same(list, Top());
			Assert.True(list.ary3_.Contains(confirm.human_));
			Assert.Equal(1, apdat_.friends_.Size());
			Assert.Same(confirm.human_, apdat_.friends_.ElementAt(0));
			// Both the count line and the rank that the server sent for this friend are drawn.
			Assert.True(Drawn("フレンド一覧 1/10人") && Drawn("Rank:8"));
		}

		[Fact]
		public void PartingRemovesTheFriendAndClearsThePartySlot()
		{
			Home();
			Human friend = ServerFriend("100000003");
			apdat_.AddFriend(friend);
			// The friend also fills party slot 3, so parting must clear that slot as well.
			apdat_.editResidents_[3] = friend;
			// "育成" > "フレンド一覧" browses; a row opens the friend's card, whose button parts.
			Menu(3, 5);
			SubForm list = TopSub(SubForm.TYPE_FRIEND_LIST);
			Tap(0x20000);
			TopSub(SubForm.TYPE_FRIEND_INFO);
			// The card's button is tapped, then the confirmation; one frame later the list is back
			// with the friend gone from the data, the slot and the list.
			Tap(0x20000 | 2000);
			Tap(0x20000);
			Frames(1);
			Assert.Same(list, Top());
			Assert.Null(apdat_.editResidents_[3]);
			Assert.Equal(0, apdat_.friends_.Size());
			Assert.Equal(0, list.ary3_.Size());
			Assert.True(Drawn("フレンド一覧 0/10人"));
		}

		[Fact]
		public void AHelperPickedForASortieLandsInSlot3AndStartsItsRecast()
		{
			Home();
			// The slot is emptied first, so the later assertion proves that the pick filled it.
			apdat_.editResidents_[3] = null;
			Menu(0, 0);
			TopSub(13);
			Tap(0x20000);
			SubForm helpers = OpenHelpers();
			// The first element of ary1_ is the group of helpers fetched online, and its first
			// Human is the one on the first row.
			Vector online = (Vector)helpers.ary1_.ElementAt(0);
			Assert.True(online.Size() > 0);
			Human helper = (Human)online.ElementAt(0);
			Tap(0x20000);
			Frames(1);
			TopSub(16);
			Assert.Same(helper, apdat_.editResidents_[3]);
			// The recast reads -1 until the sortie is launched through 0xC0000, and a positive
			// time afterwards.
			Assert.Equal(-1, apdat_.GetFriendRecastTime(helper.friend_));
			Tap(0xC0000);
			Frames(2);
			Assert.True(apdat_.GetFriendRecastTime(helper.friend_) > 0);
		}

		[Fact]
		public void HelperLookupByAnUnknownIdSaysNotFound()
		{
			Home();
			Menu(0, 0);
			Tap(0x20000);
			OpenHelpers();
			Tap(0xC0001);
			// An id the server does not know.
			Text("999");
			Frames(1);
			Assert.Equal("指定したIDのフレンドが\n見つかりませんでした。", TopSub(1).text_);
		}

		[Fact]
		public void FriendLookupRefusesYourOwnIdAndAFullList()
		{
			Home();
			FriendList();
			Tap(0xC0001);
			// Typing your own id is refused before any lookup is made.
			Text(MyFriend.GetInstance().GetFriendID());
			Assert.Equal("あなたのﾌﾚﾝﾄﾞIDです。", TopSub(1).text_);
			Tap(2);
			// Fills the list up to GetFriendLimitNum with friends built locally from tab-separated
			// rows.
			for (int i = 0; i < apdat_.GetFriendLimitNum(); i++)
			{
				Friend f = new Friend();
				f.Set((900000000 + i) + "\tF\t1\t0\t1\t1");
				apdat_.AddFriend(f.GetHuman());
			}
			Tap(0xC0001);
			// With the list full, the tap shows the message without opening the input panel.
			Assert.Null(InputPanel.open_);
			Assert.Equal("フレンドがいっぱいです。", TopSub(1).text_);
		}

		[Fact]
		public void AFailedServerRequestShowsItsError()
		{
			Home();
			SubForm list = FriendList();
			// A null handler is registered for the friend URL, so the next lookup fails.
			Http.Register(Config.URL_FRIEND, null);
			Tap(0xC0001);
			Text("100000001");
			Frames(1);
			// The error talk (type 2) takes the list's place, the list is no longer among the
			// forms, and no friend was added.
			Assert.Equal("接続できませんでした", TopSub(2).text_);
			Assert.DoesNotContain(list, game_.formMan_.Forms());
			Assert.Equal(0, apdat_.friends_.Size());
		}

		[Fact]
		public void TheFriendBonusPaysOnceForAFriendThatFoughtAlongside()
		{
			Home();
			Human friend = ServerFriend("100000004");
			apdat_.AddFriend(friend);
			// The stage clear marks the borrowed friend with flag 2.
			friend.friend_.flag_ = new kairo.unity.util.SecureInt(2);
			long points = apdat_.GetResearchPoint();
			Menu(5, 11);
			Tap(0x20001);
			Frames(1);
			SubForm bonus = TopSub(SubForm.TYPE_FRIEND_BONUS);
			Assert.Equal(1, bonus.ary3_.Size());
			Assert.Same(friend, bonus.ary3_.ElementAt(0));
			Assert.True(Drawn("バトルで使いました!!"));
			// Opening the bonus list lists the one flagged friend and raises the points by
			// BONUS_RESEARCH_POINT.
			Assert.Equal(points + FriendForm.BONUS_RESEARCH_POINT, apdat_.GetResearchPoint());
			// A registered friend's info offers no second registration.
			bonus.select_ = 0;
			// Keys drive this part: OK opens the info of the selected friend, and SOFT1 goes back.
			game_.canvas_.Press(kairo.unity.ui.Canvas.KEY_OK);
			Frames(2);
			TopSub(SubForm.TYPE_FRIEND_INFO);
			Assert.False(Drawn("フレンド登録"));
			game_.canvas_.Press(kairo.unity.ui.Canvas.KEY_SOFT1);
			Frames(2);
			Assert.Same(bonus, Top());
			// Leaving the list clears the mark, so the bonus is not listed again.
			game_.canvas_.Press(kairo.unity.ui.Canvas.KEY_SOFT1);
			Frames(1);
			Assert.IsType<FriendForm>(Top());
			Tap(0x20001);
			// The second visit finds no flagged friend, and the points stay where the first
			// payment left them.
			Assert.Equal("フレンドボーナスはありません", TopSub(1).text_);
			Assert.Equal(points + FriendForm.BONUS_RESEARCH_POINT, apdat_.GetResearchPoint());
		}

		[Fact]
		public void FriendsAndTheBorrowedFriendSurviveASaveAndLoad()
		{
			Home();
			string me = MyFriend.GetInstance().GetFriendID();
			apdat_.AddFriend(ServerFriend("100000001"));
			Human helper = ServerFriend("100000002");
			// The helper is known to the friend singleton but is not one of the game's friends, so
			// after the load it can come back only through party slot 3.
			MyFriend.GetInstance().friends_.AddElement(helper.friend_);
			apdat_.editResidents_[3] = helper;
			system.BririlinService.GetInstance().SaveAll();
			system.BririlinService.GetInstance().NewGame(false);
			Assert.True(system.BririlinService.GetInstance().Load());
			Assert.Equal(me, MyFriend.GetInstance().GetFriendID());
			Assert.Equal("テスト", MyFriend.GetInstance().GetFriendName());
			Assert.Equal(1, apdat_.friends_.Size());
			Assert.Equal("100000001", ((Human)apdat_.friends_.ElementAt(0)).friend_.id_);
			Assert.Equal("100000002", apdat_.editResidents_[3].friend_.id_);
			// After the load, slot 3 and the singleton's friend share one Human object.
			Assert.Same(apdat_.editResidents_[3], MyFriend.GetInstance().GetFriend("100000002").GetHuman());
		}

		[Fact]
		public void TheTicketPurchaseStaysUnpaid()
		{
			Home();
			// The medal count is read here as the ticket balance.
			int tickets = apdat_.GetMedal();
			Menu(4, 6);
			system.form.BillingForm billing = Assert.IsType<system.form.BillingForm>(Top());
			// The first pack fails to buy and says so. The button after the last pack leaves with
			// result -1 and a type 33 screen, and the balance is unchanged.
			Tap(0x20000);
			Assert.True(Drawn("購入できませんでした"));
			Tap(0x20000 | system.form.BillingForm.PACKS.Length);
			Assert.Equal(-1, billing.result_);
			TopSub(33);
			Assert.Equal(tickets, apdat_.GetMedal());
		}
	}
}
