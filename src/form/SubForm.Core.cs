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
public partial class SubForm {
	public const string BUTTONSTR_HAI_IIE = "はい\tいいえ";
	public const int CHARA_ICON02_H = 0;
	public const int FRIEND_BONUS_LIST_TOP = 0;
	public const int FRIEND_SENTAKU_LIST_TOP = 0;
	public const int HEYA_LIST_STEP_X = 0;
	public const int HEYA_LIST_W = 216;
	public const int ITEMSHOP_LIST_TOP = 0;
	public const int MAP_LIST_STEP_X = 0;
	public const int MAP_LIST_W = 0;
	public const int POWERUP_FRAME = 90;
	public const int RECYCLE_SHOP_LIST_TOP = 0;
	public const int SYUGYOU_LIST_TOP = 0;
	public const int SYUGYOU_MAPGROUP_LIST_TOP = 0;
	public const int TAKARABAKO_LIST_TOP = 0;
	public const string TEXT_EDIT_SORT = "並べ替え";
	public const int TYPE_CONFIRM_CONTINUE = 21;
	public const int TYPE_CONTINUE = 22;
	public const int TYPE_DEBUG_TIMEADVANCE = 74;
	public const int TYPE_EDIT_ITEM = 39;
	public const int TYPE_FRIEND_BONUS = 61;
	public const int TYPE_FRIEND_INFO = 60;
	public const int TYPE_FRIEND_LIST = 57;
	public const int TYPE_FRIEND_OWAKARE_LIST = 58;
	public const int TYPE_GETSUGAKU_LOGIN_BONUS = 73;
	public const int TYPE_HEYA_CONFIRM = 70;
	public const int TYPE_HEYA_KAIHOU_CONFIRM = 71;
	public const int TYPE_HEYA_LEVEL_UP = 69;
	public const int TYPE_HONBU_LEVEL_UP = 35;
	public const int TYPE_ITEM_NOURYOKU_OBOETA = 51;
	public const int TYPE_ITEM_RECYCLE_LIST = 81;
	public const int TYPE_ITEM_RESIDENT_LIST = 47;
	public const int TYPE_ITEM_SHOP = 45;
	public const int TYPE_NEW_GAME = 55;
	public const int TYPE_NEW_RESIDENT = 48;
	public const int TYPE_NOURYOKU_SYUUTOKU = 40;
	public const int TYPE_NOURYOKU_SYUUTOKU_LIST = 41;
	public const int TYPE_RECYCLE_SHOP = 79;
	public const int TYPE_RECYCLE_SHOP_TOP = 78;
	public const int TYPE_RESEARCH_POINT_GET = 77;
	public const int TYPE_RESIDENT_BOX_KAKUTYOU = 27;
	public const int TYPE_RESIDENT_CELL_LIST = 19;
	public const int TYPE_RESIDENT_GOUSEI = 29;
	public const int TYPE_RESIDENT_LIST_NOURYOKU_RESET = 83;
	public const int TYPE_RESIDENT_LIST_SKILL_RESET = 82;
	public const int TYPE_RESIDENT_RECYCLE_LIST = 80;
	public const int TYPE_SKILL_LIST = 37;
	public const int TYPE_SKIP_SETSUMEI = 84;
	public const int TYPE_STAMINA_KAIHUKU = 25;
	public const int TYPE_SYUGYOU_CONFIRM = 65;
	public const int TYPE_SYUGYOU_RESIDENT_LIST = 63;
	public const int TYPE_SYUGYOU_RESULT = 64;
	public const int TYPE_TAKARABAKO_LIST = 43;
	public const int TYPE_TICKET_TARINAI = 23;
	public const int TYPE_ZISSEKI_GET = 53;
	public const int TYPE_ZISSEKI_GET_RESEARCH_POINT = 72;
	public const int ZISSEKI_LIST_TOP = 0;
	public Vector ary1_;
	public Vector ary2_;
	public Vector ary3_;
	public Vector ary4_;
	public Vector ary5_;
	public int[][] configData_;
	public int dialogId_;
	public SubForm dialog_;
	public int draw_;
	public int[] eventIds_;
	public float feedInFrame_;
	public float[] flist1_;
	public int frame2_;
	public int frame_;
	public FriendForm friendForm_;
	public float fvalue1_;
	public Human human2_;
	public Human human_;
	public int jingle_;
	public int[] list1_;
	public int[] list2_;
	public int[] list3_;
	public int listViewH_;
	public int mode_;
	public int numElements_;
	public int numMaxElements_;
	public int numMaxViewH_;
	public int numMaxViewW_;
	public int page_;
	public int[][] qlist2_;
	public int[][] qlist3_;
	public ResourceManager[] resEvents_;
	public int scrollValue_;
	public int select2_;
	public int select3_;
	public string[] selectButtons_;
	public int selectMenu_;
	public int select_;
	public string text2_;
	public string text_;
	public JThread th_;
	public int threadState_;
	public int touchScroll_;
	public int type_;
	public int update_;
	public int value1_;
	public int value2_;
	public int value3_;
	public int value4_;
	public SubForm(int p0) { throw new NotImplementedException(); }
	public int[] AddCommandButton(Graphics g, int p1, int p2, string p3, int p4, int p5, object p6 = default, bool p7 = default) { throw new NotImplementedException(); }
	public void AddCommandButtonOK(Graphics g, int p1, int p2, bool p3, int p4) { throw new NotImplementedException(); }
	public void AddCommandButtonSmallCenter(Graphics g, int p1, int p2, string label, int p4, bool p5, int p6) { throw new NotImplementedException(); }
	public void AddScrollListTouch(Graphics g, int x, int y, int p3, int p4, int listTop, int viewH, int i, int p8 = default, int p9 = default) { throw new NotImplementedException(); }
	public void DrawCharaBox01(Graphics g, int x, int y, Human human, bool p4) { throw new NotImplementedException(); }
	public void DrawCharaBox01(Graphics g, int x, int y, Character character, bool p4) { throw new NotImplementedException(); }
	public void DrawCharacterInfo(Graphics g, Character character, int p2, int p3, int p4, int p5) { throw new NotImplementedException(); }
	public void DrawFullScreenTitle(Graphics g, string p1) { throw new NotImplementedException(); }
	public void DrawMenu(Graphics g) { throw new NotImplementedException(); }
	public void DrawResidentInfo(Graphics g, Human human, int p2, int p3, int p4, int p5) { throw new NotImplementedException(); }
	public int[] FrameMenu() { throw new NotImplementedException(); }
	public int GetLinesNum() { throw new NotImplementedException(); }
	public void PopAllSubForms() { throw new NotImplementedException(); }
	public void ScrollControl(int length, int length1) { throw new NotImplementedException(); }
	public void ScrollList(int p0, int spacing, bool p2, bool p3) { throw new NotImplementedException(); }
}
}
