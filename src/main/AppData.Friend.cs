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
	public Vector friends_;
	public void AddFriend(Human human) { throw new NotImplementedException(); }
	public int GetFriendLimitNum() { throw new NotImplementedException(); }
	public int GetFriendRecastTime(Friend friend) { throw new NotImplementedException(); }
	public Vector GetResidentFriendList() { throw new NotImplementedException(); }
	public void RefreshServerInfo() { throw new NotImplementedException(); }
	public void NewGameFriends() { throw new NotImplementedException(); }
	public void SerializeFriends(OutputStream os) { throw new NotImplementedException(); }
	public void DeserializeFriends(InputStream stream) { throw new NotImplementedException(); }
}
}
