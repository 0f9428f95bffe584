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
public class BaseData {
	public int flag_;
	public int id_;
	public bool Check(int flagInitFind) { return (flag_ & flagInitFind) != 0; }
}
}
