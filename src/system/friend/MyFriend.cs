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

namespace system.friend {
public class MyFriend {
	public Vector<Friend> friends_;
	public Vector<Friend> CgiGetFriendDataList(Vector<string> ids, bool p1) { throw new NotImplementedException(); }
	public Friend GetFriend(string text) { throw new NotImplementedException(); }
	public string GetFriendID() { throw new NotImplementedException(); }
	public string GetFriendName() { throw new NotImplementedException(); }
	public static MyFriend GetInstance() { throw new NotImplementedException(); }
	public void SetFriendName(string text) { throw new NotImplementedException(); }
}
}
