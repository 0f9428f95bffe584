using java.lang;
using kairo.unity.util;
using main;

namespace data {
/// <summary>
/// Columns: id, type (0 normal, 1 daily, 2 limited time), name, term script, exec script, pointType (0 tickets,
/// 1 fighter medals, else the exec script runs), point. Scripts as EventData's: "cmd,target,value&amp;...".
/// count_ (times claimed) is the state kept in the save.
/// </summary>
public class ZissekiData : BaseData {
	public static readonly string[] TYPE_NAME = { "通常", "デイリー", "期間限定" };
	public int count_;
	public int[][] execScript_;
	public int pointType_;
	public int point_;
	public int[][] termScript_;
	public int type_;
	public string name_;
	private static AppData apdat_;
	public ZissekiData(string src) { Load(src); }
	public void Load(string src)
	{
		if (apdat_ == null) {
			apdat_ = AppData.GetInstance();
		}
		int idx = 0;
		string[] s = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(s[idx++]);
		type_ = JInteger.ParseInt(s[idx++]);
		name_ = s[idx++];
		termScript_ = EventData.ReadScript(s[idx++]);
		execScript_ = EventData.ReadScript(s[idx++]);
		pointType_ = JInteger.ParseInt(s[idx++]);
		point_ = JInteger.ParseInt(s[idx++]);
	}
	public string GetGenzaiText()
	{
		int[] t = GetMainTerm();
		return t == null ? "" : GetGenzai(t) + "/" + t[2];
	}
	public string GetName() { return name_; }
	public string GetTermText()
	{
		int[] t = GetMainTerm();
		if (t == null) {
			return "期間中";
		}
		switch (t[0]) {
		case EventData.TERM_MONEY: return StringUtil.Replace("お金<0>", JString.ValueOf(t[2]));
		case EventData.TERM_RESEARCH_POINT: return StringUtil.Replace("メダル<0>", JString.ValueOf(t[2]));
		case EventData.TERM_TICKET: return StringUtil.Replace("チケット<0>枚", JString.ValueOf(t[2]));
		case EventData.TERM_RESIDENT_NUM: return StringUtil.Replace("ファイター<0>体", JString.ValueOf(t[2]));
		case EventData.TERM_HONBU_RANK: return StringUtil.Replace("ランク<0>", JString.ValueOf(t[2]));
		case EventData.TERM_FIND_CHARACTER: return StringUtil.Replace("<0>発見", apdat_.characters_[t[1]].name_);
		case EventData.TERM_MAP_CLEAR: return StringUtil.Replace("<0>クリア", apdat_.mapData_[t[1]].name_);
		}
		return "";
	}
	/// <summary>
	/// Met while unclaimed and every term holds; a claimed one is no longer met (a daily one until its count is
	/// reset).
	/// </summary>
	public bool IsTassei()
	{
		if (count_ > 0) {
			return false;
		}
		long now = AppData.GetTimeMillis();
		int today = AppData.GetMonth(now) * 100 + AppData.GetDate(now);
		for (int i = 0; i < termScript_.Length; i++) {
			int[] t = termScript_[i];
			bool ok;
			switch (t[0]) {
			case EventData.TERM_MONTH_DAY_FROM: ok = today >= t[2] * 100 + t[3]; break;
			case EventData.TERM_MONTH_DAY_TO: ok = today <= t[2] * 100 + t[3]; break;
			case EventData.TERM_MONEY_UNDER:
			case EventData.TERM_RESEARCH_POINT_UNDER:
			case EventData.TERM_TICKET_UNDER: ok = GetGenzai(t) < t[2]; break;
			default: ok = t[0] != EventData.TERM_NG && GetGenzai(t) >= t[2]; break;
			}
			if (!ok) {
				return false;
			}
		}
		return true;
	}
	// The term the texts tell of: the first one that is not a date bound.
	private int[] GetMainTerm()
	{
		for (int i = 0; i < termScript_.Length; i++) {
			if (termScript_[i][0] != EventData.TERM_MONTH_DAY_FROM && termScript_[i][0] != EventData.TERM_MONTH_DAY_TO) {
				return termScript_[i];
			}
		}
		return null;
	}
	// The game's current value for a term; yes/no terms give 1 or 0.
	private long GetGenzai(int[] t)
	{
		switch (t[0]) {
		case EventData.TERM_MONEY:
		case EventData.TERM_MONEY_UNDER: return apdat_.GetMoney();
		case EventData.TERM_RESEARCH_POINT:
		case EventData.TERM_RESEARCH_POINT_UNDER: return apdat_.GetResearchPoint();
		case EventData.TERM_TICKET:
		case EventData.TERM_TICKET_UNDER: return apdat_.GetMedal();
		case EventData.TERM_RESIDENT_NUM: return apdat_.residents_.Size();
		case EventData.TERM_HONBU_RANK: return apdat_.GetRank();
		case EventData.TERM_EVENT: return apdat_.CheckAlreadyEvent(t[1]) ? 1 : 0;
		case EventData.TERM_FIND_CHARACTER: return apdat_.characters_[t[1]].state_ == Character.STATE_FINDED ? 1 : 0;
		case EventData.TERM_MAP_CLEAR: return apdat_.mapData_[t[1]].clear_ ? 1 : 0;
		}
		return 0;
	}
}
}
