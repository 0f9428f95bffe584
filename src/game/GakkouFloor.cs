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
public class GakkouFloor {
	public GakkouFloor.Heya[] heya_;
	public class Heya {
		public HeyaData data_;
		public bool enable_;
	}
}
}
