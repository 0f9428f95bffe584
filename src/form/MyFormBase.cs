using System;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.form;
using main;
using system.friend.ui;
using system.form;

namespace form {
public class MyFormBase : Form {
	public const int VIEW_H = 320;
	public const int VIEW_W = 240;
	public const int VIEW_X = 0;
	public const int WNDFLAG_BOX = 1;
	public const int WNDRET_BOTTOM = 4;
	public const int WNDRET_BOX_BOTTOM = 9;
	public const int WNDRET_BOX_HEIGHT = 8;
	public const int WNDRET_BOX_LEFT = 5;
	public const int WNDRET_BOX_TOP = 6;
	public const int WNDRET_BOX_WIDTH = 7;
	public const int WNDRET_LEFT = 0;
	public const int WNDRET_TOP = 1;
	public const int WNDRET_WIDTH = 2;
	public const int KEY_LEFT = Canvas.KEY_LEFT, KEY_UP = Canvas.KEY_UP, KEY_RIGHT = Canvas.KEY_RIGHT, KEY_DOWN = Canvas.KEY_DOWN, KEY_OK = Canvas.KEY_OK;
	// The framework objects the start (GameMain) made; every form takes them when it is made.
	public static Canvas sCanvas_;
	public static GameView sView_;
	public static FormManager sFormMan_;
	// The form whose soft labels the canvas shows.
	protected static MyFormBase labelOwner_;
	private static int mainThread_ = -1;
	private static readonly System.Collections.Generic.Queue<Action> pending_ = new System.Collections.Generic.Queue<Action>();
	public AppData apdat_;
	public Canvas canvas_;
	public FormManager formMan_;
	public GameView view_;

	public MyFormBase() {
		apdat_ = AppData.GetInstance();
		canvas_ = sCanvas_;
		view_ = sView_;
		formMan_ = sFormMan_;
	}

	public static void Init(Canvas canvas, GameView view, FormManager formMan) {
		sCanvas_ = canvas;
		sView_ = view;
		sFormMan_ = formMan;
		mainThread_ = System.Threading.Thread.CurrentThread.ManagedThreadId;
	}

	// Worker threads (friend lookups) push and pop too: their changes wait for the main thread's next frame.
	private static bool Later(Action a) {
		if (System.Threading.Thread.CurrentThread.ManagedThreadId == mainThread_) {
			return false;
		}
		lock (pending_) {
			pending_.Enqueue(a);
		}
		return true;
	}

	public static void RunPending() {
		while (true) {
			Action a;
			lock (pending_) {
				if (pending_.Count == 0) {
					return;
				}
				a = pending_.Dequeue();
			}
			a();
		}
	}

	public bool Push(Form f) {
		if (!Later(() => formMan_.Push(f))) {
			formMan_.Push(f);
		}
		return true;
	}

	public bool Push(SubForm f) { return Push((Form)f); }
	public bool Push(BillingForm f) { return Push((Form)f); }
	public bool Push(FriendForm f) { return Push((Form)f); }

	// Closes this form wherever it is in the stack; a second call finds nothing to remove.
	public bool Pop() {
		if (!Later(() => formMan_.Remove(this))) {
			formMan_.Remove(this);
		}
		return true;
	}

	// Closes every form above the home form.
	public void PopAllSubForms() {
		if (Later(PopAllSubForms)) {
			return;
		}
		System.Collections.Generic.List<Form> forms = formMan_.Forms();
		for (int i = forms.Count - 1; i >= 0 && !(forms[i] is FrmMain); i--) {
			formMan_.Remove(forms[i]);
		}
	}

	public static string LT(string text) { return system.BririlinText.LT(text); }

	// A message (no buttons) or a choice among the tab-separated buttons; result_ is the button index, -1 on back.
	public SubForm MakeDialog(string message, string buttons = default, int select = default) {
		SubForm dialog = new SubForm(1);
		dialog.text_ = message;
		dialog.selectButtons_ = buttons == null ? null : StringUtil.Split(buttons, "\t");
		dialog.select_ = select;
		return dialog;
	}

	public static SubForm MakeErrorDialog(string message, object p1) {
		SubForm dialog = new SubForm(2);
		dialog.text_ = message;
		return dialog;
	}

	public void SetSoftLabel(string leftLabel, string rightLabel, string p2, string p3) {
		canvas_.SetSoftLabel(0, leftLabel);
		canvas_.SetSoftLabel(1, rightLabel);
	}

	// Turns this frame's taps on the regions drawn last frame into selections and keys.
	public void DecodeTouches() {
		GameView.Region r;
		while ((r = view_.PopTap()) != null) {
			int id = r.id_;
			int n = id & 0xFFFF;
			if (r.option_ != null && r.option_.extend_ != 0) {
				canvas_.AddPulse(1 << (r.option_.extend_ & 0xFFFF));
			}
			if (id == 2) {
				canvas_.AddPulse(KEY_OK);
			}
			else if (id == 16 || id == 18) {
				canvas_.AddPulse(1 << id);
			}
			else if ((id & ~0xFFFF) == 0x110000) {
				Touched(2, n, false);
			}
			else if ((id & ~0xFFFF) == 0x20000 || (id & ~0xFFFF) == 0xC0000) {
				// Kinds with bit 16 (list cells with a description) take a first tap as a selection only.
				if (Touched(id >> 16 == 2 ? 0 : 1, n, (r.kind_ & 16) != 0)) {
					canvas_.AddPulse(KEY_OK);
				}
			}
		}
	}

	// kind 0: select_ = n, 1: select2_ = n, 2: tab n. Answers whether the touch also stands for ok.
	protected virtual bool Touched(int kind, int n, bool selectFirst) { return kind != 2; }

	public int[] DrawFillWindow(Graphics g, string title, int p2, int p3, int p4) {
		return DrawWindow(g, 0, 20, VIEW_W, VIEW_H - 46 - 60, title, 4, 24, 4, 0, WNDFLAG_BOX, 0, 0);
	}

	public int[] DrawFillWindow(Graphics g, int x, int y, int w, int h, string title, int p6) {
		return DrawWindow(g, x, y, w, h, title, 4, title == null ? 4 : 24, 4, 0, WNDFLAG_BOX, 0, 0);
	}

	public int[] DrawWindow(Graphics g, int w, int h, string title, int marginX, int boxTop, int boxBottom, int p7, int flags) {
		return DrawWindow(g, (VIEW_W - w) / 2, (VIEW_H - 46 - h) / 2, w, h, title, marginX, boxTop, boxBottom, p7, flags, 0, 0);
	}

	// A window at x, y of w by h with an inner box marginX in from the sides, boxTop below the top and boxBottom above the bottom.
	public int[] DrawWindow(Graphics g, int x, int y, int w, int h, string title, int marginX, int boxTop, int boxBottom, int p9, int flags, int p11, int p12) {
		AppData.FillRect2(g, x, y, w, h, AppData.COLOR_BLACK, AppData.COLOR_WHITE);
		// The title sits on a bar above the window, clear of what the screen draws at its top.
		if (title != null) {
			apdat_.DrawTitleBar01(g, x + w / 2, y - 16, title);
		}
		return new int[] { x, y, w, h, y + h, x + marginX, y + boxTop, w - marginX * 2, h - boxTop - boxBottom, y + h - boxBottom };
	}

	// A window with ← → arrows when there is more than one page.
	public int[] DrawWindow6(Graphics g, string title, int p2, int page, int pages) {
		int[] wnd = DrawFillWindow(g, title, 0, 0, 0);
		if (pages > 1) {
			AppData.DrawString(g, "←", 8, wnd[WNDRET_TOP] + 6, AppData.COLOR_BLACK, 1, 10);
			AppData.DrawString(g, "→", VIEW_W - 8, wnd[WNDRET_TOP] + 6, AppData.COLOR_BLACK, 4, 10);
			GameView.AddTouch(g, 1, 0, wnd[WNDRET_TOP], 30, 24, 16);
			GameView.AddTouch(g, 1, VIEW_W - 30, wnd[WNDRET_TOP], 30, 24, 18);
		}
		return wnd;
	}
}
}
