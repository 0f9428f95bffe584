using System;
using java.io;
using kairo.unity.util;
using main;
using data;

namespace game {
// The school: floors of room slots. Built rooms give their bonus times their level (HeyaData.level_, saved
// with the tables).
public class Gakkou {
	private static AppData apdat_;
	public GakkouFloor[] floor_;
	// A new school: floor 0 has empty slots of 1, 1 and 2 cells, floor 1 one locked room (the table's last).
	public Gakkou()
	{
		apdat_ = AppData.GetInstance();
		floor_ = new GakkouFloor[] { new GakkouFloor(new int[] { 1, 1, 2 }), new GakkouFloor(new int[] { 0 }) };
		HeyaData locked = apdat_.heyaData_[apdat_.heyaData_.Length - 1];
		floor_[1].heya_[0].size_ = locked.size_;
		floor_[1].heya_[0].data_ = locked;
	}
	public int GetHeyaCount(int id)
	{
		return GetBonus(h => h.id_ == id ? 1 : 0, false);
	}
	// Fighter medals to build, unlock or level up room id: 100 a cell, times its level plus the copies built.
	public long GetHeyaPrice(int id)
	{
		HeyaData h = apdat_.heyaData_[id];
		return 100L * h.size_ * (h.level_ + GetHeyaCount(id));
	}
	// Sum of f over the built rooms, times each room's level.
	public int GetBonus(Func<HeyaData, int> f, bool byLevel = true)
	{
		int sum = 0;
		foreach (GakkouFloor floor in floor_) {
			foreach (GakkouFloor.Heya heya in floor.heya_) {
				if (heya.enable_) sum += f(heya.data_) * (byLevel ? heya.data_.level_ : 1);
			}
		}
		return sum;
	}
	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteInt(os, floor_.Length);
		foreach (GakkouFloor floor in floor_) {
			StreamUtil.WriteInt(os, floor.heya_.Length);
			foreach (GakkouFloor.Heya heya in floor.heya_) {
				StreamUtil.WriteInt(os, heya.size_);
				StreamUtil.WriteInt(os, heya.data_ != null ? heya.data_.id_ : -1);
				StreamUtil.WriteBoolean(os, heya.enable_);
			}
		}
	}
	public void Deserialize(InputStream stream)
	{
		floor_ = new GakkouFloor[StreamUtil.ReadInt(stream)];
		for (int i = 0; i < floor_.Length; i++) {
			floor_[i] = new GakkouFloor(new int[StreamUtil.ReadInt(stream)]);
			foreach (GakkouFloor.Heya heya in floor_[i].heya_) {
				heya.size_ = StreamUtil.ReadInt(stream);
				int id = StreamUtil.ReadInt(stream);
				heya.data_ = id != -1 ? apdat_.heyaData_[id] : null;
				heya.enable_ = StreamUtil.ReadBoolean(stream);
			}
		}
	}
}
}
