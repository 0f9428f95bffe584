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
public partial class Human {
	public void AddExp(int expGain) { throw new NotImplementedException(); }
	public int GetCost() { throw new NotImplementedException(); }
	public int GetCostMax(int level = default, bool p1 = default) { throw new NotImplementedException(); }
	public int GetGouseiExp(Human human) { throw new NotImplementedException(); }
	public int GetGouseiPrice() { throw new NotImplementedException(); }
	public int GetLevelMax() { throw new NotImplementedException(); }
	public int GetNextExp(int p0) { throw new NotImplementedException(); }
	public int GetPrice() { throw new NotImplementedException(); }
}
}
