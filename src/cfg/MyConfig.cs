/*
 * Holds one compile-time constant, FORCE_LEVEL_MAX, fixed at zero.
 */
namespace cfg {
public class MyConfig {
	public const int FORCE_LEVEL_MAX = 0;
}
}
