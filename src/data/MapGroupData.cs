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
public class MapGroupData : BaseData {
	public string name_;
	public long syugyouHour_;
	public int syugyouMoney_;
	public int type_;
}
}
