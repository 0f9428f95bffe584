using System;
using java.lang;
using java.util;
using java.io;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.form;
using main;
using data;
using game;
using form;
using system.friend;
using system.friend.ui;
using system.form;

namespace data {
public class HeyaData : BaseData {
	public int bonusFriendNum_;
	public int bonusKenkou_;
	public int bonusLevelMax_;
	public int bonusResidentNum_;
	public int bonusStaminaKaihukuSecond_;
	public int bonusStaminaMax_;
	public string explain_;
	public int levelMax_;
	public int level_;
	public string name_;
	public int seb_;
	public int size_;
	public int type_;
	public int GetJugyouryou() { throw new NotImplementedException(); }
}
}
