/*
 * Gives the data rows an id and flag bits; Check is true when any of the given bits is set.
 */
namespace data {
public class BaseData {
	public int flag_;
	public int id_;
	public bool Check(int flag) { return (flag_ & flag) != 0; }
}
}
