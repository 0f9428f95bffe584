/*
 * Runs pop-up screens chosen by the integer type_: the constructor sets per-type buttons and
 * defaults, Setup fills the lists once on the first Update or Draw, Update handles keys, and Draw
 * sends each type to DrawScreen, DrawMenu or DrawPlain. Lists live in the ary fields as Vectors;
 * on tabbed screens ary2_ holds the tabs and ary1_ the shown one, so Touched can switch pages by
 * index. Scroll keeps touchScroll_ in pixels and scrollValue_ in rows. Touch ids carry a high half
 * (0x20000 for rows, 0xC0000 for buttons) that DecodeTouches turns into a Touched kind. Callers
 * must fill fields such as human_, value1_ or ary2_ before the first frame, since Setup reads them
 * only once.
 */
using System;
using java.lang;
using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using main;
using data;
using game;
using system.friend.ui;

namespace form {
public partial class SubForm {
	/// <summary>
	/// Two buttons joined by a tab, the form MakeDialog splits into selectButtons_.
	/// </summary>
	public const string BUTTONSTR_HAI_IIE = "はい\tいいえ";
	/// <summary>
	/// The y of a list's first row; ListTop picks one per type and Scroll sizes the view as VIEW_H
	/// - 46 minus it, so 67 leaves 320 - 46 - 67 = 207 pixels.
	/// </summary>
	public const int FRIEND_BONUS_LIST_TOP = 49;
	public const int FRIEND_SENTAKU_LIST_TOP = 67;
	public const int HEYA_LIST_STEP_X = 0;
	public const int HEYA_LIST_W = 216;
	public const int ITEMSHOP_LIST_TOP = 67;
	public const int POWERUP_FRAME = 90;
	public const int RECYCLE_SHOP_LIST_TOP = 67;
	public const int SYUGYOU_LIST_TOP = 34;
	public const int SYUGYOU_MAPGROUP_LIST_TOP = 49;
	public const int TAKARABAKO_LIST_TOP = 49;
	// The sort orders of the fighter lists (type 31 splits it on tabs; the index is SortResidentList's key).
	public const string TEXT_EDIT_SORT = "入手順\tレベル順\tレア度順\t属性順";
	/// <summary>
	/// Named type_ values; the types without a name here appear as bare numbers in the switches
	/// below.
	/// </summary>
	public const int TYPE_CONFIRM_CONTINUE = 21;
	public const int TYPE_CONTINUE = 22;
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
	public const int ZISSEKI_LIST_TOP = 67;
	// Menu items of the menus 32, 33, 34 and 54: the item id is the index.
	private static readonly string[] MENU_NAMES = { "ファイター強化", "能力習得", "アイテム使用", "ファイター売却", "ファイター一覧", "フレンド一覧", "チケット購入", "スタミナ回復", "BOX拡張", "アイテムショップ", "リサイクルショップ", "フレンド", "名前変更", "ヘルプ", "設定", "ゲーム終了", "公式サイト", "ギブアップ", "バトルに戻る" };
	// Soft labels per type: {left, right} ids into AppData.softLabels_ (3 back, 30 back to the home form, 32 sort).
	private static readonly int[][] CONFIG_DATA = MakeConfigData();
	/// <summary>
	/// Set once Setup has run; Update and Draw both call Setup, so whichever comes first does the
	/// work.
	/// </summary>
	private bool setUp_;
	/// <summary>
	/// List slots whose meaning depends on type_: ary1_ is mostly the shown rows, ary2_ the tabs or
	/// the picked fighters, ary3_ the fighter or friend list.
	/// </summary>
	public Vector ary1_;
	public Vector ary2_;
	public Vector ary3_;
	public Vector ary4_;
	public Vector ary5_;
	/// <summary>
	/// Update indexes this table by type_, so type_ must stay below the 100 entries MakeConfigData
	/// builds.
	/// </summary>
	public int[][] configData_ = CONFIG_DATA;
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
	/// <summary>
	/// GetLinesNum divides by numMaxViewW_, so it starts at 1; the grid types raise it to 4 in the
	/// constructor.
	/// </summary>
	public int numMaxViewH_ = 1;
	public int numMaxViewW_ = 1;
	public int page_;
	public int[][] qlist2_;
	public int[][] qlist3_;
	public ResourceManager[] resEvents_;
	public int scrollValue_;
	public int select2_;
	public int select3_;
	public string[] selectButtons_;
	/// <summary>
	/// FrameMenu answers nothing while this is not -1.
	/// </summary>
	public int selectMenu_ = -1;
	public int select_;
	/// <summary>
	/// Type 31 splits this on tabs into its rows.
	/// </summary>
	public string text2_ = "";
	public string text_;
	public JThread th_;
	public volatile int threadState_;
	/// <summary>
	/// Pixel offset of the list: 0 at the top, going negative as the list scrolls down.
	/// </summary>
	public int touchScroll_;
	public int type_;
	public int update_;
	public int value1_;
	public int value2_;
	public int value3_;
	public int value4_;

	public SubForm(int type) {
		type_ = type;
		// Types 15 and 16 start with no button picked (-1), and the friend list starts with
		// select3_ at -1.
		select2_ = (type == 15 || type == 16) ? -1 : 0;
		select3_ = type == TYPE_FRIEND_LIST ? -1 : 0;
		string[] buttons = null;
		// Types below 10 step through these buttons in Update; DrawPlain shows them as rows with
		// ids 0x20000 | index.
		if (type == 14 || type == 20 || type == 24 || type == 26 || type == 59 || type == TYPE_HEYA_CONFIRM || type == TYPE_HEYA_KAIHOU_CONFIRM) {
			buttons = new string[] { "はい", "いいえ" };
		}
		else if (type == TYPE_CONFIRM_CONTINUE) {
			buttons = new string[] { "コンティニュー", "ギブアップ" };
		}
		else if (type == TYPE_TICKET_TARINAI) {
			buttons = new string[] { "チケット購入", "キャンセル", "無料でGET" };
		}
		else if (type == 28) {
			buttons = new string[] { "BOX拡張", "強化", "売却" };
		}
		selectButtons_ = buttons;
		// These types show four entries per row, so GetLinesNum turns 10 entries into (10 + 3) / 4
		// = 3 lines.
		if (type == TYPE_EDIT_ITEM || type == 46 || type == TYPE_TAKARABAKO_LIST) {
			numMaxViewW_ = 4;
		}
	}

	private static int[][] MakeConfigData() {
		// Every one of the 100 types starts with {3, 30}; the later checks overwrite earlier ones.
		int[][] config = new int[100][];
		for (int i = 0; i < config.Length; i++) {
			config[i] = new int[] { 3, 30 };
			// Dialogs and screens of the battle go back only; banners and results that pay out have no labels.
			if (i < 10 || i == 14 || i == 20 || i == 21 || i == 23 || i == 24 || i == 26 || i == 28 || i == 31 || i == 36 || i == 54 || i == 59) {
				config[i] = new int[] { 3, 0 };
			}
			// Runs after the first check, so a type in both lists would get {0, 0}; type 21 ends
			// with {3, 0}, type 22 with {0, 0}.
			if (i == 11 || i == 22 || i == 25 || i == 27 || i == 30 || i == 35 || i == 48 || i == 49 || i == 50 || i == 51 || i == 53 || i == 55 || i == 64 || i == 66 || i == 72 || i == 73 || i == 77 || i == 84) {
				config[i] = new int[] { 0, 0 };
			}
		}
		// Runs last, so these fighter lists take the sort label whatever the checks above set;
		// type 19, for one, goes from {3, 30} to {3, 32}.
		foreach (int t in new int[] { 17, 18, 19, 42, 47, 63, 67, 80, 82, 83 }) {
			config[t] = new int[] { 3, 32 };
		}
		return config;
	}

	public override void Update() {
		Setup();
		// Labels are set only when the owner changes, so the form that becomes the top again after
		// another one closes puts its own labels back.
		if (labelOwner_ != this) {
			labelOwner_ = this;
			SetSoftLabel(AppData.softLabels_[configData_[type_][0]], AppData.softLabels_[configData_[type_][1]], null, null);
		}
		// Wraps to 0 one step before int.MaxValue instead of overflowing; draw_ and frame_ count
		// the same way.
		update_ = (update_ + 1) % int.MaxValue;
		feedInFrame_ += 1f;
		if (jingle_ != 0) {
			apdat_.PlaySe(jingle_);
			jingle_ = 0;
		}
		// Types from 10 up leave their keys to UpdateScreen.
		if (type_ >= 10) {
			// Nothing is done for ok (or ← → on the item counts) while no row of the list is selected.
			Vector rows = Rows();
			// The whole frame is skipped, UpdateScreen included; after a tab change Touched sets
			// select_ to -1, so ok does nothing until a row is picked again. A positive select2_
			// (a button chosen) lets the frame through.
			if (rows != null && select2_ <= 0 && (select_ < 0 || select_ >= rows.Size()) && canvas_.CheckKeyRepeat(KEY_OK | KEY_LEFT | KEY_RIGHT)) {
				return;
			}
			UpdateScreen();
			return;
		}
		// Types below 10: MakeDialog's dialogs (1), error dialogs (2) and the menu pages 3 and 4.
		int n = selectButtons_ == null ? 1 : selectButtons_.Length;
		if (canvas_.CheckKeyRepeat(KEY_RIGHT)) {
			select_ = (select_ + 1) % n;
		}
		else if (canvas_.CheckKeyRepeat(KEY_LEFT)) {
			select_ = (select_ - 1 + n) % n;
		}
		else if (canvas_.CheckKeyPulse(KEY_OK)) {
			// A message without buttons answers 0, a choice answers the button index.
			result_ = selectButtons_ == null ? 0 : select_;
			Pop();
		}
		else if (apdat_.IsPushSoftLabel(3)) {
			result_ = -1;
			Pop();
		}
	}

	protected override bool Touched(int kind, int n, bool selectFirst) {
		// A tab touch resets the selection and both scroll values before changing page.
		if (kind == 2) {
			page_ = n;
			select_ = -1;
			touchScroll_ = 0;
			scrollValue_ = 0;
			// Type 56 keeps its pages inside ary1_, so only the count changes; other types swap
			// ary1_ for tab n only when ary2_ holds Vectors there, which the fighter lists' ary2_
			// of picked fighters does not.
			if (type_ == 56) {
				numElements_ = ((Vector)ary1_.ElementAt(n)).Size();
			}
			else if (ary2_ != null && n < ary2_.Size() && ary2_.ElementAt(n) is Vector) {
				ary1_ = (Vector)ary2_.ElementAt(n);
				numElements_ = ary1_.Size();
			}
			numMaxElements_ = numElements_;
			// A tab touch never stands for ok.
			return false;
		}
		// The stage list (13) acts on a map row, not on a difficulty button.
		if (type_ == 13) {
			// Kind 0 (a map row) sets select3_ to 1, kind 1 (a difficulty button) sets it to 0.
			select3_ = 1 - kind;
		}
		// Kind 1 is a button, which takes effect at once and always counts as ok.
		if (kind == 1) {
			select2_ = n;
			return true;
		}
		// With selectFirst, a tap on a new row only selects: select_ 2, tap row 5 gives select_ 5
		// and false; a second tap on row 5 gives true.
		bool first = selectFirst && select_ != n;
		select_ = n;
		return !first;
	}

	// The fighter lists UpdateScreen runs as one family (ary3_ shown, ary2_ picked or refused).
	private static bool FighterList(int t) {
		return t == 17 || t == TYPE_RESIDENT_CELL_LIST || t == 42 || t == TYPE_ITEM_RESIDENT_LIST || t == TYPE_SYUGYOU_RESIDENT_LIST || t == 67 || t == TYPE_RESIDENT_RECYCLE_LIST || t == TYPE_RESIDENT_LIST_SKILL_RESET || t == TYPE_RESIDENT_LIST_NOURYOKU_RESET;
	}

	/// <summary>
	/// Count and maximum are set together, so every list set here starts fully shown.
	/// </summary>
	private void SetList(Vector list) {
		ary1_ = list;
		numElements_ = list.Size();
		numMaxElements_ = numElements_;
	}

	/// <summary>
	/// Element by element, so the list built from it can be sorted or trimmed without changing
	/// apdat_'s own Vector; the elements themselves are shared.
	/// </summary>
	private static Vector Copy(Vector v) {
		Vector copy = new Vector();
		for (int i = 0; i < v.Size(); i++) {
			copy.AddElement(v.ElementAt(i));
		}
		return copy;
	}

	// Items in stock; kind -1 takes every type.
	private Vector StockItems(int kind) {
		Vector items = new Vector();
		foreach (StageItemData item in apdat_.stageItemData_) {
			// Items with no stock are left out, so these lists can be empty.
			if (item.GetStock() > 0 && (kind == -1 || item.type_ == kind)) {
				items.AddElement(item);
			}
		}
		return items;
	}

	// Tabs kept in ary2_; ary1_ shows the current one.
	private void SetTabs(params Vector[] tabs) {
		ary2_ = new Vector();
		foreach (Vector tab in tabs) {
			ary2_.AddElement(tab);
		}
		// A page_ left by the caller is passed through AppData.Clamp against the tab range before
		// it indexes tabs.
		page_ = AppData.Clamp(page_, 0, tabs.Length - 1);
		SetList(tabs[page_]);
	}

	// The per-type set-up, on the first frame after the caller has filled the fields.
	private void Setup() {
		if (setUp_) {
			return;
		}
		setUp_ = true;
		int t = type_;
		if (t == 10) {
			// Only the count is set, and the list goes into ary2_ rather than ary1_; DrawPlain
			// lists it under the ability row.
			ary2_ = (Vector)human_.GetEquipNouryokuList(true);
			numElements_ = ary2_.Size();
		}
		else if (t == 12) {
			Vector groups = new Vector();
			foreach (MapGroupData group in apdat_.mapgroupData_) {
				groups.AddElement(group);
			}
			SetList(groups);
		}
		else if (t == 13) {
			Vector maps = new Vector();
			foreach (MapData map in apdat_.mapData_) {
				if (map.GetMapGroupData().id_ == value1_) {
					maps.AddElement(map);
				}
			}
			SetList(maps);
			// The difficulty buttons that DrawPlain marks start from slot 67 of save_.ints.
			select2_ = apdat_.save_.ints[67];
		}
		else if (t == 18 || FighterList(t)) {
			// The caller's picks in ary2_ are kept; a missing list becomes an empty one so
			// Contains can be called on it.
			ary2_ = ary2_ ?? new Vector();
			// The teacher picker refuses the fighters in ary1_; its caller passes the learner in ary2_.
			if (t == 42) {
				ary1_ = ary2_;
			}
			// Sorted on a copy, with value1_ as the sort key, so the stored residents_ keep their
			// order.
			ary3_ = apdat_.SortResidentList(Copy(apdat_.residents_), value1_);
			numElements_ = ary3_.Size();
			numMaxElements_ = numElements_;
		}
		else if (t == 31) {
			selectButtons_ = StringUtil.Split(text2_, "\t");
			numElements_ = selectButtons_.Length;
		}
		else if (t == 32 || t == 33 || t == 34 || t == 54) {
			// The menus start on their first item id, which is 6 for 33 and 17 for 54, not 0.
			select_ = MenuIds()[0];
		}
		else if (t == TYPE_RECYCLE_SHOP_TOP) {
			// Starts with nothing picked, so Update ignores ok until one of Rows' four fixed rows
			// is chosen.
			select_ = -1;
		}
		else if (t == 36) {
			// Slot 27 of save_.ints gives the start row, kept in value1_ as well.
			select_ = apdat_.save_.ints[27];
			value1_ = select_;
		}
		else if (t == TYPE_RESIDENT_GOUSEI) {
			// Four -1 entries unless the caller already filled the slots.
			list1_ = list1_ ?? new int[] { -1, -1, -1, -1 };
			eventIds_ = new int[1];
			resEvents_ = new ResourceManager[] { apdat_.resBG_ };
		}
		else if (t == 30) {
			// Reads the caller's ary1_ and value1_, then reuses value1_.
			SetupPowerUp();
		}
		else if (t == TYPE_SKILL_LIST) {
			SetList((Vector)human_.skill_);
			// Opens on the skill human_ has set.
			select_ = human_.skillIndex_;
		}
		else if (t == 38) {
			SetList((Vector)human_.nouryoku_);
		}
		else if (t == TYPE_EDIT_ITEM) {
			SetList(StockItems(-1));
		}
		else if (t == 46) {
			SetList((Vector)apdat_.GetResidentItemList());
		}
		else if (t == TYPE_NOURYOKU_SYUUTOKU_LIST) {
			SetupTeachList();
		}
		else if (t == TYPE_TAKARABAKO_LIST) {
			SetList(Copy(apdat_.takarabako_));
		}
		else if (t == 44) {
			SetList(Copy(apdat_.syugyouList_));
		}
		else if (t == TYPE_ITEM_SHOP) {
			// Items with a price of 0 are not sold; purchaseType_ 0 goes to the first tab, any
			// other value to the second.
			Vector normal = new Vector();
			Vector ticket = new Vector();
			foreach (StageItemData item in apdat_.stageItemData_) {
				if (item.price_ > 0) {
					(item.purchaseType_ == 0 ? normal : ticket).AddElement(item);
				}
			}
			SetTabs(normal, ticket);
			// No row is picked on opening, which keeps ok idle in Update.
			select_ = -1;
		}
		else if (t == 52) {
			// One tab per ZissekiData.TYPE_NAME entry; each zisseki's type_ indexes these tabs.
			Vector[] tabs = new Vector[ZissekiData.TYPE_NAME.Length];
			for (int i = 0; i < tabs.Length; i++) {
				tabs[i] = new Vector();
			}
			foreach (ZissekiData zisseki in apdat_.zissekiData_) {
				tabs[zisseki.type_].AddElement(zisseki);
			}
			SetTabs(tabs);
		}
		else if (t == TYPE_NEW_GAME) {
			Vector starters = new Vector();
			foreach (Character character in apdat_.characters_) {
				if (character.Check(Character.FLAG_INIT_RESIDENT)) {
					starters.AddElement(character);
				}
			}
			ary1_ = starters;
		}
		else if (t == 56 || t == TYPE_FRIEND_LIST || t == TYPE_FRIEND_OWAKARE_LIST || t == TYPE_FRIEND_BONUS) {
			// The bonus screen keeps an ary3_ its caller passed; the other friend screens always
			// build it from the resident friend list.
			if (t != TYPE_FRIEND_BONUS || ary3_ == null) {
				ary3_ = Copy(apdat_.GetResidentFriendList());
			}
			ary4_ = Copy(ary3_);
			ary1_ = new Vector();
			// For type 56, ary1_ is a list of pages, the first one empty, which Rows and Touched
			// index by page_.
			if (t == 56) {
				ary1_.AddElement(new Vector());
			}
			ary1_.AddElement(ary3_);
			// page_ must name one of ary1_'s pages: 0 or 1 for type 56, only 0 for the other
			// friend screens.
			numElements_ = ((Vector)ary1_.ElementAt(page_)).Size();
		}
		else if (t == 62) {
			Vector groups = new Vector();
			foreach (MapGroupData group in apdat_.mapgroupData_) {
				// Only groups with a positive syugyouMoney_ are listed.
				if (group.syugyouMoney_ > 0) {
					groups.AddElement(group);
				}
			}
			SetList(groups);
		}
		else if (t == TYPE_SYUGYOU_CONFIRM) {
			value1_ = -1;
			ary1_ = new Vector();
		}
		else if (t == 68) {
			Vector[] tabs = { new Vector(), new Vector() };
			foreach (HeyaData heya in apdat_.heyaData_) {
				// Sizes 1 and 2 go to tabs 0 and 1; any other size is left out.
				if (heya.size_ >= 1 && heya.size_ <= 2) {
					tabs[heya.size_ - 1].AddElement(heya);
				}
			}
			// value1_ indexes heyaData_; that room's size picks the opening tab, so size 2 opens
			// on tab 1.
			page_ = apdat_.heyaData_[value1_].size_ - 1;
			SetTabs(tabs);
		}
		else if (t == TYPE_RECYCLE_SHOP) {
			Vector fighters = new Vector();
			foreach (Character character in apdat_.characters_) {
				if (character.IsRare()) {
					fighters.AddElement(character);
				}
			}
			Vector skills = new Vector();
			Vector abilities = new Vector();
			foreach (StageItemData item in apdat_.stageItemData_) {
				// Item types 2 and 3 fill the second and third tabs; rare characters fill the
				// first.
				if (item.type_ == 2 || item.type_ == 3) {
					(item.type_ == 2 ? skills : abilities).AddElement(item);
				}
			}
			SetTabs(fighters, skills, abilities);
		}
		else if (t == TYPE_ITEM_RECYCLE_LIST) {
			// value2_ 0 lists type 2 items, any other value type 3; list1_ then holds one int per
			// listed row.
			SetList(StockItems(value2_ == 0 ? 2 : 3));
			list1_ = new int[ary1_.Size()];
		}
	}

	// Fusion result (30): each material takes one hit 15 frames apart and gives an equal share of the exp.
	private void SetupPowerUp() {
		// ary1_ must hold at least one material, since value1_ is divided by its count.
		int n = ary1_.Size();
		list2_ = new int[n];
		list3_ = new int[n];
		qlist2_ = new int[n][];
		flist1_ = new float[n];
		for (int i = 0; i < n; i++) {
			// Hits start at frame 30 and come 15 apart: 30, 45, 60 for three materials.
			list2_[i] = 30 + i * 15;
			// The last material also takes the remainder: value1_ 100 over 3 gives 33, 33 and 34.
			list3_[i] = value1_ / n + (i == n - 1 ? value1_ % n : 0);
			qlist2_[i] = new int[2];
		}
		// The frame after the last hit plus 10: 30 + 3 * 15 + 10 = 85 for three materials.
		value2_ = 30 + n * 15 + 10;
		// The fighter walks in for 20 frames, then waits.
		qlist3_ = new int[][] { new int[] { -1, 5 }, new int[] { -2, 25 }, new int[] { -1, int.MaxValue } };
		fvalue1_ = 30f;
		// value1_ held the total until the shares were made; from here on it starts again at 0.
		value1_ = 0;
		value3_ = 0;
	}

	// Teaching list (41): human_ teaches, human2_ learns.
	private void SetupTeachList() {
		// ary1_ takes every ability of the teacher, ary2_ the ones not enabled, ary4_ those the
		// learner already has enabled; ary3_ and ary5_ start empty.
		ary1_ = new Vector();
		ary2_ = new Vector();
		ary3_ = new Vector();
		ary4_ = new Vector();
		ary5_ = new Vector();
		foreach (Nouryoku nouryoku in human_.nouryoku_) {
			NouryokuData data = nouryoku.GetData();
			ary1_.AddElement(data);
			if (!nouryoku.enable_) {
				ary2_.AddElement(data);
			}
			// Each enabled match in the learner's list adds the data again, so ary4_ can hold one
			// entry more than once.
			foreach (Nouryoku known in human2_.nouryoku_) {
				if (known.enable_ && known.GetData() == data) {
					ary4_.AddElement(data);
				}
			}
		}
		numElements_ = ary1_.Size();
		numMaxElements_ = numElements_;
	}

	// The list select_ picks a row of, on screens that take that row without checking it.
	private Vector Rows() {
		switch (type_) {
		case 38: case TYPE_EDIT_ITEM: case 46: case TYPE_NOURYOKU_SYUUTOKU_LIST: case 44: case 62: case 68: case TYPE_RECYCLE_SHOP: case TYPE_ITEM_RECYCLE_LIST:
			return ary1_;
		case 56:
			return (Vector)ary1_.ElementAt(page_);
		case TYPE_FRIEND_LIST: case TYPE_FRIEND_OWAKARE_LIST: case TYPE_FRIEND_BONUS:
			return ary3_;
		case TYPE_RECYCLE_SHOP_TOP:
			// Four fixed rows, so ok needs select_ between 0 and 3.
			return new Vector<int> { 0, 1, 2, 3 };
		}
		return FighterList(type_) ? ary3_ : null;
	}

	private int[] MenuIds() {
		if (type_ == 32) {
			return new int[] { 0, 1, 2, 3, 4, 5 };
		}
		if (type_ == 33) {
			return new int[] { 6, 7, 8, 9, 10 };
		}
		if (type_ == 34) {
			return new int[] { 11, 12, 13, 14, 15, 16 };
		}
		// Type 54 and any other type not named above get items 17 and 18 followed by 13 and 14
		// from menu 34.
		return new int[] { 17, 18, 13, 14 };
	}

	// Runs the menu of 32, 33, 34 and 54: ←/→ move among the items, ok answers {item id}.
	public int[] FrameMenu() {
		frame_ = (frame_ + 1) % int.MaxValue;
		if (selectMenu_ != -1) {
			return null;
		}
		int[] ids = MenuIds();
		// select_ outside the list counts as the first item: on menu 33 with select_ 10, → wraps
		// to ids[0], 6.
		int at = System.Math.Max(0, Array.IndexOf(ids, select_));
		if (canvas_.CheckKeyRepeat(KEY_RIGHT | KEY_DOWN)) {
			select_ = ids[(at + 1) % ids.Length];
		}
		else if (canvas_.CheckKeyRepeat(KEY_LEFT | KEY_UP)) {
			select_ = ids[(at - 1 + ids.Length) % ids.Length];
		}
		else if (canvas_.CheckKeyPulse(KEY_OK) && Array.IndexOf(ids, select_) != -1) {
			return new int[] { select_ };
		}
		return null;
	}

	// Type 31: ↑/↓ move select_ over length rows.
	public void ScrollControl(int length, int length1) {
		if (canvas_.CheckKeyRepeat(KEY_DOWN)) {
			// Wraps both ways: with length 4, ↓ on row 3 goes to 0; length must not be 0.
			select_ = (select_ + 1) % length;
		}
		else if (canvas_.CheckKeyRepeat(KEY_UP)) {
			select_ = (select_ - 1 + length) % length;
		}
	}

	public int GetLinesNum() {
		// Rounds up: 10 entries at 4 per line give (10 + 3) / 4 = 3 lines.
		return (numElements_ + numMaxViewW_ - 1) / numMaxViewW_;
	}

	private int ListTop() {
		switch (type_) {
		case 38: return 49;
		case TYPE_TAKARABAKO_LIST: return TAKARABAKO_LIST_TOP;
		case 44: return SYUGYOU_LIST_TOP;
		case TYPE_ITEM_SHOP: return ITEMSHOP_LIST_TOP;
		case 52: return ZISSEKI_LIST_TOP;
		case 56: case TYPE_FRIEND_LIST: case TYPE_FRIEND_OWAKARE_LIST: return FRIEND_SENTAKU_LIST_TOP;
		case TYPE_FRIEND_BONUS: return FRIEND_BONUS_LIST_TOP;
		case 62: return SYUGYOU_MAPGROUP_LIST_TOP;
		case 68: return 67;
		case TYPE_RECYCLE_SHOP: return RECYCLE_SHOP_LIST_TOP;
		}
		// 34 for every type not named above.
		return 34;
	}

	// The list between ListTop() and the bottom bar scrolls a row per ↑/↓ while it takes a drag (as it did last frame).
	public void ScrollList(int rowH, int spacing, bool p2, bool p3) {
		Scroll(GetLinesNum(), rowH + spacing, ListTop());
	}

	private void Scroll(int lines, int pitch, int top) {
		listViewH_ = VIEW_H - 46 - top;
		// At least one row fits, however large the pitch.
		numMaxViewH_ = System.Math.Max(1, listViewH_ / pitch);
		// Keys scroll only on the top form, and only while a drag region of kind 17 exists;
		// DrawRows adds one only when the rows overflow.
		if (apdat_.IsTopForm(this) && view_.regions_.Exists(r => r.kind_ == 17)) {
			if (canvas_.CheckKeyRepeat(KEY_UP)) {
				touchScroll_ += pitch;
			}
			else if (canvas_.CheckKeyRepeat(KEY_DOWN)) {
				touchScroll_ -= pitch;
			}
		}
		// The offset stays between 0 and minus the hidden height: 20 lines at pitch 20 in 207
		// pixels allow down to -193, and -193 / 20 gives scrollValue_ 9.
		touchScroll_ = AppData.Clamp(touchScroll_, -System.Math.Max(0, lines * pitch - listViewH_), 0);
		scrollValue_ = -touchScroll_ / pitch;
	}

	// A row touch inside the list area; kind is the touch kind (5 when left out), idBase the id base (0x20000 when left out).
	public void AddScrollListTouch(Graphics g, int x, int y, int w, int h, int listTop, int viewH, int i, int kind = default, int idBase = default) {
		g.PushClip(0, listTop, VIEW_W, viewH);
		// With the defaults, row 3 gets kind 5 and id 0x20003, which DecodeTouches reads as a
		// kind-0 row touch with n 3.
		GameView.AddTouch(g, kind == 0 ? 5 : kind, x, y, w, h, (idBase == 0 ? 0x20000 : idBase) | i);
		g.PopClip();
	}

	// A 120 by 30 button (style 1: 64 wide); a disabled one takes no touch.
	public int[] AddCommandButton(Graphics g, int x, int y, string label, int style, int id, object p6 = default, bool enabled = true) {
		int w = style == 1 ? 64 : 120;
		int[] box = AppData.FillRect2(g, x, y, w, 30, AppData.COLOR_BLACK, enabled ? AppData.COLOR_AQUA : AppData.COLOR_GRAY);
		if (!string.IsNullOrEmpty(label)) {
			AppData.DrawString(g, label, x + w / 2, y + 15, AppData.COLOR_BLACK, 34, 10);
		}
		if (enabled) {
			// Kind 32 with the caller's id; the drawn box is returned even when no touch is added.
			GameView.AddTouch(g, 32, x, y, w, 30, id);
		}
		return box;
	}

	public void AddCommandButtonOK(Graphics g, int x, int y, bool enabled, int id) {
		AddCommandButton(g, x, y, "OK", 0, id, null, enabled);
	}

	public void AddCommandButtonSmallCenter(Graphics g, int cx, int y, string label, int id, bool enabled, int p6) {
		// Half of the 64-wide small button left of cx, so it is centred there.
		AddCommandButton(g, cx - 32, y, label, 1, id, null, enabled);
	}

	// A 42 by 44 fighter box.
	public void DrawCharaBox01(Graphics g, int x, int y, Human human, bool p4) {
		AppData.FillRect2(g, x, y, 42, 44, AppData.COLOR_BLACK, AppData.COLOR_WHITE);
		if (human != null) {
			// The figure is anchored at the box's middle x, 4 above its bottom.
			human.GetCharacter().DrawPanelChara(g, x + 21, y + 40);
		}
	}

	public void DrawCharaBox01(Graphics g, int x, int y, Character character, bool p4) {
		AppData.FillRect2(g, x, y, 42, 44, AppData.COLOR_BLACK, AppData.COLOR_WHITE);
		character.DrawPanelChara(g, x + 21, y + 40);
	}

	public void DrawCharacterInfo(Graphics g, Character character, int x, int y, int w, int h) {
		AppData.DrawString(g, character.GetName(), x, y, AppData.COLOR_BLACK, 1, 10);
		AppData.DrawString(g, "★" + character.star_, x, y + 14, AppData.COLOR_BLACK, 1, 9);
	}

	public void DrawResidentInfo(Graphics g, Human human, int x, int y, int w, int h) {
		AppData.DrawString(g, human.GetName(), x, y, AppData.COLOR_BLACK, 1, 10);
		AppData.DrawString(g, "Lv" + human.GetLevel(), x, y + 14, AppData.COLOR_BLACK, 1, 9);
	}

	public void DrawFullScreenTitle(Graphics g, string title) {
		apdat_.DrawTitleBar01(g, VIEW_W / 2, 4, title);
	}

	// The menu of 54 (and of 32, 33, 34): a row per item.
	public void DrawMenu(Graphics g) {
		int[] ids = MenuIds();
		string[] rows = new string[ids.Length];
		for (int i = 0; i < ids.Length; i++) {
			rows[i] = MENU_NAMES[ids[i]];
			// Row ids become 0x20000 | item id, so a tap reaches Touched with the item id as n,
			// sets select_ to it, and DrawRows marks the row by the same id.
			ids[i] |= 0x20000;
		}
		int[] wnd = DrawFillWindow(g, Title(), 0, 0, 0);
		DrawRows(g, wnd, rows, ids);
		if (type_ == 33) {
			// Id 0xC0001 is a kind-1 touch with n 1: select2_ becomes 1 and the tap counts as ok.
			AddCommandButton(g, (VIEW_W - 120) / 2, wnd[WNDRET_BOTTOM] - 36, "無料チケット", 0, 0xC0001);
		}
	}

	public override void Draw(Graphics g) {
		// Draw can come before the first Update, so it also runs Setup.
		Setup();
		draw_ = (draw_ + 1) % int.MaxValue;
		switch (type_) {
		// The types listed here draw through DrawScreen; the menu pages 32 to 34 through DrawMenu;
		// every other type falls through to DrawPlain.
		case 29: case 30: case 37: case 38: case 39: case 40: case 41: case 43: case 44: case 45: case 46: case 49: case 50: case 51: case 52: case 53: case 54: case 55:
		case 56: case 57: case 58: case 59: case 61: case 62: case 64: case 65: case 66: case 68: case 69: case 70: case 71: case 72: case 73: case 77: case 78: case 79: case 81: case 84:
			DrawScreen(g);
			return;
		case 32: case 33: case 34:
			DrawMenu(g);
			return;
		}
		DrawPlain(g);
	}

	private string Title() {
		switch (type_) {
		case 1: return null;
		case 2: return "エラー";
		case 14: return "ギブアップしますか？";
		case 3: return MENU_NAMES[13];
		case 4: return MENU_NAMES[14];
		case 10: return "ファイター詳細";
		case 11: return "ステージクリア";
		case 12: return "エリア選択";
		case 13: return "ステージ選択";
		case 15: return "編成";
		case 16: return "出撃準備";
		case 20: return "売却確認";
		case TYPE_CONFIRM_CONTINUE: return "コンティニュー";
		case TYPE_CONTINUE: return "コンティニューしました";
		case TYPE_TICKET_TARINAI: return "チケットが足りません";
		case 24: return "スタミナ回復";
		case TYPE_STAMINA_KAIHUKU: return "スタミナが回復しました";
		case 26: return "BOX拡張";
		case TYPE_RESIDENT_BOX_KAKUTYOU: return "BOXを拡張しました";
		case 28: return "BOXがいっぱいです";
		case 32: return "育成";
		case 33: return "ショップ";
		case 34: return "その他";
		case TYPE_HONBU_LEVEL_UP: return "本部ランクアップ";
		case 36: return "作戦";
		case TYPE_NEW_RESIDENT: return "新しいファイター";
		case 54: return "ポーズ";
		case TYPE_FRIEND_INFO: return "フレンド詳細";
		}
		// Types not given a fixed title above take text_ when it is set.
		if (text_ != null) {
			return text_;
		}
		switch (type_) {
		// Type 17 with value2_ 1 is a plain list rather than a picker.
		case 17: return value2_ == 1 ? "ファイター一覧" : "ファイターを選んでください";
		case 18: return "素材を選んでください";
		case TYPE_RESIDENT_CELL_LIST: return "売却するファイターを選んでください";
		case 42: return "誰が能力を教えますか？";
		case TYPE_ITEM_RESIDENT_LIST: return "誰に使いますか？";
		case TYPE_SYUGYOU_RESIDENT_LIST: return "修行に行くファイターを選んでください";
		case TYPE_RESIDENT_RECYCLE_LIST: return "交換に出すファイターを選んでください";
		case TYPE_RESIDENT_LIST_SKILL_RESET: return "誰のスキルを忘れさせますか？";
		case TYPE_RESIDENT_LIST_NOURYOKU_RESET: return "誰の能力を忘れさせますか？";
		}
		return "ファイター一覧";
	}

	// One text row per entry, each a touch with its id (0 = no touch), the selected one marked, scrolled by ↑/↓.
	private void DrawRows(Graphics g, int[] wnd, string[] rows, int[] ids) {
		// Rows start 4 below the inner box top, 20 pixels apart.
		int top = wnd[WNDRET_BOX_TOP] + 4;
		Scroll(rows.Length, 20, top);
		g.ClipRect(0, top, VIEW_W, listViewH_, true);
		// The drag region is added only when the rows are taller than the view, the same test
		// Scroll applies to its keys.
		if (rows.Length * 20 > listViewH_) {
			GameView.AddTouch(g, 17, 0, top, VIEW_W, listViewH_, 0, TouchOption.Drag(1, 1).Flag(1));
		}
		// Dialog texts carry colour markup, which only TextLayout takes.
		g.PushFont(10);
		for (int i = 0; i < rows.Length; i++) {
			// touchScroll_ is 0 or negative, moving the rows up as the list scrolls.
			int y = top + i * 20 + touchScroll_;
			// Only row ids (0x20000 | n) can match, so button rows with 0xC0000 ids never get the
			// marker.
			TextLayout.Draw(g, (select_ >= 0 && ids[i] == (0x20000 | select_) ? "> " : "") + rows[i], 12, y + 3, AppData.COLOR_BLACK, 1);
			// Rows with id 0 are text only and take no touch.
			if (ids[i] != 0) {
				GameView.AddTouch(g, 32, 4, y, VIEW_W - 8, 18, ids[i]);
			}
		}
		g.PopFont();
		g.PopClip();
	}

	private static string Name(Human human) {
		// An empty slot shows as "---".
		return human == null ? "---" : human.GetName() + " Lv" + human.GetLevel();
	}

	// The plainest working view of the screens DrawScreen does not draw: a window, its title, a row per item or button.
	private void DrawPlain(Graphics g) {
		Vector rows = new Vector();
		Vector<int> ids = new Vector<int>();
		// Keeps each row's text and touch id at the same index.
		Action<string, int> row = (s, id) => { rows.AddElement(s); ids.AddElement(id); };
		int t = type_;
		// Dialog text becomes one row per line, each without a touch.
		if (text_ != null && (t < 10 || t == 14)) {
			foreach (string line in text_.Split('\n')) {
				row(line, 0);
			}
		}
		if (t == 10 || t == TYPE_FRIEND_INFO) {
			row(Name(human_), 0);
			if (t == 10) {
				// These ids reach Touched as select_ values 1000, 2000 and 300.
				row("スキル " + (human_.GetSkill() != null ? human_.GetSkill().GetName() : "---"), 0x20000 | 1000);
				row("能力 (装備中 " + ary2_.Size() + ")", 0x20000 | 2000);
				for (int i = 0; i < ary2_.Size(); i++) {
					row("  " + ((Nouryoku)ary2_.ElementAt(i)).GetName(), 0);
				}
				row(human_.favorite_ ? "お気に入り解除" : "お気に入り", 0x20000 | 300);
			}
			else if (value1_ != 3 || !apdat_.friends_.Contains(human_)) {
				// value1_ 0 gives id 3000, 1 gives 2000, any other value 4000, all in the row
				// range.
				row(value1_ == 0 ? "選択する" : value1_ == 1 ? "お別れする" : "フレンド登録", 0x20000 | (value1_ == 0 ? 3000 : value1_ == 1 ? 2000 : 4000));
			}
			// Ids 16 and 18 make DecodeTouches pulse 1 << 16 and 1 << 18.
			row("← 前", 16);
			row("次 →", 18);
		}
		else if (t == 11) {
			row("本部経験値 +" + value4_ + (value3_ > 0 ? " (残り " + value3_ + ")" : ""), 0);
			row("お金 +" + apdat_.stageMap_.rewardMoney_ + "G  ファイターメダル +" + (int)apdat_.stageMap_.rewardResearchPoint_, 0);
			// Five rewards per page: page 1 shows entries 5 to 9.
			for (int i = page_ * 5; i < ary1_.Size() && i < page_ * 5 + 5; i++) {
				Reward reward = (Reward)ary1_.ElementAt(i);
				int k = reward.type_;
				row((k == 0 ? "ファイター " : k == 5 || k == 6 ? "宝箱 " : k == 7 ? "アイテム " : k == 8 ? "ファイターメダル +" : "お金 +") + (k == 0 || k == 5 ? apdat_.characters_[reward.value_].name_ : k == 6 || k == 7 ? apdat_.stageItemData_[reward.value_].name_ : "" + reward.value_), 0);
			}
			// The tally takes ok once it has run its frames.
			if (frame_ >= list1_[3] && value3_ <= 0) {
				// Id 2 is the one DecodeTouches turns into KEY_OK.
				row("OK", 2);
			}
		}
		else if (t == 12 || t == 62) {
			for (int i = 0; i < ary1_.Size(); i++) {
				row(((MapGroupData)ary1_.ElementAt(i)).name_, 0x20000 | i);
			}
		}
		else if (t == 13) {
			string[] levels = { "ノーマル", "ハード", "ベリーハード" };
			for (int i = 0; i < levels.Length; i++) {
				// Level buttons use the 0xC0000 range, so a tap sets select2_ through Touched's
				// kind 1.
				row((select2_ == i ? "> " : "") + levels[i], 0xC0000 | i);
			}
			for (int i = 0; i < ary1_.Size(); i++) {
				MapData map = (MapData)ary1_.ElementAt(i);
				row(map.name_ + " Lv" + map.level_ + " スタミナ" + map.GetStamina() + (map.clear_ ? " クリア" : ""), 0x20000 | i);
			}
		}
		else if (t == 15 || t == 16) {
			for (int i = 0; i < apdat_.editResidents_.Length; i++) {
				// Slot 3 is shown as the friend slot.
				row((i == 3 ? "フレンド " : "メンバー ") + Name(apdat_.editResidents_[i]), 0x20000 | i);
			}
			for (int i = 0; i < 5; i++) {
				// Item slots take ids 100 to 104 and "おまかせ" takes 1000, all in the button range.
				row("アイテム " + (i < apdat_.editStageItem_.Size() ? apdat_.editStageItem_.ElementAt(i).name_ : "---"), 0xC0000 | (100 + i));
			}
			row("おまかせ", 0xC0000 | 1000);
			if (t == 16) {
				row("出撃", 0xC0000);
			}
		}
		else if (t == 18 || FighterList(t)) {
			// Type 18 shows pages of 18; the other fighter lists show every entry.
			int first = t == 18 ? page_ * 18 : 0;
			int last = t == 18 ? System.Math.Min(ary3_.Size(), first + 18) : ary3_.Size();
			for (int i = first; i < last; i++) {
				Human human = (Human)ary3_.ElementAt(i);
				// Type 18 marks by id in list1_; of the others only the cell, syugyou and recycle
				// lists mark members of ary2_.
				bool picked = t == 18 ? Array.IndexOf(list1_, human.id_) != -1 : ary2_.Contains(human) && (t == TYPE_RESIDENT_CELL_LIST || t == TYPE_SYUGYOU_RESIDENT_LIST || t == TYPE_RESIDENT_RECYCLE_LIST);
				row((picked ? "* " : "") + Name(human) + (t == TYPE_RESIDENT_CELL_LIST ? " " + human.GetPrice() + "G" : ""), 0x20000 | i);
			}
			if (t == 18 || t == TYPE_RESIDENT_CELL_LIST || t == TYPE_SYUGYOU_RESIDENT_LIST || t == TYPE_RESIDENT_RECYCLE_LIST) {
				row("決定", 0xC0000 | 2);
			}
			if (t == TYPE_RESIDENT_CELL_LIST) {
				row("クリア", 0xC0000 | 3);
			}
			if (t == 18) {
				row("← 前", 16);
				row("次 →", 18);
			}
		}
		else if (t == 20) {
			row("合計 " + value1_ + "G で売却しますか？", 0);
		}
		else if (t == TYPE_CONFIRM_CONTINUE || t == 24 || t == 26) {
			// Ticket costs by type: 100 for 24, 800 for 26, 150 for the continue confirmation.
			row("チケット" + (t == 24 ? 100 : t == 26 ? 800 : 150) + "枚で" + (t == 24 ? "スタミナを回復" : t == 26 ? "BOXを6枠拡張" : "コンティニュー") + "しますか？", 0);
			row("所持チケット " + apdat_.GetMedal() + "枚", 0);
		}
		else if (t == 28) {
			row("BOXの空きがあと" + value1_ + "必要です", 0);
		}
		else if (t == 31) {
			for (int i = 0; i < selectButtons_.Length; i++) {
				row(selectButtons_[i], 0x20000 | i);
			}
		}
		else if (t == 36) {
			int mode = apdat_.save_.ints[27];
			for (int i = 0; i < apdat_.sakusenData_.Length; i++) {
				row(apdat_.sakusenData_[i].name_, 0x20000 | i);
			}
			// The per-member rows appear only in mode 3; ids i * 100 and i * 100 + 1 set select2_
			// through kind 1.
			for (int i = 0; mode == 3 && i < 4; i++) {
				row((select2_ == i * 100 ? "> " : "") + "メンバー" + (i + 1) + " 狙い " + apdat_.sakusenData_[apdat_.save_.ints[29 + i]].name_, 0xC0000 | (i * 100));
				row((select2_ == i * 100 + 1 ? "> " : "") + "メンバー" + (i + 1) + " 戦い方 " + (int)apdat_.save_.ints[33 + i], 0xC0000 | (i * 100 + 1));
			}
			if (mode == 3) {
				row("← 変更", 16);
				row("変更 →", 18);
			}
		}
		else if (t == TYPE_NEW_RESIDENT) {
			row(Name(human_), 0);
		}
		else if (t == TYPE_HONBU_LEVEL_UP) {
			row("ランク" + apdat_.GetRank() + "になりました！", 0);
		}
		// Type 31 already listed its buttons as rows above.
		if (selectButtons_ != null && t != 31) {
			for (int i = 0; i < selectButtons_.Length; i++) {
				row(selectButtons_[i], 0x20000 | i);
			}
		}
		else if (t < 10 || t == TYPE_CONTINUE || t == TYPE_STAMINA_KAIHUKU || t == TYPE_RESIDENT_BOX_KAKUTYOU || t == TYPE_HONBU_LEVEL_UP || t == TYPE_NEW_RESIDENT) {
			GameView.AddTouch(2);
		}
		// DrawRows takes plain arrays, so the two Vectors are copied out in order.
		string[] texts = new string[rows.Size()];
		int[] touches = new int[rows.Size()];
		for (int i = 0; i < texts.Length; i++) {
			texts[i] = (string)rows.ElementAt(i);
			touches[i] = ids.ElementAt(i);
		}
		int[] wnd = DrawFillWindow(g, Title(), 0, 0, 0);
		DrawRows(g, wnd, texts, touches);
	}
}
}
