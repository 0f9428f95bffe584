/*
 * Drives a dropped reward through a frame-counted state machine. In STATE_APPEAR it moves from its
 * start point to its target along an arc, then waits and is passed to frmStage_.TouchReward.
 * STATE_OPEN and STATE_GETTED run their own timers. Positions are clamped to the visible stage,
 * and a rare reward triggers event 69 once.
 */
using java.io;
using kairo.unity.util;
using main;
namespace game {
public class Reward {
	public const int TYPE_CHARA = 0;
	public const int TYPE_COIN = 1;
	public const int TYPE_COINS = 2;
	public const int TYPE_ELEMENT = 3;
	public const int TYPE_HEART = 4;
	public const int TYPE_TAKARABAKO_CHARA = 5;
	public const int TYPE_TAKARABAKO_ITEM = 6;
	public const int TYPE_ITEM = 7;
	public const int TYPE_RESEARCH_POINT = 8;
	public const int TYPE_END = 9;
	public const int STATE_APPEAR = 0;
	public const int STATE_WAIT = 1;
	public const int STATE_OPEN = 2;
	public const int STATE_DISPOSE = 3;
	public const int STATE_DISPOSE_WAIT = 4;
	public const int STATE_GETTED = 5;
	public const int END_FRAME_APPEAR = 20;
	private static AppData apdat_;
	public int id_;
	public float x_;
	public float y_;
	public float z_;
	public int frame_;
	public int type_;
	public int value_;
	public int state_;
	public float fx_;
	public float fy_;
	public float tx_;
	public float ty_;
	/// <summary>
	/// Starts in STATE_WAIT, which Update has no branch for, so the reward stays still until its
	/// state is changed.
	/// </summary>
	public Reward()
	{
		if (apdat_ == null) {
			apdat_ = AppData.GetInstance();
		}
		ChangeState(STATE_WAIT);
	}
	public Reward(int type, float fx, float fy, float tx, float ty, int value)
	{
		if (apdat_ == null) {
			apdat_ = AppData.GetInstance();
		}
		type_ = type;
		x_ = fx;
		y_ = fy;
		fx_ = fx;
		fy_ = fy;
		tx_ = tx;
		ty_ = ty;
		value_ = value;
		ChangeState(STATE_APPEAR);
	}
	/// <summary>
	/// Writes the twelve fields in the exact order Deserialize reads them.
	/// </summary>
	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteInt(os, id_);
		StreamUtil.WriteFloat(os, x_);
		StreamUtil.WriteFloat(os, y_);
		StreamUtil.WriteFloat(os, z_);
		StreamUtil.WriteInt(os, frame_);
		StreamUtil.WriteInt(os, type_);
		StreamUtil.WriteInt(os, value_);
		StreamUtil.WriteInt(os, state_);
		StreamUtil.WriteFloat(os, fx_);
		StreamUtil.WriteFloat(os, fy_);
		StreamUtil.WriteFloat(os, tx_);
		StreamUtil.WriteFloat(os, ty_);
	}
	public void Deserialize(InputStream stream)
	{
		id_ = StreamUtil.ReadInt(stream);
		x_ = StreamUtil.ReadFloat(stream);
		y_ = StreamUtil.ReadFloat(stream);
		z_ = StreamUtil.ReadFloat(stream);
		frame_ = StreamUtil.ReadInt(stream);
		type_ = StreamUtil.ReadInt(stream);
		value_ = StreamUtil.ReadInt(stream);
		state_ = StreamUtil.ReadInt(stream);
		fx_ = StreamUtil.ReadFloat(stream);
		fy_ = StreamUtil.ReadFloat(stream);
		tx_ = StreamUtil.ReadFloat(stream);
		ty_ = StreamUtil.ReadFloat(stream);
	}
	public void ChangeState(int state)
	{
		// Every state change restarts the frame counter at 0.
		frame_ = 0;
		state_ = state;
	}
	public void Update()
	{
		switch (state_) {
		case STATE_OPEN:
			// Adding 1 modulo Int32.MaxValue wraps the counter to 0 instead of overflowing.
			frame_ = (frame_ + 1) % System.Int32.MaxValue;
			if (frame_ >= END_FRAME_APPEAR) {
				ChangeState(STATE_DISPOSE);
			}
			break;
		case STATE_APPEAR:
			frame_ = (frame_ + 1) % System.Int32.MaxValue;
			if (frame_ >= END_FRAME_APPEAR) {
				// At frame 20, types 0, 7, 5, 6, 1, 2 and 8 snap to the clamped target with z_ 0
				// and wait. Types 3 and 4 go straight to TouchReward.
				if (type_ == 0 || type_ == 7) {
					ChangeState(STATE_DISPOSE_WAIT);
					x_ = tx_;
					x_ = AppData.Clamp(x_, apdat_.stageMap_.viewX_ + 5, apdat_.stageMap_.viewX_ + apdat_.stageMap_.viewW_ - 5);
					y_ = ty_;
					y_ = AppData.Clamp(y_, 128, 166);
					z_ = 0;
				} else if (type_ == 5 || type_ == 6 || type_ == 7 || type_ == 1 || type_ == 2 || type_ == 8) {
					ChangeState(STATE_DISPOSE_WAIT);
					x_ = tx_;
					x_ = AppData.Clamp(x_, apdat_.stageMap_.viewX_ + 5, apdat_.stageMap_.viewX_ + apdat_.stageMap_.viewW_ - 5);
					y_ = ty_;
					y_ = AppData.Clamp(y_, 128, 166);
					z_ = 0;
				} else if (type_ == 3 || type_ == 4) {
					apdat_.frmStage_.TouchReward(this, false);
					break;
				}
			} else {
				// Moves a linear step each frame, with a parabola for height: from fx 0 to tx 100
				// the step is 5, so frame 10 puts x at 50 before clamping. x stays 5 inside the
				// view edges, and y stays between 128 and 166.
				float xi = (tx_ - fx_) / END_FRAME_APPEAR;
				float yi = (ty_ - fy_) / END_FRAME_APPEAR;
				x_ = (int)(fx_ + xi * frame_);
				x_ = AppData.Clamp(x_, apdat_.stageMap_.viewX_ + 5, apdat_.stageMap_.viewX_ + apdat_.stageMap_.viewW_ - 5);
				y_ = (int)(fy_ + yi * frame_);
				y_ = AppData.Clamp(y_, 128, 166);
				z_ = AppData.GetParabolaValue(60, END_FRAME_APPEAR, frame_);
			}
			break;
		case STATE_DISPOSE_WAIT:
			frame_ = (frame_ + 1) % System.Int32.MaxValue;
			// Five frames after landing, the reward is passed to TouchReward.
			if (frame_ >= 5) {
				apdat_.frmStage_.TouchReward(this, false);
			}
			break;
		case STATE_GETTED:
			// Counts up to END_FRAME_APPEAR. After that, a rare type 0 or 7 reward runs event 69
			// if it has not run yet.
			if (frame_ < END_FRAME_APPEAR) {
				frame_ = (frame_ + 1) % System.Int32.MaxValue;
			} else if (type_ == 0 || type_ == 7) {
				if (IsRare() && !apdat_.CheckAlreadyEvent(69)) {
					apdat_.ExecEvent(69);
				}
			}
			break;
		}
	}
	public bool IsRare()
	{
		// A reward is rare if it is type 0 and its character IsRare, or type 7 and its item's
		// skill_ or nouryoku_ is not -1.
		if (type_ == 0 && apdat_.characters_[value_].IsRare()) {
			return true;
		}
		if (type_ == 7) {
			if (apdat_.stageItemData_[value_].skill_ != -1 ||
				apdat_.stageItemData_[value_].nouryoku_ != -1) {
				return true;
			}
		}
		return false;
	}
}
}
