using kairo.unity.ui;

namespace game {
public partial class Human {
	// The fighter's body sprite bodySeb at frame p4, feet at p1, p2.
	public void DrawHuman(Graphics g, int p1, int p2, int bodySeb, int p4) {
		GetCharacter().Draw(g, p1, p2, 0, bodySeb, p4);
	}
}
}
