/*
 * Holds a fixed block of 128 integer slots, zeroed by the constructor and by Clear, and written or
 * read whole in index order.
 */
using java.io;
using kairo.unity.util;

namespace main {
public class SaveData {
	public const int INTS_NUM = 128;
	public SecureInt[] ints;
	public SaveData() { Clear(); }
	public void Clear()
	{
		ints = new SecureInt[INTS_NUM];
		for (int i = 0; i < INTS_NUM; i++) {
			ints[i] = (SecureInt)0;
		}
	}
	public void Serialize(OutputStream os)
	{
		for (int i = 0; i < INTS_NUM; i++) {
			StreamUtil.WriteInt(os, ints[i]);
		}
	}
	public void Deserialize(InputStream stream)
	{
		// Reads exactly INTS_NUM ints, so a stream only lines up when Serialize wrote it with the
		// same count.
		for (int i = 0; i < INTS_NUM; i++) {
			ints[i] = (SecureInt)StreamUtil.ReadInt(stream);
		}
	}
}
}
