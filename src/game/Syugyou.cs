using System;
using java.util;
using java.io;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using data;

namespace game {
// A training box: unlocked for tickets (enable_), then a team of up to 3 trains at a map group
// (mapgroup_) for its syugyouHour_; the exp and rewards are fixed at the start and paid by ResultUpdate.
public class Syugyou {
	public const int OPEN_COST = 300;
	private static AppData apdat_;
	public bool enable_;
	public int[] exp_;
	public int[] lvUpFrame_;
	public MapGroupData mapgroup_;
	public Vector<int[]> residentData_;
	public Vector<Human> residents_;
	public Vector<Reward> rewards_;
	private int[] paid_;
	// When the training started (AppData.GetSecond).
	public int start_;
	public Syugyou()
	{
		apdat_ = AppData.GetInstance();
		Reset();
	}
	public void Draw(Graphics g, int x, int y, int w, int h, bool p5)
	{
		AppData.DrawMenuBox(g, x, y, w, h, false, false);
		g.SetColor(AppData.COLOR_WHITE);
		g.DrawString(mapgroup_.name_, x + 8, y + 8);
		g.DrawString(IsFinish() ? "修行完了" : "残り" + apdat_.GetTimeString(GetEnd() - AppData.GetSecond()), x + 8, y + 30);
	}
	public int GetOpenCost() { return OPEN_COST; }
	private long GetEnd() { return start_ + mapgroup_.syugyouHour_ * 3600; }
	public bool IsFinish() { return mapgroup_ != null && AppData.GetSecond() >= GetEnd(); }
	public bool IsResultFinish()
	{
		for (int i = 0; i < exp_.Length; i++) {
			if (paid_[i] < exp_[i] || lvUpFrame_[i] > 0) return false;
		}
		return true;
	}
	public void Reset()
	{
		Setup(null, new Vector());
	}
	// Each fighter earns 50 exp per hour and brings back one reward: a fighter chest, an item chest or an item.
	public void Setup(MapGroupData mapgroup, Vector residents)
	{
		mapgroup_ = mapgroup;
		start_ = AppData.GetSecond();
		residents_ = new Vector<Human>();
		residentData_ = new Vector<int[]>();
		rewards_ = new Vector<Reward>();
		exp_ = new int[residents.Size()];
		paid_ = new int[residents.Size()];
		lvUpFrame_ = new int[residents.Size()];
		for (int i = 0; i < residents.Size(); i++) {
			residents_.AddElement((Human)residents.ElementAt(i));
			residentData_.AddElement(new int[] { 0 });
			exp_[i] = (int)mapgroup.syugyouHour_ * 50;
			int type = Reward.TYPE_TAKARABAKO_CHARA + AppData.Random(3);
			int value = type == Reward.TYPE_TAKARABAKO_CHARA ? apdat_.PickCharacter(false).id_ : apdat_.PickItem(-1).id_;
			rewards_.AddElement(new Reward(type, 0, 0, 0, 0, value));
		}
	}
	// One frame of the result: each fighter gets a twentieth of its exp until all is paid, pausing
	// 20 frames on a level-up. Exp past the level cap is dropped.
	public void ResultUpdate()
	{
		for (int i = 0; i < exp_.Length; i++) {
			Human h = residents_.ElementAt(i);
			if (lvUpFrame_[i] > 0) {
				lvUpFrame_[i]--;
			} else if (paid_[i] < exp_[i]) {
				int level = h.GetLevel();
				int step = Math.Min(Math.Max(1, exp_[i] / 20), exp_[i] - paid_[i]);
				step = Math.Min(step, h.GetNextExp(level) - (int)h.exp_);
				h.AddExp(step);
				paid_[i] = h.GetLevel() >= h.GetLevelMax() ? exp_[i] : paid_[i] + step;
				if (h.GetLevel() != level) lvUpFrame_[i] = 20;
			}
		}
	}
	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteBoolean(os, enable_);
		StreamUtil.WriteInt(os, mapgroup_ != null ? mapgroup_.id_ : -1);
		StreamUtil.WriteInt(os, start_);
		StreamUtil.WriteInt(os, residents_.Size());
		for (int i = 0; i < residents_.Size(); i++) {
			StreamUtil.WriteInt(os, residents_.ElementAt(i).id_);
			StreamUtil.WriteInt(os, exp_[i]);
			StreamUtil.WriteInt(os, paid_[i]);
			StreamUtil.WriteInt(os, rewards_.ElementAt(i).type_);
			StreamUtil.WriteInt(os, rewards_.ElementAt(i).value_);
		}
	}
	public void Deserialize(InputStream stream)
	{
		enable_ = StreamUtil.ReadBoolean(stream);
		int group = StreamUtil.ReadInt(stream);
		start_ = StreamUtil.ReadInt(stream);
		int n = StreamUtil.ReadInt(stream);
		Vector team = new Vector();
		int[][] rows = new int[n][];
		for (int i = 0; i < n; i++) {
			team.AddElement(apdat_.GetHuman(StreamUtil.ReadInt(stream)));
			rows[i] = new int[] { StreamUtil.ReadInt(stream), StreamUtil.ReadInt(stream), StreamUtil.ReadInt(stream), StreamUtil.ReadInt(stream) };
		}
		if (group == -1) return;
		int start = start_;
		Setup(apdat_.mapgroupData_[group], team);
		start_ = start;
		for (int i = 0; i < n; i++) {
			exp_[i] = rows[i][0];
			paid_[i] = rows[i][1];
			rewards_.ElementAt(i).type_ = rows[i][2];
			rewards_.ElementAt(i).value_ = rows[i][3];
		}
	}
}
}
