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
public class Takarabako {
	public int id_;
	public bool new_;
	public long second_;
	public int type_;
	public Takarabako(Character p0, long p1) { throw new NotImplementedException(); }
	public Takarabako(StageItemData p0, long p1) { throw new NotImplementedException(); }
	public Character GetCharacter() { throw new NotImplementedException(); }
	public StageItemData GetStageItemData() { throw new NotImplementedException(); }
	public int GetTicket() { throw new NotImplementedException(); }
}
}
