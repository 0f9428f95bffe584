using java.lang;
using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using main;
using game;
using form;
using kairo.common.cfg;
using kairo.unity.io;

namespace system.friend.ui {
/// <summary>
/// The friend server's screens. 2: the friend menu (own id and name, the friend list, the friend
/// bonus). 16: registers the player on the server or refreshes it (at a sortie the borrowed
/// friend's recast starts here). 17: fetches the helpers online now into MyFriend.friends_.
/// 16 and 17 wait for the server on a thread; result_ is 0 once it has answered and stays -1
/// after a failure, whose error text is shown.
/// </summary>
public class FriendForm : MyFormBase {
	private static readonly string[] MENU_NAMES = { "フレンド一覧", "フレンドボーナス", "閉じる" };
	// Research points for each friend that fought alongside.
	public const int BONUS_RESEARCH_POINT = 20;
	public int mode_;
	public int select_;
	// 0 idle, 1 the request runs, 2 answered, 3 failed (written by the thread).
	private volatile int threadState_;

	public FriendForm(int mode)
	{
		mode_ = mode;
	}

	public override void Update()
	{
		if (labelOwner_ != this)
		{
			labelOwner_ = this;
			SetSoftLabel(AppData.softLabels_[mode_ == 2 ? 3 : 0], AppData.softLabels_[0], null, null);
		}
		if (mode_ == 2)
		{
			UpdateMenu();
			return;
		}
		if (threadState_ == 0)
		{
			Human borrowed = apdat_.editResidents_[3];
			if (mode_ == 16 && borrowed != null)
			{
				borrowed.friend_.used_ = AppData.GetTimeMillis();
			}
			threadState_ = 1;
			new JThread(delegate
			{
				try
				{
					if (mode_ == 16)
					{
						apdat_.RefreshServerInfo();
					}
					else
					{
						MyFriend.GetInstance().CgiGetOnlineFriendList();
					}
					threadState_ = 2;
				}
				catch (System.Exception ex)
				{
					if (Config.PRINT)
					{
						Log.Info(ex);
					}
					threadState_ = 3;
				}
			}).Start();
		}
		if (threadState_ == 2)
		{
			// The friend id the server handed out has to outlive a restart.
			if (mode_ == 16)
			{
				system.BririlinService.GetInstance().SaveAll();
			}
			result_ = 0;
			Pop();
		}
		else if (threadState_ == 3)
		{
			Pop();
			Push(MakeErrorDialog(Http.PopErrorText(), null));
		}
	}

	private void UpdateMenu()
	{
		if (canvas_.CheckKeyRepeat(KEY_DOWN))
		{
			select_ = (select_ + 1) % MENU_NAMES.Length;
		}
		else if (canvas_.CheckKeyRepeat(KEY_UP))
		{
			select_ = (select_ - 1 + MENU_NAMES.Length) % MENU_NAMES.Length;
		}
		else if (canvas_.CheckKeyPulse(KEY_OK))
		{
			if (select_ == 0)
			{
				Push(new SubForm(SubForm.TYPE_FRIEND_LIST));
			}
			else if (select_ == 1)
			{
				OpenBonus();
			}
			else
			{
				Pop();
			}
		}
		else if (apdat_.IsPushSoftLabel(3))
		{
			Pop();
		}
	}

	/// <summary>
	/// A friend that fought alongside (flag 2, set at the stage clear) pays the bonus once and is
	/// listed (flag 4) until the bonus list is left.
	/// </summary>
	private void OpenBonus()
	{
		Vector list = new Vector();
		MyFriend myFriend = MyFriend.GetInstance();
		for (int i = 0; i < myFriend.friends_.Size(); i++)
		{
			Friend friend = myFriend.friends_.ElementAt(i);
			int flag = friend.flag_.Get();
			if (BitUtil.Check(flag, 2))
			{
				flag = BitUtil.On(BitUtil.Off(flag, 2), 4);
				friend.flag_ = new SecureInt(flag);
				apdat_.AddResearchPoint(BONUS_RESEARCH_POINT);
			}
			if (BitUtil.Check(flag, 4))
			{
				list.AddElement(friend.GetHuman());
			}
		}
		if (list.Size() == 0)
		{
			Push(MakeDialog("フレンドボーナスはありません"));
			return;
		}
		system.BririlinService.GetInstance().SaveAll();
		SubForm bonus = new SubForm(SubForm.TYPE_FRIEND_BONUS);
		bonus.ary3_ = list;
		Push(bonus);
	}

	protected override bool Touched(int kind, int n, bool selectFirst)
	{
		select_ = n;
		return kind == 0;
	}

	public override void Draw(Graphics g)
	{
		if (mode_ != 2)
		{
			DrawFillWindow(g, 0, (VIEW_H - 60) / 2, VIEW_W, 60, "通信中...", 0);
			return;
		}
		int[] wnd = DrawFillWindow(g, "フレンド", 0, 0, 0);
		int y = wnd[WNDRET_BOX_TOP];
		AppData.DrawString(g, "フレンドID: " + MyFriend.GetInstance().GetFriendID(), 12, y, AppData.COLOR_BLACK, 1, 10);
		AppData.DrawString(g, "名前: " + MyFriend.GetInstance().GetFriendName(), 12, y + 14, AppData.COLOR_BLACK, 1, 10);
		for (int i = 0; i < MENU_NAMES.Length; i++)
		{
			int rowY = y + 34 + i * 14;
			AppData.DrawString(g, (select_ == i ? "> " : "") + MENU_NAMES[i], 12, rowY, AppData.COLOR_BLACK, 1, 10);
			GameView.AddTouch(g, 32, 4, rowY, VIEW_W - 8, 13, 0x20000 | i);
		}
	}
}
}
