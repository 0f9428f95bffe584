using System;
using java.lang;
using java.util;
using java.io;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.form;
using main;
using data;
using game;
using form;
using system.friend;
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
	public AppData apdat_;
	public Canvas canvas_;
	public FormManager formMan_;
	public GameView view_;
	public int[] DrawFillWindow(Graphics g, string p1, int p2, int p3, int p4) { throw new NotImplementedException(); }
	public int[] DrawFillWindow(Graphics g, int p1, int p2, int p3, int p4, string p5, int p6) { throw new NotImplementedException(); }
	public int[] DrawWindow(Graphics g, int p1, int p2, string p3, int p4, int p5, int p6, int p7, int flags) { throw new NotImplementedException(); }
	public int[] DrawWindow(Graphics g, int p1, int p2, int p3, int p4, string p5, int p6, int p7, int p8, int p9, int wndflagBox, int p11, int p12) { throw new NotImplementedException(); }
	public int[] DrawWindow6(Graphics g, string p1, int p2, int p3, int p4) { throw new NotImplementedException(); }
	public static string LT(string p0) { throw new NotImplementedException(); }
	public SubForm MakeDialog(string p0, string buttonstrHaiIie = default, int p2 = default) { throw new NotImplementedException(); }
	public static SubForm MakeErrorDialog(string p0, object p1) { throw new NotImplementedException(); }
	public bool Pop() { throw new NotImplementedException(); }
	public bool Push(SubForm p0) { throw new NotImplementedException(); }
	public bool Push(BillingForm p0) { throw new NotImplementedException(); }
	public bool Push(FriendForm p0) { throw new NotImplementedException(); }
	public void SetSoftLabel(string p0, string p1, string p2, string p3) { throw new NotImplementedException(); }
}
}
