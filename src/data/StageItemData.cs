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
public class StageItemData : BaseData {
	public int element_;
	public string explain_;
	public int[] itemScript_;
	public string name_;
	public int nouryoku_;
	public int price_;
	public bool purchaseNew_;
	public int purchaseType_;
	public int skill_;
	public int type_;
	public void AddStock(int p0) { throw new NotImplementedException(); }
	public SubForm Buy() { throw new NotImplementedException(); }
	public bool CheckItemKouka(int p0) { throw new NotImplementedException(); }
	public void Draw(Graphics g, float p1, float p2, int p3, bool p4) { throw new NotImplementedException(); }
	public int GetStock() { throw new NotImplementedException(); }
	public bool IsItemUseCharaType(int type) { throw new NotImplementedException(); }
	public void SubStock(int p0) { throw new NotImplementedException(); }
}
}
