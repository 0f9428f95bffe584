using java.util;
using java.io;
using kairo.unity.util;
using main;
using data;
using system.friend;

namespace game {
public partial class Human {
	public static AppData apdat_ = AppData.GetInstance();
	public int characterIndex_;
	public float exp_;
	public bool favorite_;
	public Friend friend_;
	public int id_;
	public int kenkou_;
	public SecureInt level_;
	public Vector<Nouryoku> nouryoku_;
	public int skillIndex_;
	public Vector<Skill> skill_;
	// Own fighters are numbered from 1; a loaded save moves the next number past the ids it holds.
	private static int nextId_ = 1;
	public Character GetCharacter() { return apdat_.characters_[characterIndex_]; }
	// With useLevel set the stat is read at the given level (the level-up screens); otherwise at the fighter's own.
	public int GetChiryoku(int level = default, bool useLevel = default) { return GetCharacter().GetChiryoku(useLevel ? level : GetLevel()); }
	public int GetDefence(int level = default, bool useLevel = default) { return GetCharacter().GetDefence(useLevel ? level : GetLevel()); }
	public int GetElement() { return GetCharacter().element_; }
	public int GetHpMax(int level = default, bool useLevel = default) { return GetCharacter().GetHpMax(useLevel ? level : GetLevel()); }
	public int GetMpMax(int level = default, bool useLevel = default) { return GetCharacter().GetMpMax(useLevel ? level : GetLevel()); }
	public string GetName() { return GetCharacter().name_; }
	public int GetPower(int level = default, bool useLevel = default) { return GetCharacter().GetPower(useLevel ? level : GetLevel()); }
	public int GetSpeed(int level = default, bool useLevel = default) { return GetCharacter().GetSpeed(useLevel ? level : GetLevel()); }
	/// <summary>
	/// A fresh fighter of characterIndex_ with a new id: the table's first level, full hp, the character's special motions as
	/// skills (the first one selected) and the abilities of its kosei.
	/// </summary>
	public void InitializeValue()
	{
		Character ch = GetCharacter();
		id_ = nextId_++;
		level_ = (SecureInt)ch.levelInit_;
		exp_ = 0;
		kenkou_ = 10;
		favorite_ = false;
		hp_ = GetHpMax();
		skill_ = new Vector<Skill>();
		for (int i = 0; i < ch.specialMotion_.Length; i++) {
			skill_.AddElement(new Skill(apdat_.attackMotionData_[ch.specialMotion_[i]]));
		}
		skillIndex_ = skill_.Size() > 0 ? 0 : -1;
		InitializeKosei2Nouryoku();
	}
	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteInt(os, id_);
		StreamUtil.WriteInt(os, characterIndex_);
		StreamUtil.WriteInt(os, level_);
		StreamUtil.WriteFloat(os, exp_);
		StreamUtil.WriteBoolean(os, favorite_);
		StreamUtil.WriteInt(os, kenkou_);
		StreamUtil.WriteInt(os, skillIndex_);
		StreamUtil.WriteInt(os, skill_.Size());
		foreach (Skill sk in skill_) {
			sk.Serialize(os);
		}
		StreamUtil.WriteInt(os, nouryoku_.Size());
		foreach (Nouryoku n in nouryoku_) {
			n.Serialize(os);
		}
	}
	public void Deserialize(InputStream stream)
	{
		id_ = StreamUtil.ReadInt(stream);
		nextId_ = System.Math.Max(nextId_, id_ + 1);
		characterIndex_ = StreamUtil.ReadInt(stream);
		level_ = (SecureInt)StreamUtil.ReadInt(stream);
		exp_ = StreamUtil.ReadFloat(stream);
		favorite_ = StreamUtil.ReadBoolean(stream);
		kenkou_ = StreamUtil.ReadInt(stream);
		skillIndex_ = StreamUtil.ReadInt(stream);
		skill_ = new Vector<Skill>();
		for (int i = StreamUtil.ReadInt(stream); i > 0; i--) {
			Skill sk = new Skill();
			sk.Deserialize(stream);
			skill_.AddElement(sk);
		}
		nouryoku_ = new Vector<Nouryoku>();
		for (int i = StreamUtil.ReadInt(stream); i > 0; i--) {
			Nouryoku n = new Nouryoku();
			n.Deserialize(stream);
			nouryoku_.AddElement(n);
		}
		hp_ = GetHpMax();
	}
}
}
