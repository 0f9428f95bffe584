using System;
using java.lang;
using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using data;
using game;

namespace main {
public partial class AppData {
	public const int COLOR_AQUA = 0x00FFFF;
	public const int COLOR_BLACK = 0x000000;
	public const int COLOR_BLUE = 0x0000FF;
	public const int COLOR_GRAY = 0x808080;
	public const int COLOR_WHITE = 0xFFFFFF;
	public const string NUM_MUL = "x";
	public const string NUM_PLUS = "+";
	// Per body size: the cells around a target's anchor from which a melee attacker can hit it (size 3 is also the
	// "wide" ring), and the cells a body covers around its own anchor.
	public static readonly int[][][] ATK_LOCATION = {
		new int[][] { new[] {-1,0}, new[] {1,0}, new[] {-1,-1}, new[] {1,-1}, new[] {-1,1}, new[] {1,1} },
		new int[][] { new[] {-1,0}, new[] {1,0}, new[] {-1,-1}, new[] {1,-1}, new[] {-1,1}, new[] {1,1} },
		new int[][] { new[] {-1,0}, new[] {2,0}, new[] {-1,-1}, new[] {2,-1}, new[] {-1,1}, new[] {2,1} },
		new int[][] { new[] {-2,0}, new[] {2,0}, new[] {-2,-1}, new[] {2,-1}, new[] {-2,1}, new[] {2,1}, new[] {-2,-2}, new[] {2,-2} },
	};
	public static readonly int[][][] BODY_CELL_LOCATION = {
		new int[][] { new[] {0,0} },
		new int[][] { new[] {0,0} },
		new int[][] { new[] {0,0}, new[] {1,0} },
		new int[][] { new[] {0,0}, new[] {-1,0}, new[] {1,0}, new[] {0,-1}, new[] {-1,-1}, new[] {1,-1} },
	};
	// Recycle exchanges: by tab (a fighter for skill items, a skill item for ability items, an ability item for fighters)
	// what it costs, by shop (4 of them) the count.
	public static readonly string[] RECYCLE_KOUKAN_TERM_STRING = { "スキルアイテム<0>個と交換", "能力アイテム<0>個と交換", "ファイター<0>体と交換" };
	public static readonly int[] RECYCLE_KOUKAN_TERM_VALUE = { 3, 5, 10, 15 };
	public AttackMotionData[] attackMotionData_;
	public Character[] characters_;
	public EventData[] eventData_;
	public HeyaData[] heyaData_;
	public KoseiData[] koseiData_;
	public MapData[] mapData_;
	public MapGroupData[] mapgroupData_;
	public MotionData[] motionData_;
	public NouryokuData[] nouryokuData_;
	public ResourceManager resBG_;
	public ResourceManager resBody_;
	public ResourceManager resCom_;
	public ResourceManager resGakkou_;
	public ResourceManager resGame_;
	public ResourceManager resInterface_;
	public ResourceManager resNum_;
	public Vector<Human> residents_;
	public SakusenData[] sakusenData_;
	public SaveData save_;
	// Soft key labels by label id: 3 back, 30 home, 32 sort.
	public static string[] softLabels_ = MakeSoftLabels();
	public StageItemData[] stageItemData_;
	public ZissekiData[] zissekiData_;
	public Human leader_;
	private static AppData instance_;
	private static readonly System.Random random_ = new System.Random();
	private static readonly System.Random random4battle_ = new System.Random();
	public static int Clamp(float value, int minValue, int maxValue) { return (int)System.Math.Min(System.Math.Max(value, minValue), maxValue); }
	public static int ClampMax(int value, int maxValue) { return System.Math.Min(value, maxValue); }
	public static int ClampMin(int value, int minValue) { return System.Math.Max(value, minValue); }
	public static int GetDate(long millis) { return DateTimeOffset.FromUnixTimeMilliseconds(millis).LocalDateTime.Day; }
	/// <summary>
	/// The instance is published before the tables load, because loading rows (Character.Load...) asks for it.
	/// </summary>
	public static AppData GetInstance()
	{
		if (instance_ == null) {
			instance_ = new AppData();
			instance_.Load();
		}
		return instance_;
	}
	/// <summary>
	/// "a,b,c&amp;d,e,f" gives {{a,b,c},{d,e,f}}; an empty cell gives no rows.
	/// </summary>
	public static int[][] GetInt2Array(string cell)
	{
		if (cell.Length == 0) {
			return new int[0][];
		}
		string[] rows = StringUtil.Split(cell, "&");
		int[][] ary = new int[rows.Length][];
		for (int i = 0; i < rows.Length; i++) {
			ary[i] = GetIntArray(rows[i]);
		}
		return ary;
	}
	public static int[] GetIntArray(string cell)
	{
		if (cell.Length == 0) {
			return new int[0];
		}
		string[] s = StringUtil.Split(cell, ",");
		int[] ary = new int[s.Length];
		for (int i = 0; i < s.Length; i++) {
			ary[i] = JInteger.ParseInt(s[i]);
		}
		return ary;
	}
	public Human GetLeader() { return leader_; }
	public static int GetMonth(long millis) { return DateTimeOffset.FromUnixTimeMilliseconds(millis).LocalDateTime.Month; }
	/// <summary>
	/// A bounce: 0 at frame 0 and at total, height half-way.
	/// </summary>
	public static float GetParabolaValue(float height, int total, int frame)
	{
		if (total <= 0) {
			return 0;
		}
		return 4f * height * frame * (total - frame) / ((float)total * total);
	}
	public static long GetTimeMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
	public static int Random(int n) { return n <= 0 ? 0 : random_.Next(n); }
	// Target and escape-cell picks call this on lists that may be empty.
	public static int Random4battle(int n, Human human = default) { return n <= 0 ? 0 : random4battle_.Next(n); }
	public Vector<Human> humans_;
	public Human GetHuman(int id)
	{
		if (id == -1) {
			return null;
		}
		foreach (Human h in residents_) {
			if (h.id_ == id) {
				return h;
			}
		}
		foreach (Human h in humans_) {
			if (h.id_ == id) {
				return h;
			}
		}
		return null;
	}
	private static string[] MakeSoftLabels()
	{
		string[] labels = new string[33];
		labels[0] = "";
		labels[3] = "戻る";
		labels[30] = "ホーム";
		labels[32] = "並替";
		return labels;
	}
	private void Load()
	{
		resBG_ = new ResourceManager();
		resBody_ = new ResourceManager();
		resCom_ = new ResourceManager();
		resGakkou_ = new ResourceManager();
		resGame_ = new ResourceManager();
		resInterface_ = new ResourceManager();
		resNum_ = new ResourceManager();
		save_ = new SaveData();
		residents_ = new Vector<Human>();
		humans_ = new Vector<Human>();
		EventData.LoadStringTable(System.IO.File.ReadAllText(ResPath("strings.txt")));
		attackMotionData_ = LoadTable("attack_motion.tsv", (no, s) => new AttackMotionData(s));
		motionData_ = LoadTable("motion.tsv", (no, s) => new MotionData(s));
		nouryokuData_ = LoadTable("nouryoku.tsv", (no, s) => new NouryokuData(s));
		koseiData_ = LoadTable("kosei.tsv", (no, s) => new KoseiData(s));
		characters_ = LoadTable("character.tsv", (no, s) => new Character(no, s));
		eventData_ = LoadTable("event.tsv", (no, s) => new EventData(s));
		stageItemData_ = LoadTable("stage_item.tsv", (no, s) => new StageItemData(s));
		heyaData_ = LoadTable("heya.tsv", (no, s) => new HeyaData(s));
		mapgroupData_ = LoadTable("map_group.tsv", (no, s) => new MapGroupData(s));
		mapData_ = LoadTable("map.tsv", (no, s) => new MapData(s));
		sakusenData_ = LoadTable("sakusen.tsv", (no, s) => new SakusenData(s));
		zissekiData_ = LoadTable("zisseki.tsv", (no, s) => new ZissekiData(s));
	}
	private static string ResPath(string name) { return System.IO.Path.Combine(AppContext.BaseDirectory, "res", name); }
	/// <summary>
	/// Each row lands at the index of its id (callers index the tables by id); the tables number their rows from 0
	/// without gaps.
	/// </summary>
	private static T[] LoadTable<T>(string name, Func<int, string, T> make) where T : BaseData
	{
		Vector<T> rows = new Vector<T>();
		int size = 0;
		foreach (string line in System.IO.File.ReadAllLines(ResPath(name))) {
			if (line.Length == 0 || line.StartsWith("#")) {
				continue;
			}
			T data = make(rows.Size(), line);
			rows.AddElement(data);
			size = System.Math.Max(size, data.id_ + 1);
		}
		T[] table = new T[size];
		foreach (T data in rows) {
			table[data.id_] = data;
		}
		return table;
	}
}
}
