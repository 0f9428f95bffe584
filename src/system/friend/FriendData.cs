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
public class FriendData {
	/// <summary>
	/// A name goes to the friend server as one field of a tab-separated row, so control
	/// characters (tabs, line breaks) are refused, and so are characters outside the basic
	/// plane, which the game's fonts cannot draw.
	/// </summary>
	public static bool IsEffectiveRegistName(string text)
	{
		foreach (char c in text)
		{
			if (char.IsControl(c) || char.IsSurrogate(c))
			{
				return false;
			}
		}
		return true;
	}
}
}
