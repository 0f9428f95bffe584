using java.util;
using kairo.unity.ui;
using kairo.unity.surface;
using main;
using data;
using game;

namespace form {
// The home form: a row per entry screen and per room slot of the school. Each row pushes its screen;
// the answer is read when the screen has closed and this form is on top again.
public class FrmMain : MyFormBase {
	private static readonly int[] ENTRY_TYPES = { 12, 15, 36, 32, 33, 34, 44, 52, SubForm.TYPE_TAKARABAKO_LIST, 17 };
	private static readonly string[] ENTRY_NAMES = { "出撃", "編成", "作戦", "育成", "ショップ", "その他", "修行", "実績", "宝箱", "ファイター一覧" };
	public SubForm dialog_;
	public int select_;
	// The room slot the open room screen is for.
	private GakkouFloor.Heya heya_;

	public override void Update() {
		// Back on the home form (a new game made, a screen closed): the home's checks run, and the game is saved.
		if (labelOwner_ != this) {
			labelOwner_ = this;
			SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[0], null, null);
			apdat_.UpdateHome();
			system.BririlinService.GetInstance().SaveAll();
		}
		if (dialog_ != null) {
			SubForm dialog = dialog_;
			dialog_ = null;
			// The box-full prompt closes by itself once there is room: the sortie it stood in for opens.
			if (dialog.type_ == 28 && !BoxFull()) {
				Push(dialog_ = new SubForm(12));
				return;
			}
			if (dialog.result_ != -1) {
				Answer(dialog);
				return;
			}
		}
		Vector<GakkouFloor.Heya> slots = Slots();
		int n = ENTRY_TYPES.Length + slots.Size();
		if (canvas_.CheckKeyRepeat(KEY_RIGHT | KEY_DOWN)) {
			select_ = (select_ + 1) % n;
		}
		else if (canvas_.CheckKeyRepeat(KEY_LEFT | KEY_UP)) {
			select_ = (select_ - 1 + n) % n;
		}
		else if (canvas_.CheckKeyPulse(KEY_OK) && select_ < ENTRY_TYPES.Length) {
			dialog_ = new SubForm(ENTRY_TYPES[select_] == 12 && BoxFull() ? 28 : ENTRY_TYPES[select_]);
			if (dialog_.type_ == 28) {
				// The box-full prompt stays until one more fighter fits.
				dialog_.value1_ = 1;
			}
			// The fighter list opens for browsing.
			dialog_.value2_ = ENTRY_TYPES[select_] == 17 ? 1 : 0;
			Push(dialog_);
		}
		else if (canvas_.CheckKeyPulse(KEY_OK)) {
			// An empty slot (no room) opens the room list for its size, a locked one the unlock, a built one the level-up.
			heya_ = slots.ElementAt(select_ - ENTRY_TYPES.Length);
			dialog_ = new SubForm(heya_.data_ == null ? 68 : heya_.enable_ ? SubForm.TYPE_HEYA_LEVEL_UP : SubForm.TYPE_HEYA_KAIHOU_CONFIRM);
			dialog_.value1_ = heya_.data_ != null ? heya_.data_.id_ : RoomOfSize(heya_.size_);
			Push(dialog_);
		}
	}

	private void Answer(SubForm dialog) {
		if (dialog.type_ == 12) {
			apdat_.frmStage_ = new FrmStage(apdat_.mapData_[dialog.result_]);
			Push(apdat_.frmStage_);
			return;
		}
		if (dialog.type_ == 68) {
			heya_.data_ = apdat_.heyaData_[dialog.result_];
			heya_.enable_ = true;
		}
		else if (dialog.type_ == SubForm.TYPE_HEYA_KAIHOU_CONFIRM) {
			// The unlock screen checks the price; paying it is the caller's part.
			apdat_.SubResearchPoint(apdat_.gakkou_.GetHeyaPrice(heya_.data_.id_));
			heya_.enable_ = true;
		}
		else {
			return;
		}
		system.BririlinService.GetInstance().SaveAll();
	}

	private bool BoxFull() {
		return apdat_.residents_.Size() >= apdat_.GetResidentLimitNum();
	}

	// A room of the slot's size: the room list (68) titles and checks by it.
	private int RoomOfSize(int size) {
		foreach (HeyaData heya in apdat_.heyaData_) {
			if (heya.size_ == size) {
				return heya.id_;
			}
		}
		return 0;
	}

	private Vector<GakkouFloor.Heya> Slots() {
		Vector<GakkouFloor.Heya> slots = new Vector<GakkouFloor.Heya>();
		for (int i = 0; apdat_.gakkou_ != null && i < apdat_.gakkou_.floor_.Length; i++) {
			foreach (GakkouFloor.Heya heya in apdat_.gakkou_.floor_[i].heya_) {
				slots.AddElement(heya);
			}
		}
		return slots;
	}

	protected override bool Touched(int kind, int n, bool selectFirst) {
		select_ = n;
		return kind == 0;
	}

	public override void Draw(Graphics g) {
		AppData.DrawString(g, "お金 " + apdat_.GetMoney() + " チケット " + apdat_.GetMedal() + " スタミナ " + apdat_.GetStamina() + "/" + apdat_.GetStaminaMax() + " ランク " + apdat_.GetRank(), 4, 4, AppData.COLOR_BLACK, 1, 9);
		Vector<GakkouFloor.Heya> slots = Slots();
		for (int i = 0; i < ENTRY_TYPES.Length + slots.Size(); i++) {
			string name;
			if (i < ENTRY_TYPES.Length) {
				name = ENTRY_NAMES[i];
			}
			else {
				GakkouFloor.Heya heya = slots.ElementAt(i - ENTRY_TYPES.Length);
				name = "部屋" + (i - ENTRY_TYPES.Length + 1) + " " + (heya.data_ == null ? "空き(" + heya.size_ + "マス)" : !heya.enable_ ? "未開放" : heya.data_.name_ + " Lv" + heya.data_.level_);
			}
			int y = 20 + i * 14;
			AppData.DrawString(g, (select_ == i ? "> " : "") + name, 12, y, AppData.COLOR_BLACK, 1, 10);
			GameView.AddTouch(g, 32, 4, y, VIEW_W - 8, 13, 0x20000 | i);
		}
	}
}
}
