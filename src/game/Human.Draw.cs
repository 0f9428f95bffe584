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
	// The fighter's body sprite bodySeb at frame p4, feet at p1, p2.
	public void DrawHuman(Graphics g, int p1, int p2, int bodySeb, int p4) {
		GetCharacter().Draw(g, p1, p2, 0, bodySeb, p4);
	}
}
}
