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
	public static AppData apdat_;
	public int characterIndex_;
	public float exp_;
	public bool favorite_;
	public Friend friend_;
	public int id_;
	public int kenkou_;
	public SecureInt level_;
	public Vector<Nouryoku> nouryoku_;
	public int skillIndex_;
	public Vector<Skill> skill_;
	public Character GetCharacter() { throw new NotImplementedException(); }
	public int GetChiryoku(int level = default, bool p1 = default) { throw new NotImplementedException(); }
	public int GetDefence(int level = default, bool p1 = default) { throw new NotImplementedException(); }
	public int GetElement() { throw new NotImplementedException(); }
	public int GetHpMax(int level = default, bool p1 = default) { throw new NotImplementedException(); }
	public int GetMpMax(int level = default, bool p1 = default) { throw new NotImplementedException(); }
	public string GetName() { throw new NotImplementedException(); }
	public int GetPower(int level = default, bool p1 = default) { throw new NotImplementedException(); }
	public int GetSpeed(int level = default, bool p1 = default) { throw new NotImplementedException(); }
	public void InitializeValue() { throw new NotImplementedException(); }
	public void Serialize(OutputStream os) { throw new NotImplementedException(); }
	public void Deserialize(InputStream stream) { throw new NotImplementedException(); }
}
}
