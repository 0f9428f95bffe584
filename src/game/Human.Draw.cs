using kairo.unity.ui;

namespace game {
public partial class Human {
	// The fighter's body sprite bodySeb at frame frameIndex, feet at x, y.
	public void DrawHuman(Graphics g, int x, int y, int bodySeb, int frameIndex) {
		GetCharacter().Draw(g, x, y, 0, bodySeb, frameIndex);
	}
}
}
