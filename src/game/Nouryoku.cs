/*
 * Holds one nouryoku entry of a unit by id, with its equip_ and enable_ flags. Name, cost and the
 * other data are looked up in apdat_.nouryokuData_ by that id.
 */
using java.io;
using java.util;
using kairo.unity.util;
using main;
namespace game {
public class Nouryoku {
	/// <summary>
	/// Shared AppData, cached by whichever constructor runs first.
	/// </summary>
	private static AppData apdat_;
	public int nouryokuId_;
	public bool equip_;
	public bool enable_;
	public Nouryoku()
	{
		if (apdat_ == null) {
			apdat_ = AppData.GetInstance();
		}
	}
	public Nouryoku (data.NouryokuData data, bool enable=false) {
		if (apdat_ == null) {
			apdat_ = AppData.GetInstance();
		}
		nouryokuId_ = data.id_;
		equip_ = false;
		enable_ = enable;
	}
	/// <summary>
	/// Writes the id, equip_ and enable_ in the order Deserialize reads them back.
	/// </summary>
	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteInt(os, nouryokuId_);
		StreamUtil.WriteBoolean(os, equip_);
		StreamUtil.WriteBoolean(os, enable_);
	}
	public void Deserialize(InputStream stream)
	{
		nouryokuId_ = StreamUtil.ReadInt(stream);
		equip_ = StreamUtil.ReadBoolean(stream);
		enable_ = StreamUtil.ReadBoolean(stream);
	}
	public void Equip()
	{
		equip_ = true;
	}
	public void UnEquip()
	{
		equip_ = false;
	}
	public bool IsEquip()
	{
		return equip_;
	}
	public data.NouryokuData GetData()
	{
		return apdat_.nouryokuData_[nouryokuId_];
	}
	public string GetName()
	{
		return apdat_.nouryokuData_[nouryokuId_].name_;
	}
	public int GetCost()
	{
		return apdat_.nouryokuData_[nouryokuId_].cost_;
	}
}
}
