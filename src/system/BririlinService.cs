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

namespace system {
public class BririlinService {
	public void AccessCounter(int p0, string p1, int p2, bool p3) { throw new NotImplementedException(); }
	public static BririlinService GetInstance() { throw new NotImplementedException(); }
	public bool IsIllegalPackage() { throw new NotImplementedException(); }
	public bool IsStart() { throw new NotImplementedException(); }
	public void NewGame(bool p0) { throw new NotImplementedException(); }
	public void SaveAll() { throw new NotImplementedException(); }
}
}
