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

namespace system.friend.ui {
public class FriendForm : MyFormBase {
	public FriendForm(int p0) { throw new NotImplementedException(); }
}
}
