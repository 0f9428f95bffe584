using System;
using java.io;
using kairo.unity.util;
using main;
using data;

namespace game {
// A chest: type 0 holds a fighter, 1 an item, 2 is a video chest; it is gone when its time runs out.
public class Takarabako {
	private static AppData apdat_;
	public int id_;
	public bool new_;
	public int type_;
	private long end_;
	// Seconds left.
	public long second_ { get { return Math.Max(0L, end_ - AppData.GetSecond()); } }
	public Takarabako() { apdat_ = AppData.GetInstance(); }
	public Takarabako(Character character, long second) : this(0, character.id_, second) { }
	public Takarabako(StageItemData item, long second) : this(1, item.id_, second) { }
	private Takarabako(int type, int id, long second) : this()
	{
		type_ = type;
		id_ = id;
		end_ = AppData.GetSecond() + second;
		new_ = true;
	}
	public Character GetCharacter() { return apdat_.characters_[id_]; }
	public StageItemData GetStageItemData() { return apdat_.stageItemData_[id_]; }
	// Tickets to open: 10 per star of the fighter, or of the item's skill or ability.
	public int GetTicket()
	{
		if (type_ == 0) return 10 * GetCharacter().star_;
		StageItemData item = GetStageItemData();
		if (item.type_ == 2) return 10 * apdat_.attackMotionData_[item.skill_].star_;
		if (item.type_ == 3) return 10 * apdat_.nouryokuData_[item.nouryoku_].star_;
		return 10;
	}
	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteInt(os, type_);
		StreamUtil.WriteInt(os, id_);
		StreamUtil.WriteLong(os, end_);
		StreamUtil.WriteBoolean(os, new_);
	}
	public void Deserialize(InputStream stream)
	{
		type_ = StreamUtil.ReadInt(stream);
		id_ = StreamUtil.ReadInt(stream);
		end_ = StreamUtil.ReadLong(stream);
		new_ = StreamUtil.ReadBoolean(stream);
	}
}
}
