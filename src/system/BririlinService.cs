using System;
using java.util;
using java.io;
using kairo.unity.util;
using main;
using data;
using game;

namespace system {
/// <summary>
/// The save (one file in env GAME_SAVE_DIR, else the working folder) and the new game; the publisher's analytics
/// and package check are the stand-in system.PublisherService.
/// </summary>
public class BririlinService {
	public const string SAVE_FILE = "save.dat";
	private static BririlinService instance_;
	private static AppData apdat_;
	public void AccessCounter(int id, string name, int value, bool flag) { PublisherService.AccessCounter(id, name, value, flag); }
	public static BririlinService GetInstance()
	{
		if (instance_ == null) {
			instance_ = new BririlinService();
			apdat_ = AppData.GetInstance();
		}
		return instance_;
	}
	public bool IsIllegalPackage() { return PublisherService.IsIllegalPackage(); }
	public bool IsStart() { return PublisherService.IsStart(); }
	/// <summary>
	/// Resets the core data to a new game with a leader fighter, then the state and friend parts; saveNow also saves
	/// the fresh game at once.
	/// </summary>
	public void NewGame(bool saveNow)
	{
		apdat_.save_.Clear();
		foreach (Character c in apdat_.characters_) {
			c.NewGame();
		}
		foreach (MapData m in apdat_.mapData_) {
			m.NewGame();
		}
		foreach (StageItemData item in apdat_.stageItemData_) {
			item.NewGame();
		}
		foreach (HeyaData heya in apdat_.heyaData_) {
			heya.level_ = heya.levelInit_;
		}
		foreach (ZissekiData z in apdat_.zissekiData_) {
			z.count_ = 0;
		}
		apdat_.residents_ = new Vector<Human>();
		apdat_.humans_ = new Vector<Human>();
		// The leader is the first starter until the new-game screen puts the chosen one in its place.
		Human leader = new Human();
		for (int i = apdat_.characters_.Length - 1; i >= 0; i--) {
			if (apdat_.characters_[i].Check(Character.FLAG_INIT_RESIDENT)) {
				leader.characterIndex_ = i;
			}
		}
		leader.InitializeValue();
		apdat_.residents_.AddElement(leader);
		apdat_.humans_.AddElement(leader);
		apdat_.leader_ = leader;
		apdat_.NewGameState();
		apdat_.NewGameFriends();
		if (saveNow) {
			SaveAll();
		}
	}
	public void SaveAll()
	{
		OutputStream os = new OutputStream();
		apdat_.save_.Serialize(os);
		foreach (Character c in apdat_.characters_) {
			c.Serialize(os);
		}
		foreach (MapData m in apdat_.mapData_) {
			m.Serialize(os);
		}
		foreach (StageItemData item in apdat_.stageItemData_) {
			item.Serialize(os);
		}
		foreach (HeyaData heya in apdat_.heyaData_) {
			StreamUtil.WriteInt(os, heya.level_);
		}
		foreach (ZissekiData z in apdat_.zissekiData_) {
			StreamUtil.WriteInt(os, z.count_);
		}
		StreamUtil.WriteInt(os, apdat_.residents_.Size());
		foreach (Human h in apdat_.residents_) {
			h.Serialize(os);
		}
		// A leader sold or fused away still leads (nothing stops it), so it is then written whole.
		int leader = apdat_.residents_.IndexOf(apdat_.leader_);
		StreamUtil.WriteInt(os, leader);
		if (leader < 0) {
			apdat_.leader_.Serialize(os);
		}
		// A borrowed friend's fighter is rebuilt from the friend part's data, and a resident is written once.
		Vector<Human> humans = new Vector<Human>();
		foreach (Human h in apdat_.humans_) {
			if (h.friend_ == null) {
				humans.AddElement(h);
			}
		}
		StreamUtil.WriteInt(os, humans.Size());
		foreach (Human h in humans) {
			int i = apdat_.residents_.IndexOf(h);
			StreamUtil.WriteInt(os, i);
			if (i < 0) {
				h.Serialize(os);
			}
		}
		apdat_.SerializeState(os);
		apdat_.SerializeFriends(os);
		System.IO.File.WriteAllBytes(GetSavePath(), os.ToByteArray());
	}
	/// <summary>
	/// Reads the save back in SaveAll's order; false when there is none (a new game).
	/// </summary>
	public bool Load()
	{
		if (!System.IO.File.Exists(GetSavePath())) {
			return false;
		}
		InputStream stream = new InputStream(System.IO.File.ReadAllBytes(GetSavePath()));
		apdat_.save_.Deserialize(stream);
		foreach (Character c in apdat_.characters_) {
			c.Deserialize(stream);
		}
		foreach (MapData m in apdat_.mapData_) {
			m.Deserialize(stream);
		}
		foreach (StageItemData item in apdat_.stageItemData_) {
			item.Deserialize(stream);
		}
		foreach (HeyaData heya in apdat_.heyaData_) {
			heya.level_ = StreamUtil.ReadInt(stream);
		}
		foreach (ZissekiData z in apdat_.zissekiData_) {
			z.count_ = StreamUtil.ReadInt(stream);
		}
		apdat_.residents_ = new Vector<Human>();
		for (int n = StreamUtil.ReadInt(stream); n > 0; n--) {
			apdat_.residents_.AddElement(ReadHuman(stream));
		}
		int leader = StreamUtil.ReadInt(stream);
		apdat_.leader_ = leader < 0 ? ReadHuman(stream) : apdat_.residents_.ElementAt(leader);
		apdat_.humans_ = new Vector<Human>();
		for (int n = StreamUtil.ReadInt(stream); n > 0; n--) {
			int i = StreamUtil.ReadInt(stream);
			apdat_.humans_.AddElement(i < 0 ? ReadHuman(stream) : apdat_.residents_.ElementAt(i));
		}
		apdat_.DeserializeState(stream);
		apdat_.DeserializeFriends(stream);
		stream.Close();
		return true;
	}
	private static Human ReadHuman(InputStream stream)
	{
		Human h = new Human();
		h.Deserialize(stream);
		return h;
	}
	private static string GetSavePath()
	{
		string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
		return System.IO.Path.Combine(string.IsNullOrEmpty(dir) ? System.IO.Directory.GetCurrentDirectory() : dir, SAVE_FILE);
	}
}
}
