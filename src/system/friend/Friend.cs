using java.lang;
using java.io;
using kairo.unity.util;
using game;

namespace system.friend {
/// <summary>
/// Another player as the friend server knows them. The leader they lend is built once, so the
/// friend and the party, friend and helper lists all hold the same Human.
/// </summary>
public class Friend {
	public string id_ = "";
	public string name_ = "";
	public SecureInt flag_ = new SecureInt(0);
	public SecureInt rank_ = new SecureInt(1);
	public int login_;
	public int chara_;
	public int level_;
	// When this friend last went into battle (milliseconds); 0 = never. The recast counts from it.
	public long used_;
	private Human human_;

	/// <summary>
	/// Fills the friend from a server row: id, name, rank, last login (Unix seconds), leader
	/// character, leader level.
	/// </summary>
	public void Set(string row)
	{
		string[] cols = StringUtil.Split(row, "\t");
		id_ = cols[0];
		name_ = cols[1];
		rank_ = new SecureInt(JInteger.ParseInt(cols[2]));
		login_ = JInteger.ParseInt(cols[3]);
		chara_ = JInteger.ParseInt(cols[4]);
		level_ = JInteger.ParseInt(cols[5]);
	}

	public Human GetHuman()
	{
		if (human_ == null)
		{
			human_ = new Human();
			human_.characterIndex_ = chara_;
			human_.InitializeValue();
			human_.level_ = new SecureInt(level_);
			human_.friend_ = this;
			// Friend ids are numbers far above the player's own fighter ids.
			human_.id_ = JInteger.ParseInt(id_);
		}
		return human_;
	}

	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteString(os, id_);
		StreamUtil.WriteString(os, name_);
		StreamUtil.WriteInt(os, flag_.Get());
		StreamUtil.WriteInt(os, rank_.Get());
		StreamUtil.WriteInt(os, login_);
		StreamUtil.WriteInt(os, chara_);
		StreamUtil.WriteInt(os, level_);
		StreamUtil.WriteLong(os, used_);
	}

	public void Deserialize(InputStream stream)
	{
		id_ = StreamUtil.ReadString(stream);
		name_ = StreamUtil.ReadString(stream);
		flag_ = new SecureInt(StreamUtil.ReadInt(stream));
		rank_ = new SecureInt(StreamUtil.ReadInt(stream));
		login_ = StreamUtil.ReadInt(stream);
		chara_ = StreamUtil.ReadInt(stream);
		level_ = StreamUtil.ReadInt(stream);
		used_ = StreamUtil.ReadLong(stream);
	}
}
}
