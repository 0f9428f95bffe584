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
public class Syugyou {
	public bool enable_;
	public int[] exp_;
	public int[] lvUpFrame_;
	public MapGroupData mapgroup_;
	public Vector<int[]> residentData_;
	public Vector<Human> residents_;
	public Vector<Reward> rewards_;
	public void Draw(Graphics g, int x, int y, int p3, int p4, bool p5) { throw new NotImplementedException(); }
	public int GetOpenCost() { throw new NotImplementedException(); }
	public bool IsFinish() { throw new NotImplementedException(); }
	public bool IsResultFinish() { throw new NotImplementedException(); }
	public void Reset() { throw new NotImplementedException(); }
	public void ResultUpdate() { throw new NotImplementedException(); }
	public void Setup(MapGroupData p0, Vector ary1) { throw new NotImplementedException(); }
}
}
