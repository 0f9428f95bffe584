namespace system.friend {
public class FriendData {
	/// <summary>
	/// A name goes to the friend server as one field of a tab-separated row, so control
	/// characters (tabs, line breaks) are refused, and so are characters outside the basic
	/// plane, which the game's fonts cannot draw.
	/// </summary>
	public static bool IsEffectiveRegistName(string text)
	{
		foreach (char c in text)
		{
			if (char.IsControl(c) || char.IsSurrogate(c))
			{
				return false;
			}
		}
		return true;
	}
}
}
