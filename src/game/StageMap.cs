using System;
using java.lang;
using java.util;
using kairo.unity.util;
using main;
using data;

namespace game {
/// <summary>
/// The battle ground: one section of 12 x 5 cells (20 x 10 px, from y 120) per wave, laid side by
/// side. Only the current wave's section is the lot the fighters may use.
/// </summary>
public class StageMap {
	public const int CELL_W = 20;
	public const int CELL_H = 10;
	public const int CELL_TOP = 120;
	public const int SECTION_CELLS = 12;
	public const int ROWS = 5;
	// Party slot offsets from the section's left edge and y 123 (the continue screen uses them too).
	public static readonly int[][] CHARA_POS = { new int[] { 70, 5 }, new int[] { 45, 15 }, new int[] { 70, 25 }, new int[] { 45, 35 } };
	private static AppData apdat_;
	private static Vector<int[]> stageTable_;
	public Vector ballets_ = new Vector();
	public MapData mapData_;
	public int[][] onHumans_;
	// The fighter whose think step is running: neither its own body cells nor a body over its cell block its route.
	public Human routeHuman_;
	public int rewardMoney_;
	public float rewardResearchPoint_;
	public Vector<Vector<Human>> stageEnemies_ = new Vector<Vector<Human>>();
	public int stageIndex_;
	public int viewW_ = 240;
	public int viewX_;
	public int totalHp_;
	public int totalMp_;

	/// <summary>
	/// Builds the waves of res/stage.txt rows for this map: map id, wave, character id, level,
	/// cell x within the wave's section, cell y.
	/// </summary>
	public StageMap(MapData mapData)
	{
		apdat_ = AppData.GetInstance();
		mapData_ = mapData;
		if (stageTable_ == null) {
			stageTable_ = new Vector<int[]>();
			foreach (string line in System.IO.File.ReadAllLines(AppContext.BaseDirectory + "res/stage.txt")) {
				if (line.Length > 0 && !line.StartsWith("#")) {
					stageTable_.AddElement(Load(line));
				}
			}
		}
		foreach (int[] row in stageTable_) {
			if (row[0] != mapData.id_) {
				continue;
			}
			while (stageEnemies_.Size() <= row[1]) {
				stageEnemies_.AddElement(new Vector<Human>());
			}
			Human h = new Human();
			h.characterIndex_ = row[2];
			h.InitializeValue();
			h.level_ = (SecureInt)row[3];
			h.hp_ = h.GetHpMax();
			h.type_ = 1;
			h.id_ = -1 - stageTable_.IndexOf(row);
			h.stageIndex_ = row[1];
			h.dir_ = -1;
			int[] c = GetCellCenter(row[1] * SECTION_CELLS + row[4], row[5]);
			h.x_ = c[0];
			h.y_ = c[1];
			h.ChangeState(Human.STATE_ENTER);
			stageEnemies_.ElementAt(row[1]).AddElement(h);
		}
		onHumans_ = new int[ROWS][];
		for (int y = 0; y < ROWS; y++) {
			onHumans_[y] = new int[stageEnemies_.Size() * SECTION_CELLS];
		}
	}
	public static int[] Load(string src)
	{
		string[] cols = StringUtil.Split(src, "\t");
		int[] row = new int[cols.Length];
		for (int i = 0; i < cols.Length; i++) {
			row[i] = JInteger.ParseInt(cols[i]);
		}
		return row;
	}
	public int[] GetCellLocation(float x, float y)
	{
		return new int[] { (int)Math.Floor(x / CELL_W), (int)Math.Floor((y - CELL_TOP) / CELL_H) };
	}
	public int[] GetCellCenter(int xi, int yi)
	{
		return new int[] { xi * CELL_W + CELL_W / 2, CELL_TOP + yi * CELL_H + CELL_H / 2 };
	}
	public bool CheckDataRange(int xi, int yi)
	{
		return yi >= 0 && yi < onHumans_.Length && xi >= 0 && xi < onHumans_[0].Length;
	}
	public bool CheckLot(int xi, int yi)
	{
		return CheckDataRange(xi, yi) && xi >= stageIndex_ * SECTION_CELLS && xi < (stageIndex_ + 1) * SECTION_CELLS;
	}
	public float GetStageLeft()
	{
		return stageIndex_ * SECTION_CELLS * CELL_W;
	}
	public bool IsStageFinish(int stageIndex)
	{
		Vector<Human> list = stageEnemies_.ElementAt(stageIndex);
		for (int i = 0; i < list.Size(); i++) {
			if (list.ElementAt(i).GetHp() > 0) {
				return false;
			}
		}
		return true;
	}
	public Vector<Human> GetEnemies()
	{
		return stageEnemies_.ElementAt(stageIndex_);
	}
	public Vector<Human> GetAvailableEnemyList()
	{
		Vector<Human> list = new Vector<Human>();
		foreach (Human h in GetEnemies()) {
			if (h.GetHp() > 0 && !BitUtil.Check(h.flag_, Human.FLAG_APPEAR_STAGE)) {
				list.AddElement(h);
			}
		}
		return list;
	}
	/// <summary>
	/// True while an opponent is swinging at h.
	/// </summary>
	public bool CheckAttackOtherHuman(Human h)
	{
		foreach (Human o in apdat_.battleHumans_) {
			if (o.type_ != h.type_ && o.target_ == h && o.IsAttackState()) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Rings 1..n around the cell, nearest ring first, each row by row.
	/// </summary>
	public Vector<int[]> GetArroundCell(int xi, int yi, int n)
	{
		Vector<int[]> cells = new Vector<int[]>();
		for (int r = 1; r <= n; r++) {
			for (int dy = -r; dy <= r; dy++) {
				for (int dx = -r; dx <= r; dx++) {
					if (System.Math.Max(System.Math.Abs(dx), System.Math.Abs(dy)) == r) {
						cells.AddElement(new int[] { xi + dx, yi + dy });
					}
				}
			}
		}
		return cells;
	}
	/// <summary>
	/// Counts, per cell, the body cells of the live fighters standing on the lot, but for those of
	/// any body over skip's cell (skip's own among them).
	/// </summary>
	public void UpdateOnHumans(Human skip = null)
	{
		for (int y = 0; y < onHumans_.Length; y++) {
			Array.Clear(onHumans_[y], 0, onHumans_[y].Length);
		}
		int[] s = skip == null ? null : GetCellLocation(skip.x_, skip.y_);
		foreach (Human h in apdat_.battleHumans_) {
			if (!h.Visible() || h.GetHp() <= 0) {
				continue;
			}
			int[] c = GetCellLocation(h.x_, h.y_);
			int[][] body = AppData.BODY_CELL_LOCATION[h.GetCharacter().bodySize_];
			// so that skip can walk out from under it (every body holds its own cell)
			if (s != null && Array.Exists(body, b => c[0] + b[0] == s[0] && c[1] + b[1] == s[1])) {
				continue;
			}
			foreach (int[] b in body) {
				if (CheckDataRange(c[0] + b[0], c[1] + b[1])) {
					onHumans_[c[1] + b[1]][c[0] + b[0]]++;
				}
			}
		}
	}
	/// <summary>
	/// Breadth-first step counts to (tx, ty) over the lot, [y][x][0], int.MaxValue where it cannot
	/// be reached. Unless ignoreHumans, a cell another fighter occupies ([1] = 1) gets a count but
	/// leads nowhere, so a route never passes another fighter.
	/// </summary>
	public int[][][] GetRouteMapDFS(int tx, int ty, bool ignoreHumans)
	{
		if (!ignoreHumans) {
			UpdateOnHumans(routeHuman_);
		}
		int[][][] map = new int[onHumans_.Length][][];
		for (int y = 0; y < map.Length; y++) {
			map[y] = new int[onHumans_[y].Length][];
			for (int x = 0; x < map[y].Length; x++) {
				map[y][x] = new int[] { int.MaxValue, !ignoreHumans && onHumans_[y][x] > 0 ? 1 : 0 };
			}
		}
		if (!CheckLot(tx, ty)) {
			return map;
		}
		map[ty][tx][0] = 0;
		Vector<int[]> queue = new Vector<int[]>();
		queue.AddElement(new int[] { tx, ty });
		for (int q = 0; q < queue.Size(); q++) {
			int[] c = queue.ElementAt(q);
			if (map[c[1]][c[0]][1] == 1 && map[c[1]][c[0]][0] != 0) {
				continue;
			}
			for (int d = 0; d < 4; d++) {
				int x = c[0] + (d == 0 ? 1 : d == 1 ? -1 : 0);
				int y = c[1] + (d == 2 ? 1 : d == 3 ? -1 : 0);
				if (CheckLot(x, y) && map[y][x][0] == int.MaxValue) {
					map[y][x][0] = map[c[1]][c[0]][0] + 1;
					queue.AddElement(new int[] { x, y });
				}
			}
		}
		return map;
	}
	public static void PrintRouteNode(int[][][] chmap)
	{
		for (int y = 0; y < chmap.Length; y++) {
			string s = "";
			for (int x = 0; x < chmap[y].Length; x++) {
				s += chmap[y][x][0] == int.MaxValue ? " #" : " " + chmap[y][x][0];
			}
			Log.Info(s);
		}
	}
	public int GetStageResidentsTotalHPMax()
	{
		int v = 0;
		foreach (Human h in apdat_.GetBattleResidentList()) {
			v += h.GetHpMax();
		}
		return v;
	}
	public int GetStageResidentsTotalMPMax()
	{
		int v = 0;
		foreach (Human h in apdat_.GetBattleResidentList()) {
			v += h.GetMpMax();
		}
		return v;
	}
	public void SetStageResidentsTotalHP(int hp)
	{
		totalHp_ = hp;
	}
	public void SetStageResidentsTotalMP(int mp)
	{
		totalMp_ = mp;
	}
}
}
