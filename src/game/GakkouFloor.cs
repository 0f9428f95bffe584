using data;

namespace game {
public class GakkouFloor {
	public GakkouFloor.Heya[] heya_;
	// A slot is empty (data_ null; a room of size_ cells may be built), locked (data_ set, not enabled:
	// unlocking enables it) or a built room (data_ set and enabled).
	public class Heya {
		public HeyaData data_;
		public bool enable_;
		public int size_;
	}
	public GakkouFloor(int[] sizes)
	{
		heya_ = new Heya[sizes.Length];
		for (int i = 0; i < sizes.Length; i++) {
			heya_[i] = new Heya();
			heya_[i].size_ = sizes[i];
		}
	}
}
}
