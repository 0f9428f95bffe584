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

namespace data {
public class ZissekiData : BaseData {
	public static readonly string[] TYPE_NAME;
	public int count_;
	public int[][] execScript_;
	public int pointType_;
	public int point_;
	public int[][] termScript_;
	public int type_;
	public string GetGenzaiText() { throw new NotImplementedException(); }
	public string GetName() { throw new NotImplementedException(); }
	public string GetTermText() { throw new NotImplementedException(); }
	public bool IsTassei() { throw new NotImplementedException(); }
}
}
