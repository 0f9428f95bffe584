using kairo.unity.ui;
using data;
using form;

namespace main {
// Drawing helpers and the form-side members of AppData. There is no art: boxes, numbers and texts are
// recorded by the Graphics stand-in; positions and returned rects follow what the screens expect.
public partial class AppData {
	public int bgm_;
	// No sound: the last effect asked for is kept.
	public int lastSe_ = -1;

	// Width of a text of n characters at the usual font, for the anchors.
	private static int TextWidth(string s) { return s.Length * 6; }

	// The left x of a text of width w drawn at x with anchor bits (2 centre, 4 right).
	private static int Left(int x, int w, int anchor) {
		return (anchor & 4) != 0 ? x - w : (anchor & 2) != 0 ? x - w / 2 : x;
	}

	public int[] DrawBox(Graphics g, int descX, int descY, int p3, int p4, int p5) {
		return FillRect2(g, descX, descY, p3, p4, COLOR_BLACK, p5);
	}

	public void DrawCommonCharacter(Graphics g, int x, int p2, int p3, int talk) {
		resCom_.seb[p3].DrawFrame(g, x, p2, resCom_.img, talk, -1);
	}

	public void DrawFukidashi(Graphics g, int teacherCx, int p2, int p3) {
		resInterface_.seb[100 + p3].DrawFrame(g, teacherCx, p2, resInterface_.img, 0, -1);
	}

	public void DrawGauge02(Graphics g, int p1, int p2, int typeResidentRecycleList, int exp, int nextExp, int p6) {
		FillRect(g, p1, p2, typeResidentRecycleList, 4, COLOR_GRAY);
		FillRect(g, p1, p2, nextExp <= 0 ? 0 : Clamp(typeResidentRecycleList * (float)exp / nextExp, 0, typeResidentRecycleList), 4, COLOR_AQUA);
	}

	public void DrawHeyaStar(Graphics g, HeyaData heyaData, int starX, int p3) {
		DrawHeyaStar(g, heyaData.level_, heyaData.levelMax_, starX, p3);
	}

	public void DrawHeyaStar(Graphics g, int starLevel, int levelMax, int starX, int p4) {
		DrawString(g, new string('★', starLevel) + new string('☆', System.Math.Max(0, levelMax - starLevel)), starX, p4, COLOR_BLACK, 1, 8);
	}

	public void DrawIconReward(Graphics g, int p1, int p2, int p3) {
		resInterface_.seb[110].DrawFrame(g, p1, p2, resInterface_.img, p3, -1);
	}

	public static int[] DrawListBox(Graphics g, int x, int y, int p3, int p4, bool p5, bool p6) {
		return FillRect2(g, x, y, p3, p4, COLOR_BLACK, p6 ? COLOR_GRAY : p5 ? COLOR_AQUA : COLOR_WHITE);
	}

	public static int[] DrawMenuBox(Graphics g, int x, int y, int p3, int p4, bool p5, bool p6) {
		return DrawListBox(g, x, y, p3, p4, p5, p6);
	}

	public int DrawNumConnmaImage(Graphics g, int p1, string p2, int gainExp, string p4, int p5, int p6, int p7, int p8) {
		return DrawNum(g, p2 + gainExp.ToString("N0"), p4, p5, p6, p8);
	}

	// Draws prefix, value and suffix; answers the left x of what was drawn.
	public int DrawNumImage(Graphics g, int p1, string p2, long p3, string p4, int p5, int p6, int p7, int p8) {
		return DrawNum(g, p2 + p3, p4, p5, p6, p8);
	}

	private static int DrawNum(Graphics g, string s, string suffix, int x, int y, int anchor) {
		s += suffix;
		int left = Left(x, TextWidth(s), anchor);
		g.DrawString(s, left, y, anchor & 96);
		return left;
	}

	public int DrawNumMoneyImage(Graphics g, int typeConfirmContinue, string p2, int p3, string p4, int p5, int p6, int p7, int p8) {
		return DrawNum(g, p2 + p3 + "G", p4, p5, p6, p8);
	}

	public void DrawNumResearchPointImage(Graphics g, int typeConfirmContinue, string p2, long p3, string p4, int p5, int p6, int p7, int p8) {
		DrawNum(g, p2 + "ファイターメダル" + p3, p4, p5, p6, p8);
	}

	public void DrawNumTicketImage(Graphics g, int p1, string p2, int p3, string p4, int p5, int p6, int p7, int p8) {
		DrawNum(g, p2 + "チケット" + p3, p4, p5, p6, p8);
	}

	public static int[] DrawRect(Graphics g, int p1, int p2, int p3, int p4, int p5) {
		g.SetColor(p5);
		g.DrawRect2(p1, p2, p3, p4);
		return new int[] { p1, p2, p3, p4 };
	}

	public void DrawSebScale(Graphics g, int p1, int p2, Seb p3, int p4, int p5, int p6) {
		p3.DrawFrame(g, p1, p2, p3.GetManager().img, p4, -1);
	}

	public void DrawSebScale2(Graphics g, float p1, float p2, Seb p3, int p4, int p5, object p6, object p7) {
		p3.DrawFrame(g, p1, p2, p3.GetManager().img, p4, -1);
	}

	public void DrawSkillStar(Graphics g, AttackMotionData p1, int p2, int p3) {
		DrawString(g, new string('★', p1.star_), p2, p3, COLOR_BLACK, 1, 8);
	}

	public static void DrawString(Graphics g, string p1, float p2, float p3, int colorBlack, int p5, int p6) {
		g.PushFont(p6);
		g.SetColor(colorBlack);
		g.DrawString(p1, p2, p3, p5);
		g.PopFont();
	}

	public static void DrawStringBold(Graphics g, string p1, float p2, float p3, int p4, int p5, int p6, int p7 = default) {
		DrawString(g, p1, p2, p3, p5, p6, p7 == 0 ? 10 : p7);
	}

	public static void DrawStringShadow(Graphics g, string p1, float p2, float p3, int colorWhite, int colorWhite5, int p6, int p7 = default) {
		DrawString(g, p1, p2, p3, colorWhite, p6, p7 == 0 ? 10 : p7);
	}

	public int DrawTimeImage(Graphics g, long second, int p2, int p3, int p4, int typeEditItem) {
		return DrawNum(g, (second / 3600) + ":" + (second / 60 % 60).ToString("00") + ":" + (second % 60).ToString("00"), "", p2, p3, p4);
	}

	public void DrawTitleBar01(Graphics g, int p1, int p2, string p3) {
		DrawString(g, p3, p1, p2 + 4, COLOR_BLACK, 2, 10);
	}

	public void DrawTitleBar02(Graphics g, int p1, int p2, string title) {
		DrawTitleBar01(g, p1, p2, title);
	}

	public void DrawVerticalScroll00(Graphics g, int p1, int listTop, int p3, int p4, int p5, int contentH, int viewH) {
		FillRect(g, p1, listTop, p3, p4, COLOR_GRAY);
		FillRect(g, p1, listTop + (contentH <= 0 ? 0 : p5 * p4 / contentH), p3, contentH <= viewH ? p4 : p4 * viewH / contentH, COLOR_BLUE);
	}

	public static int[] FillRect(Graphics g, float p1, int p2, int viewW, int textH, int colorWhite) {
		g.SetColor(colorWhite);
		g.FillRect(p1, p2, viewW, textH);
		return new int[] { (int)p1, p2, viewW, textH };
	}

	// A filled box with a 1-pixel border; answers the box.
	public static int[] FillRect2(Graphics g, int p1, int rowY, float p3, float p4, int p5, int p6) {
		g.SetColor(p5);
		g.DrawRect2(p1, rowY, p3, p4);
		return FillRect(g, p1 + 1, rowY + 1, (int)p3 - 2, (int)p4 - 2, p6);
	}

	public static int[] FillRect3(Graphics g, float p1, int p2, float p3, float p4, int p5, int colorAqua, int p7) {
		return FillRect2(g, (int)p1, p2, p3, p4, p5, colorAqua);
	}

	public string GetTimeString(long p0) {
		if (p0 >= 3600) {
			return (p0 / 3600) + "時間" + (p0 / 60 % 60) + "分";
		}
		return p0 >= 60 ? (p0 / 60) + "分" + (p0 % 60) + "秒" : p0 + "秒";
	}

	// Soft label id is shown on a soft key pressed this frame, or the key p1 is pressed.
	public bool IsPushSoftLabel(int p0, int p1 = default) {
		Canvas canvas = MyFormBase.sCanvas_;
		string label = softLabels_[p0];
		if (p1 != 0 && canvas.CheckKeyPulse(p1)) {
			return true;
		}
		return label.Length > 0 && (canvas.CheckKeyPulse(Canvas.KEY_SOFT1) && label == canvas.softLabels_[0] || canvas.CheckKeyPulse(Canvas.KEY_SOFT2) && label == canvas.softLabels_[1]);
	}

	public bool IsTopForm(SubForm p0) {
		return MyFormBase.sFormMan_.Top() == p0;
	}

	public void PlaySe(int p0) {
		lastSe_ = p0;
	}
}
}
