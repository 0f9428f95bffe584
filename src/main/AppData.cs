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
	public const int COLOR_AQUA = 0x00FFFF;
	public const int COLOR_BLACK = 0x000000;
	public const int COLOR_BLUE = 0x0000FF;
	public const int COLOR_GRAY = 0x808080;
	public const int COLOR_WHITE = 0xFFFFFF;
	public const string NUM_MUL = "x";
	public const string NUM_PLUS = "+";
	public static readonly int[][][] ATK_LOCATION;
	public static readonly int[][][] BODY_CELL_LOCATION;
	public static readonly string[] RECYCLE_KOUKAN_TERM_STRING;
	public static readonly int[] RECYCLE_KOUKAN_TERM_VALUE;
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
	public static string[] softLabels_;
	public StageItemData[] stageItemData_;
	public static int Clamp(float p0, int p1, int p2) { throw new NotImplementedException(); }
	public static int ClampMax(int p0, int maxValue) { throw new NotImplementedException(); }
	public static int ClampMin(int p0, int p1) { throw new NotImplementedException(); }
	public static int GetDate(long p0) { throw new NotImplementedException(); }
	public static AppData GetInstance() { throw new NotImplementedException(); }
	public static int[][] GetInt2Array(string p0) { throw new NotImplementedException(); }
	public static int[] GetIntArray(string p0) { throw new NotImplementedException(); }
	public Human GetLeader() { throw new NotImplementedException(); }
	public static int GetMonth(long p0) { throw new NotImplementedException(); }
	public static float GetParabolaValue(float p0, int p1, int p2) { throw new NotImplementedException(); }
	public static long GetTimeMillis() { throw new NotImplementedException(); }
	public static int Random(int p0) { throw new NotImplementedException(); }
	public static int Random4battle(int p0, Human p1 = default) { throw new NotImplementedException(); }
	public Vector<Human> humans_;
	public Human GetHuman(int p0) { throw new NotImplementedException(); }
}
}
