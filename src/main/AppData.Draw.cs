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

namespace main {
public partial class AppData {
	public int bgm_;
	public int[] DrawBox(Graphics g, int descX, int descY, int p3, int p4, int p5) { throw new NotImplementedException(); }
	public void DrawCommonCharacter(Graphics g, int x, int p2, int p3, int talk) { throw new NotImplementedException(); }
	public void DrawFukidashi(Graphics g, int teacherCx, int p2, int p3) { throw new NotImplementedException(); }
	public void DrawGauge02(Graphics g, int p1, int p2, int typeResidentRecycleList, int exp, int nextExp, int p6) { throw new NotImplementedException(); }
	public void DrawHeyaStar(Graphics g, HeyaData heyaData, int starX, int p3) { throw new NotImplementedException(); }
	public void DrawHeyaStar(Graphics g, int starLevel, int levelMax, int starX, int p4) { throw new NotImplementedException(); }
	public void DrawIconReward(Graphics g, int p1, int p2, int p3) { throw new NotImplementedException(); }
	public static int[] DrawListBox(Graphics g, int x, int y, int p3, int p4, bool p5, bool p6) { throw new NotImplementedException(); }
	public static int[] DrawMenuBox(Graphics g, int x, int y, int p3, int p4, bool p5, bool p6) { throw new NotImplementedException(); }
	public int DrawNumConnmaImage(Graphics g, int p1, string p2, int gainExp, string p4, int p5, int p6, int p7, int p8) { throw new NotImplementedException(); }
	public int DrawNumImage(Graphics g, int p1, string p2, long p3, string p4, int p5, int p6, int p7, int p8) { throw new NotImplementedException(); }
	public int DrawNumMoneyImage(Graphics g, int typeConfirmContinue, string p2, int p3, string p4, int p5, int p6, int p7, int p8) { throw new NotImplementedException(); }
	public void DrawNumResearchPointImage(Graphics g, int typeConfirmContinue, string p2, long p3, string p4, int p5, int p6, int p7, int p8) { throw new NotImplementedException(); }
	public void DrawNumTicketImage(Graphics g, int p1, string p2, int p3, string p4, int p5, int p6, int p7, int p8) { throw new NotImplementedException(); }
	public static int[] DrawRect(Graphics g, int p1, int p2, int p3, int p4, int p5) { throw new NotImplementedException(); }
	public void DrawSebScale(Graphics g, int p1, int p2, Seb p3, int p4, int p5, int p6) { throw new NotImplementedException(); }
	public void DrawSebScale2(Graphics g, float p1, float p2, Seb p3, int p4, int p5, object p6, object p7) { throw new NotImplementedException(); }
	public void DrawSkillStar(Graphics g, AttackMotionData p1, int p2, int p3) { throw new NotImplementedException(); }
	public static void DrawString(Graphics g, string p1, float p2, float p3, int colorBlack, int p5, int p6) { throw new NotImplementedException(); }
	public static void DrawStringBold(Graphics g, string p1, float p2, float p3, int p4, int p5, int p6, int p7 = default) { throw new NotImplementedException(); }
	public static void DrawStringShadow(Graphics g, string p1, float p2, float p3, int colorWhite, int colorWhite5, int p6, int p7 = default) { throw new NotImplementedException(); }
	public int DrawTimeImage(Graphics g, long second, int p2, int p3, int p4, int typeEditItem) { throw new NotImplementedException(); }
	public void DrawTitleBar01(Graphics g, int p1, int p2, string p3) { throw new NotImplementedException(); }
	public void DrawTitleBar02(Graphics g, int p1, int p2, string title) { throw new NotImplementedException(); }
	public void DrawVerticalScroll00(Graphics g, int p1, int listTop, int p3, int p4, int p5, int contentH, int viewH) { throw new NotImplementedException(); }
	public static int[] FillRect(Graphics g, float p1, int p2, int viewW, int textH, int colorWhite) { throw new NotImplementedException(); }
	public static int[] FillRect2(Graphics g, int p1, int rowY, float p3, float p4, int p5, int p6) { throw new NotImplementedException(); }
	public static int[] FillRect3(Graphics g, float p1, int p2, float p3, float p4, int p5, int colorAqua, int p7) { throw new NotImplementedException(); }
	public string GetTimeString(long p0) { throw new NotImplementedException(); }
	public bool IsPushSoftLabel(int p0, int p1 = default) { throw new NotImplementedException(); }
	public bool IsTopForm(SubForm p0) { throw new NotImplementedException(); }
	public void PlaySe(int p0) { throw new NotImplementedException(); }
}
}
