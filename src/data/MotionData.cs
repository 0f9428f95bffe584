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
/// <summary>
/// Columns: id, name, near attacks, far attacks; each list is rows "weight,attackId" joined by '&amp;'.
/// </summary>
public class MotionData : BaseData {
	public int[][] attackMotionFar_;
	public int[][] attackMotion_;
	public string name_;
	public MotionData(string src) { Load(src); }
	public void Load(string src)
	{
		int idx = 0;
		string[] s = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(s[idx++]);
		name_ = s[idx++];
		attackMotion_ = AppData.GetInt2Array(s[idx++]);
		attackMotionFar_ = AppData.GetInt2Array(s[idx++]);
	}
}
}
