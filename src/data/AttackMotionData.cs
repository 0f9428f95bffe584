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
public class AttackMotionData : BaseData {
	public int balletCellNum_;
	public string explain_;
	public int mp_;
	public string name_;
	public int seb_;
	public int star_;
	public int type_;
	public int GetFrame() { throw new NotImplementedException(); }
	public int GetValue() { throw new NotImplementedException(); }
}
}
