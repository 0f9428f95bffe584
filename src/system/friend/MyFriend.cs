using java.util;
using kairo.unity.util;
using kairo.common.cfg;
using kairo.unity.io;

namespace system.friend {
/// <summary>
/// The player's side of the friend server: the own friend id and name, and every friend known on
/// this device (registered friends, helpers fetched online and friends looked up by id).
/// </summary>
public class MyFriend {
	private static readonly MyFriend instance_ = new MyFriend();
	public Vector<Friend> friends_ = new Vector<Friend>();
	public string id_ = "";
	public string name_ = "";

	public static MyFriend GetInstance()
	{
		return instance_;
	}

	public string GetFriendID()
	{
		return id_;
	}

	public string GetFriendName()
	{
		return name_;
	}

	public void SetFriendName(string text)
	{
		name_ = text;
	}

	/// <summary>
	/// A friend already known on this device; no server request.
	/// </summary>
	public Friend GetFriend(string text)
	{
		for (int i = 0; i < friends_.Size(); i++)
		{
			if (friends_.ElementAt(i).id_.Equals(text))
			{
				return friends_.ElementAt(i);
			}
		}
		return null;
	}

	/// <summary>
	/// Asks the server for the players with these ids; unknown ids are left out. A player already
	/// known here keeps its Friend (and Human), only refreshed. The caller decides whether to keep
	/// the new ones in friends_. Throws when the request fails (Http.PopErrorText tells why).
	/// </summary>
	public Vector<Friend> CgiGetFriendDataList(Vector<string> ids, bool p1)
	{
		string list = "";
		for (int i = 0; i < ids.Size(); i++)
		{
			list += (i > 0 ? "," : "") + ids.ElementAt(i);
		}
		return ReadFriends(Request("get\t" + list));
	}

	/// <summary>
	/// Fetches the helpers online now into friends_.
	/// </summary>
	public void CgiGetOnlineFriendList()
	{
		Vector<Friend> found = ReadFriends(Request("online\t" + id_));
		for (int i = 0; i < found.Size(); i++)
		{
			if (!friends_.Contains(found.ElementAt(i)))
			{
				friends_.AddElement(found.ElementAt(i));
			}
		}
	}

	public static string Request(string body)
	{
		string answer = Http.Post(Config.URL_FRIEND, body);
		if (answer == null)
		{
			throw new System.IO.IOException("friend server");
		}
		return answer;
	}

	private Vector<Friend> ReadFriends(string answer)
	{
		Vector<Friend> found = new Vector<Friend>();
		string[] rows = StringUtil.Split(answer, "\n");
		for (int i = 0; i < rows.Length; i++)
		{
			if (rows[i].Length == 0)
			{
				continue;
			}
			Friend friend = GetFriend(StringUtil.Split(rows[i], "\t")[0]);
			if (friend == null)
			{
				friend = new Friend();
			}
			friend.Set(rows[i]);
			found.AddElement(friend);
		}
		return found;
	}
}
}
