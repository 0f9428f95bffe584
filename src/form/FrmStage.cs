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
public class FrmStage : MyFormBase {
	public FrmStage(MapData mapData) { throw new NotImplementedException(); }
	public int nokoriSecondFrame_;
	public void AddPopup(int p0, int p1, string p2, int[] p3, int p4, int p5) { throw new NotImplementedException(); }
	public int GetPopupNullLine() { throw new NotImplementedException(); }
	public void TouchReward(Reward p0, bool p1) { throw new NotImplementedException(); }
}
}
