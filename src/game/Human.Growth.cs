using kairo.unity.util;

namespace game {
public partial class Human {
	// exp_ is the exp gained inside the current level; GetNextExp(lv) is what level lv needs to rise.
	public int GetNextExp(int level) { return 10 * level * (GetCharacter().lvTableIndex_ + 1); }
	// Exp past the level cap is dropped.
	public void AddExp(int expGain)
	{
		exp_ += expGain;
		while (GetLevel() < GetLevelMax() && exp_ >= GetNextExp(level_)) {
			exp_ -= GetNextExp(level_);
			level_ = new SecureInt(level_ + 1);
		}
		if (GetLevel() >= GetLevelMax()) exp_ = 0;
		foreach (Nouryoku n in nouryoku_) {
			if (GetLevel() >= GetKosei().GetSyuutokuLevel(n.GetData())) n.enable_ = true;
		}
	}
	public int GetLevelMax() { return GetCharacter().GetLevelMax(); }
	// Selling price.
	public int GetPrice() { return GetCharacter().price_ * GetLevel(); }
	// Exp given as fusion material to target; a material of the target's element gives half again.
	public int GetGouseiExp(Human human)
	{
		int exp = GetCharacter().GetGouseiExp(GetLevel());
		return GetElement() == human.GetElement() ? exp * 3 / 2 : exp;
	}
	public int GetGouseiPrice() { return GetCharacter().gouseiPrice_ * GetLevel(); }
	// Cost of the equipped abilities.
	public int GetCost()
	{
		int cost = 0;
		foreach (Nouryoku n in nouryoku_) {
			if (n.IsEquip()) cost += n.GetCost();
		}
		return cost;
	}
	// With useLevel the cost cap at the given level, else at the fighter's own.
	public int GetCostMax(int level = default, bool useLevel = default) { return GetCharacter().GetCostMax(useLevel ? level : GetLevel()); }
}
}
