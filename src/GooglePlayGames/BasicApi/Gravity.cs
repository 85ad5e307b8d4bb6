/*
 * Popup positions for SetGravityForPopups, using the values of Android's Gravity constants.
 */
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
	public enum Gravity
	{
		TOP = 0x30,
		BOTTOM = 0x50,
		LEFT = 0x03,
		RIGHT = 0x05,
		CENTER_HORIZONTAL = 0x01
	}
}
