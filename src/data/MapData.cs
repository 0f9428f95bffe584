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
public class MapData : BaseData {
	public bool clearHard_;
	public bool clearVeryHard_;
	public bool clear_;
	public int level_;
	public int sakusen_;
	public int second_;
	public int type_;
	public long waitSecond_;
	public void ChangeState(int p0) { throw new NotImplementedException(); }
	public int GetExp(int p0) { throw new NotImplementedException(); }
	public MapGroupData GetMapGroupData() { throw new NotImplementedException(); }
	public int GetStamina() { throw new NotImplementedException(); }
}
}
