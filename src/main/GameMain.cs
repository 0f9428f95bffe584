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
		AppData apdat = AppData.GetInstance();
		apdat.resBG_ = apdat.resBG_ ?? new ResourceManager();
		apdat.resBody_ = apdat.resBody_ ?? new ResourceManager();
		apdat.resCom_ = apdat.resCom_ ?? new ResourceManager();
		apdat.resGakkou_ = apdat.resGakkou_ ?? new ResourceManager();
		apdat.resGame_ = apdat.resGame_ ?? new ResourceManager();
		apdat.resInterface_ = apdat.resInterface_ ?? new ResourceManager();
		apdat.resNum_ = apdat.resNum_ ?? new ResourceManager();
		// The home form stays under the new-game screen, which closes once the game is made.
		formMan_.Push(new FrmMain());
		formMan_.Push(new SubForm(SubForm.TYPE_NEW_GAME));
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
		view_.BeginFrame();
		g_.BeginFrame();
		formMan_.DrawAllForms();
		view_.EndFrame();
	}
}
}
