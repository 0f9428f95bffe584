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
public class NouryokuData : BaseData {
	public int cost_;
	public int money_;
	public string name_;
	public int star_;
	public int type_;
	public int value_;
	public AttackMotionData GetAttackMotionData() { throw new NotImplementedException(); }
	public string GetExcplain() { throw new NotImplementedException(); }
}
}
