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

namespace game {
public class StageMap {
	public static readonly int[][] CHARA_POS;
	public Vector ballets_;
	public MapData mapData_;
	public int[][] onHumans_;
	public int rewardMoney_;
	public float rewardResearchPoint_;
	public Vector<Vector<Human>> stageEnemies_;
	public int stageIndex_;
	public int viewW_;
	public int viewX_;
	public bool CheckAttackOtherHuman(Human p0) { throw new NotImplementedException(); }
	public bool CheckDataRange(int p0, int p1) { throw new NotImplementedException(); }
	public bool CheckLot(int p0, int yi) { throw new NotImplementedException(); }
	public Vector<int[]> GetArroundCell(int p0, int p1, int p2) { throw new NotImplementedException(); }
	public Vector<Human> GetAvailableEnemyList() { throw new NotImplementedException(); }
	public int[] GetCellCenter(int p0, int p1) { throw new NotImplementedException(); }
	public int[] GetCellLocation(float x, float y) { throw new NotImplementedException(); }
	public Vector<Human> GetEnemies() { throw new NotImplementedException(); }
	public int[][][] GetRouteMapDFS(int p0, int p1, bool p2) { throw new NotImplementedException(); }
	public float GetStageLeft() { throw new NotImplementedException(); }
	public int GetStageResidentsTotalHPMax() { throw new NotImplementedException(); }
	public int GetStageResidentsTotalMPMax() { throw new NotImplementedException(); }
	public bool IsStageFinish(int stageIndex) { throw new NotImplementedException(); }
	public static void PrintRouteNode(int[][][] chmap) { throw new NotImplementedException(); }
	public void SetStageResidentsTotalHP(int p0) { throw new NotImplementedException(); }
	public void SetStageResidentsTotalMP(int p0) { throw new NotImplementedException(); }
	public void UpdateOnHumans() { throw new NotImplementedException(); }
}
}
