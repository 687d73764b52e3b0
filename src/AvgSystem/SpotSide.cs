/*
 * Picks which spotlight to set; any value but Left selects the right one.
 */
namespace AvgSystem{
	//スポットライトの左右
	public enum SpotSide {
		Left,
		Right
	}
}
