using main;
using kairo.unity.util;
using java.io;
using data;

namespace game
{
	/// <summary>
	/// Skill.
	/// </summary>
	public class Skill{
		/// <summary>
		/// The apdat.
		/// </summary>
		static AppData apdat_;
		/// <summary>
		/// The attack identifier.
		/// </summary>
		public int attackId_;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="game.Skill"/> class.
		/// </summary>
		public Skill()
		{
			// The AppData instance is static, so it is fetched by the first Skill constructed and
			// then shared by every Skill afterwards.
			if (apdat_ == null)
				apdat_ = AppData.GetInstance();
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="game.Skill"/> class.
		/// </summary>
		/// <param name="atk">Atk.</param>
		public Skill(AttackMotionData atk)
		{
			if (apdat_ == null)
				apdat_ = AppData.GetInstance();

			// Only the id is stored, so every getter looks the entry up again in the shared attack
			// motion data.
			attackId_ = atk.id_;
		}
		/// <summary>
		/// Serialize the specified os.
		/// </summary>
		/// <param name="os">Os.</param>
		public void Serialize(OutputStream os)
		{
			// Only the id is written, as a single int. Deserialize must read exactly this one int
			// back, in the same order.
			StreamUtil.WriteInt(os, attackId_);
		}
		/// <summary>
		/// Deserialize the specified stream.
		/// </summary>
		/// <param name="stream">Stream.</param>
		public void Deserialize(InputStream stream)
		{
			attackId_ = StreamUtil.ReadInt(stream);
		}
		/// <summary>
		/// Gets the attack motion data.
		/// </summary>
		/// <returns>The attack motion data.</returns>
		public AttackMotionData GetAttackMotionData()
		{
			// attackId_ must index an existing entry. After the parameterless constructor and
			// before Deserialize it is still 0.
			return apdat_.attackMotionData_[attackId_];
		}
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			return apdat_.attackMotionData_[attackId_].name_;
		}
		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <returns>The value.</returns>
		public int GetValue()
		{
			return apdat_.attackMotionData_[attackId_].GetValue();
		}
		/// <summary>
		/// Gets the frame.
		/// </summary>
		/// <returns>The frame.</returns>
		public int GetFrame()
		{
			return apdat_.attackMotionData_[attackId_].GetFrame();
		}
		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <returns>The count.</returns>
		public int GetCount()
		{
			return apdat_.attackMotionData_[attackId_].GetFrame();
		}
		/// <summary>
		/// Gets the mp.
		/// </summary>
		/// <returns>The mp.</returns>
		public int GetMp()
		{
			return apdat_.attackMotionData_[attackId_].mp_;
		}
	}

}
