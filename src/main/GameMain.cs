using kairo.unity.ui;
using kairo.unity.surface;
using kairo.unity.form;
using form;

namespace main {
// The start: Unity calls Start() once and Update() every frame.
public class GameMain : UnityEngine.MonoBehaviour {
	public Canvas canvas_;
	public GameView view_;
	public FormManager formMan_;
	public Graphics g_;
	// The keys held this frame (Canvas key bits).
	public int keys_;

	public void Start() {
		view_ = new GameView();
		canvas_ = new Canvas();
		formMan_ = new FormManager();
		g_ = formMan_.graphics_;
		MyFormBase.Init(canvas_, view_, formMan_);
		// AppData loads the tables (and makes the resource banks) when first asked for.
		AppData.GetInstance();
		system.BririlinService service = system.BririlinService.GetInstance();
		bool saved = service.Load();
		if (!saved) {
			service.NewGame(false);
		}
		// The home form stays under the new-game screen, which closes once the game is made.
		formMan_.Push(new FrmMain());
		if (!saved) {
			formMan_.Push(new SubForm(SubForm.TYPE_NEW_GAME));
		}
	}

	// One frame: input, the top form's update, then every form's drawing.
	public void Update() {
		MyFormBase.RunPending();
		canvas_.UpdateKeys(keys_);
		Form top = formMan_.Top();
		if (top is MyFormBase) {
			((MyFormBase)top).DecodeTouches();
		}
		if (top != null) {
			top.Update();
		}
		g_.BeginFrame();
		view_.BeginFrame();
		// Every form draws; only the top one's touch regions stay.
		top = formMan_.Top();
		foreach (Form f in formMan_.Forms()) {
			if (f == top) {
				view_.BeginFrame();
			}
			f.Draw(g_);
		}
		view_.EndFrame();
	}
}
}
