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
/// Columns: id, type (0 normal, 1 daily, 2 limited time), name, term script, exec script, pointType (0 tickets,
/// 1 fighter medals, else the exec script runs), point. Scripts as EventData's: "cmd,target,value&amp;...".
/// count_ (times claimed) is the state kept in the save.
/// </summary>
public class ZissekiData : BaseData {
	public static readonly string[] TYPE_NAME = { "通常", "デイリー", "期間限定" };
	public int count_;
	public int[][] execScript_;
	public int pointType_;
	public int point_;
	public int[][] termScript_;
	public int type_;
	public string name_;
	public ZissekiData(string src) { Load(src); }
	public void Load(string src)
	{
		int idx = 0;
		string[] s = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(s[idx++]);
		type_ = JInteger.ParseInt(s[idx++]);
		name_ = s[idx++];
		termScript_ = EventData.ReadScript(s[idx++]);
		execScript_ = EventData.ReadScript(s[idx++]);
		pointType_ = JInteger.ParseInt(s[idx++]);
		point_ = JInteger.ParseInt(s[idx++]);
	}
	public string GetGenzaiText() { throw new NotImplementedException(); }
	public string GetName() { return name_; }
	public string GetTermText() { throw new NotImplementedException(); }
	public bool IsTassei() { throw new NotImplementedException(); }
}
}
