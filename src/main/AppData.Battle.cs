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
	public Vector<Human> battleHumans_;
	public FrmStage frmStage_;
	public StageMap stageMap_;
	public int GetBattleResidentIndex(Human p0) { throw new NotImplementedException(); }
	public Vector<Human> GetBattleResidentList() { throw new NotImplementedException(); }
	public int GetElementAffinity(int p0, int p1) { throw new NotImplementedException(); }
	public SakusenData GetSakusen() { throw new NotImplementedException(); }
}
}
