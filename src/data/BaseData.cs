namespace data {
public class BaseData {
	public int flag_;
	public int id_;
	public bool Check(int flagInitFind) { return (flag_ & flagInitFind) != 0; }
}
}
