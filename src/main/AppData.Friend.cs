using java.util;
using java.io;
using kairo.unity.util;
using game;
using system.friend;

namespace main {
public partial class AppData {
	public const int FRIEND_LIMIT_NUM = 10;
	// Seconds before a friend taken into battle can be taken again.
	public const int FRIEND_RECAST_SECOND = 3600;
	// The registered friends (Humans whose friend_ is set).
	public Vector friends_ = new Vector();

	public void AddFriend(Human human)
	{
		friends_.AddElement(human);
		if (!MyFriend.GetInstance().friends_.Contains(human.friend_))
		{
			MyFriend.GetInstance().friends_.AddElement(human.friend_);
		}
	}

	/// <summary>
	/// A copy: the lists that screens keep and edit must not change friends_ itself.
	/// </summary>
	public Vector GetResidentFriendList()
	{
		Vector list = new Vector();
		for (int i = 0; i < friends_.Size(); i++)
		{
			list.AddElement(friends_.ElementAt(i));
		}
		return list;
	}

	public int GetFriendLimitNum()
	{
		return FRIEND_LIMIT_NUM + gakkou_.GetBonus(h => h.bonusFriendNum_);
	}

	/// <summary>
	/// Seconds left before the friend can go into battle again, -1 when it can now.
	/// </summary>
	public int GetFriendRecastTime(Friend friend)
	{
		if (friend.used_ == 0)
		{
			return -1;
		}
		long rest = FRIEND_RECAST_SECOND - (GetTimeMillis() - friend.used_) / 1000;
		return rest > 0 ? (int)rest : -1;
	}

	/// <summary>
	/// Registers the player (a new friend id on the first call) or updates the name, rank and
	/// leader on the server, then refreshes the friends known here. Throws when a request fails.
	/// </summary>
	public void RefreshServerInfo()
	{
		MyFriend myFriend = MyFriend.GetInstance();
		Human leader = GetLeader();
		myFriend.id_ = MyFriend.Request("regist\t" + myFriend.id_ + "\t" + myFriend.name_ + "\t" + GetRank() + "\t" + leader.characterIndex_ + "\t" + leader.GetLevel());
		Vector<string> ids = new Vector<string>();
		for (int i = 0; i < myFriend.friends_.Size(); i++)
		{
			ids.AddElement(myFriend.friends_.ElementAt(i).id_);
		}
		myFriend.CgiGetFriendDataList(ids, false);
	}

	public void NewGameFriends()
	{
		friends_ = new Vector();
		MyFriend myFriend = MyFriend.GetInstance();
		myFriend.id_ = "";
		myFriend.name_ = "";
		myFriend.friends_ = new Vector<Friend>();
	}

	/// <summary>
	/// Saves the own id and name and every known friend; the registered ones and the borrowed
	/// friend of the party (which the core save leaves out) as indexes into that list.
	/// </summary>
	public void SerializeFriends(OutputStream os)
	{
		MyFriend myFriend = MyFriend.GetInstance();
		StreamUtil.WriteString(os, myFriend.id_);
		StreamUtil.WriteString(os, myFriend.name_);
		StreamUtil.WriteInt(os, myFriend.friends_.Size());
		for (int i = 0; i < myFriend.friends_.Size(); i++)
		{
			myFriend.friends_.ElementAt(i).Serialize(os);
		}
		StreamUtil.WriteInt(os, friends_.Size());
		for (int i = 0; i < friends_.Size(); i++)
		{
			StreamUtil.WriteInt(os, myFriend.friends_.IndexOf(((Human)friends_.ElementAt(i)).friend_));
		}
		Human borrowed = editResidents_[3];
		StreamUtil.WriteInt(os, borrowed != null ? myFriend.friends_.IndexOf(borrowed.friend_) : -1);
	}

	public void DeserializeFriends(InputStream stream)
	{
		NewGameFriends();
		MyFriend myFriend = MyFriend.GetInstance();
		myFriend.id_ = StreamUtil.ReadString(stream);
		myFriend.name_ = StreamUtil.ReadString(stream);
		int num = StreamUtil.ReadInt(stream);
		for (int i = 0; i < num; i++)
		{
			Friend friend = new Friend();
			friend.Deserialize(stream);
			myFriend.friends_.AddElement(friend);
		}
		num = StreamUtil.ReadInt(stream);
		for (int i = 0; i < num; i++)
		{
			friends_.AddElement(myFriend.friends_.ElementAt(StreamUtil.ReadInt(stream)).GetHuman());
		}
		int borrowed = StreamUtil.ReadInt(stream);
		if (borrowed >= 0)
		{
			editResidents_[3] = myFriend.friends_.ElementAt(borrowed).GetHuman();
			humans_.AddElement(editResidents_[3]);
		}
	}
}
}
