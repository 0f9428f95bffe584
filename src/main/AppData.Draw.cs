/*
 * Draws boxes, gauges, stars, numbers and strings through Graphics calls and answers the rects or
 * left x that callers position other things against; it also tests soft-key presses and the top
 * form, and records sound requests. Box helpers end in FillRect2 and FillRect. Number helpers
 * build one string and hand it to DrawNum, which places it with TextWidth and Left. String helpers
 * wrap each draw in a font push and pop. The only field written here is lastSe_.
 */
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
		// The right bit is tested first, so anchor 6 counts as right. Example: a text 30 wide at x
		// 100 starts at 70 right-anchored, 85 centred, else 100.
		return (anchor & 4) != 0 ? x - w : (anchor & 2) != 0 ? x - w / 2 : x;
	}

	public int[] DrawBox(Graphics g, int x, int y, int w, int h, int fillColor) {
		// The border is always black. The returned rect is the inner fill, one pixel in from x and
		// y.
		return FillRect2(g, x, y, w, h, COLOR_BLACK, fillColor);
	}

	public void DrawCommonCharacter(Graphics g, int x, int y, int seb, int talk) {
		resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, talk, -1);
	}

	public void DrawFukidashi(Graphics g, int x, int y, int type) {
		resInterface_.seb[100 + type].DrawFrame(g, x, y, resInterface_.img, 0, -1);
	}

	public void DrawGauge02(Graphics g, int x, int y, int w, int exp, int nextExp, int p6) {
		FillRect(g, x, y, w, 4, COLOR_GRAY);
		// The filled width is w scaled by exp/nextExp and clamped to 0..w, so a nextExp of 0 or
		// less draws an empty bar rather than dividing by zero. Example: w 60, exp 30, nextExp 120
		// gives 15.
		FillRect(g, x, y, nextExp <= 0 ? 0 : Clamp(w * (float)exp / nextExp, 0, w), 4, COLOR_AQUA);
	}

	public void DrawHeyaStar(Graphics g, HeyaData heyaData, int starX, int starY) {
		DrawHeyaStar(g, heyaData.level_, heyaData.levelMax_, starX, starY);
	}

	public void DrawHeyaStar(Graphics g, int starLevel, int levelMax, int starX, int starY) {
		// Max(0, …) keeps a level above levelMax from asking new string for a negative count,
		// which would throw.
		DrawString(g, new string('★', starLevel) + new string('☆', System.Math.Max(0, levelMax - starLevel)), starX, starY, COLOR_BLACK, 1, 8);
	}

	public void DrawIconReward(Graphics g, int x, int y, int frame) {
		resInterface_.seb[110].DrawFrame(g, x, y, resInterface_.img, frame, -1);
	}

	public static int[] DrawListBox(Graphics g, int x, int y, int w, int h, bool selected, bool disabled) {
		// Disabled is checked before selected, so a disabled row is grey even when selected.
		return FillRect2(g, x, y, w, h, COLOR_BLACK, disabled ? COLOR_GRAY : selected ? COLOR_AQUA : COLOR_WHITE);
	}

	public static int[] DrawMenuBox(Graphics g, int x, int y, int w, int h, bool selected, bool disabled) {
		return DrawListBox(g, x, y, w, h, selected, disabled);
	}

	public int DrawNumConnmaImage(Graphics g, int color, string prefix, int value, string suffix, int x, int y, int p7, int anchor) {
		// "N0" adds group separators by the current culture, e.g. 12345 becomes "12,345" under
		// en-US.
		return DrawNum(g, prefix + value.ToString("N0"), suffix, x, y, anchor);
	}

	// Draws prefix, value and suffix; answers the left x of what was drawn.
	public int DrawNumImage(Graphics g, int color, string prefix, long value, string suffix, int x, int y, int p7, int anchor) {
		return DrawNum(g, prefix + value, suffix, x, y, anchor);
	}

	private static int DrawNum(Graphics g, string s, string suffix, int x, int y, int anchor) {
		s += suffix;
		int left = Left(x, TextWidth(s), anchor);
		// Only bits 32 and 64 of the anchor reach Graphics; the horizontal bits are left out
		// because Left has already placed the text.
		g.DrawString(s, left, y, anchor & 96);
		return left;
	}

	public int DrawNumMoneyImage(Graphics g, int color, string prefix, int value, string suffix, int x, int y, int p7, int anchor) {
		// The "G" comes right after the number and before the suffix.
		return DrawNum(g, prefix + value + "G", suffix, x, y, anchor);
	}

	public void DrawNumResearchPointImage(Graphics g, int color, string prefix, long value, string suffix, int x, int y, int p7, int anchor) {
		DrawNum(g, prefix + "ファイターメダル" + value, suffix, x, y, anchor);
	}

	public void DrawNumTicketImage(Graphics g, int color, string prefix, int value, string suffix, int x, int y, int p7, int anchor) {
		DrawNum(g, prefix + "チケット" + value, suffix, x, y, anchor);
	}

	public static int[] DrawRect(Graphics g, int x, int y, int w, int h, int color) {
		g.SetColor(color);
		g.DrawRect2(x, y, w, h);
		return new int[] { x, y, w, h };
	}

	public void DrawSebScale(Graphics g, int x, int y, Seb seb, int frame, int p5, int p6) {
		seb.DrawFrame(g, x, y, seb.GetManager().img, frame, -1);
	}

	public void DrawSebScale2(Graphics g, float x, float y, Seb seb, int frame, int scale, object p6, object p7) {
		seb.DrawFrame(g, x, y, seb.GetManager().img, frame, -1);
	}

	public void DrawSkillStar(Graphics g, AttackMotionData attackMotionData, int starX, int starY) {
		DrawString(g, new string('★', attackMotionData.star_), starX, starY, COLOR_BLACK, 1, 8);
	}

	public static void DrawString(Graphics g, string text, float x, float y, int color, int anchor, int fontSize) {
		g.PushFont(fontSize);
		g.SetColor(color);
		g.DrawString(text, x, y, anchor);
		g.PopFont();
	}

	public static void DrawStringBold(Graphics g, string text, float x, float y, int colBold, int color, int anchor, int fontSize = default) {
		DrawString(g, text, x, y, color, anchor, fontSize == 0 ? 10 : fontSize);
	}

	public static void DrawStringShadow(Graphics g, string text, float x, float y, int color, int shadowColor, int anchor, int fontSize = default) {
		DrawString(g, text, x, y, color, anchor, fontSize == 0 ? 10 : fontSize);
	}

	public int DrawTimeImage(Graphics g, long second, int x, int y, int anchor, int color) {
		// Hours are not wrapped at 24. Example: 3725 seconds gives "1:02:05".
		return DrawNum(g, (second / 3600) + ":" + (second / 60 % 60).ToString("00") + ":" + (second % 60).ToString("00"), "", x, y, anchor);
	}

	public void DrawTitleBar01(Graphics g, int x, int y, string title) {
		DrawString(g, title, x, y + 4, COLOR_BLACK, 2, 10);
	}

	public void DrawTitleBar02(Graphics g, int x, int y, string title) {
		DrawTitleBar01(g, x, y, title);
	}

	public void DrawVerticalScroll00(Graphics g, int x, int listTop, int w, int h, int scroll, int contentH, int viewH) {
		FillRect(g, x, listTop, w, h, COLOR_GRAY);
		// The thumb's top is offset by scroll*h/contentH, and its height is h*viewH/contentH, or
		// the whole track when the content fits. Example: h 100, contentH 400, viewH 100, scroll
		// 200 puts the top 50 down with height 25.
		FillRect(g, x, listTop + (contentH <= 0 ? 0 : scroll * h / contentH), w, contentH <= viewH ? h : h * viewH / contentH, COLOR_BLUE);
	}

	public static int[] FillRect(Graphics g, float x, int y, int w, int h, int color) {
		g.SetColor(color);
		g.FillRect(x, y, w, h);
		return new int[] { (int)x, y, w, h };
	}

	// A filled box with a 1-pixel border; answers the box.
	public static int[] FillRect2(Graphics g, int x, int y, float w, float h, int borderColor, int fillColor) {
		g.SetColor(borderColor);
		g.DrawRect2(x, y, w, h);
		// The fill is inset by 1 on each side, so the returned rect is w-2 by h-2.
		return FillRect(g, x + 1, y + 1, (int)w - 2, (int)h - 2, fillColor);
	}

	public static int[] FillRect3(Graphics g, float x, int y, float w, float h, int borderColor, int fillColor, int p7) {
		return FillRect2(g, (int)x, y, w, h, borderColor, fillColor);
	}

	public string GetTimeString(long second) {
		if (second >= 3600) {
			return (second / 3600) + "時間" + (second / 60 % 60) + "分";
		}
		// Seconds are dropped once an hour is reached. Examples: 3725 gives "1時間2分", 75 gives
		// "1分15秒".
		return second >= 60 ? (second / 60) + "分" + (second % 60) + "秒" : second + "秒";
	}

	// Soft label id is shown on a soft key pressed this frame, or key is pressed.
	public bool IsPushSoftLabel(int id, int key = default) {
		Canvas canvas = MyFormBase.sCanvas_;
		string label = softLabels_[id];
		// A key of 0, the default, skips the direct key test.
		if (key != 0 && canvas.CheckKeyPulse(key)) {
			return true;
		}
		// An empty label never matches, so a blank soft key cannot fire a label that has no text.
		return label.Length > 0 && (canvas.CheckKeyPulse(Canvas.KEY_SOFT1) && label == canvas.softLabels_[0] || canvas.CheckKeyPulse(Canvas.KEY_SOFT2) && label == canvas.softLabels_[1]);
	}

	public bool IsTopForm(SubForm form) {
		return MyFormBase.sFormMan_.Top() == form;
	}

	public void PlaySe(int se) {
		// Only the id is stored for later reading; nothing is played.
		lastSe_ = se;
	}
}
}
