using java.lang;
using java.io;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using form;

namespace data {
/// <summary>
/// Columns: id, name, type (1 battle, 2 skill, 3 ability, 5 scripted), element (-1 any), skill (-1 none),
/// nouryoku (-1 none), price, purchaseType (0 money, else tickets), purchaseNew (0/1), charaTypes (who may use it,
/// empty = all), kouka as rows "kouka,value,frame" joined by '&amp;', itemScript, stockInit, flag, explain.
/// The stock and the NEW mark are state, kept in the save.
/// </summary>
public class StageItemData : BaseData {
	public const int KOUKA_KOUKA = 0;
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
	public int[] charaType_;
	public int[][] kouka_;
	public int stockInit_;
	private bool purchaseNewInit_;
	private int stock_;
	public StageItemData(string src) { Load(src); }
	public void Load(string src)
	{
		int idx = 0;
		string[] s = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(s[idx++]);
		name_ = s[idx++];
		type_ = JInteger.ParseInt(s[idx++]);
		element_ = JInteger.ParseInt(s[idx++]);
		skill_ = JInteger.ParseInt(s[idx++]);
		nouryoku_ = JInteger.ParseInt(s[idx++]);
		price_ = JInteger.ParseInt(s[idx++]);
		purchaseType_ = JInteger.ParseInt(s[idx++]);
		purchaseNewInit_ = JInteger.ParseInt(s[idx++]) != 0;
		charaType_ = AppData.GetIntArray(s[idx++]);
		kouka_ = AppData.GetInt2Array(s[idx++]);
		itemScript_ = AppData.GetIntArray(s[idx++]);
		stockInit_ = JInteger.ParseInt(s[idx++]);
		flag_ = JInteger.ParseInt(s[idx++]);
		explain_ = s[idx++];
		NewGame();
	}
	public void NewGame()
	{
		stock_ = stockInit_;
		purchaseNew_ = purchaseNewInit_;
	}
	public void AddStock(int count) { stock_ += count; }
	/// <summary>
	/// The shop has already taken the payment: one more in stock, and no form to show.
	/// </summary>
	public SubForm Buy()
	{
		AddStock(1);
		return null;
	}
	public bool CheckItemKouka(int kouka)
	{
		for (int i = 0; i < kouka_.Length; i++) {
			if (kouka_[i][KOUKA_KOUKA] == kouka) {
				return true;
			}
		}
		return false;
	}
	// The item art is missing: nothing to draw beyond the blank placeholder.
	public void Draw(Graphics g, float x, float y, int p3, bool p4) { }
	public int GetStock() { return stock_; }
	public bool IsItemUseCharaType(int type)
	{
		if (charaType_.Length == 0) {
			return true;
		}
		for (int i = 0; i < charaType_.Length; i++) {
			if (charaType_[i] == type) {
				return true;
			}
		}
		return false;
	}
	public void SubStock(int count) { stock_ -= count; }
	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteInt(os, stock_);
		StreamUtil.WriteBoolean(os, purchaseNew_);
	}
	public void Deserialize(InputStream stream)
	{
		stock_ = StreamUtil.ReadInt(stream);
		purchaseNew_ = StreamUtil.ReadBoolean(stream);
	}
}
}
