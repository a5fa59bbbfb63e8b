/*
 * Names the three mouse buttons passed to input queries such as MouseDown.
 */
namespace VikingEngine
{
	public enum MouseKeys
	{
		LeftButton,
		MiddleButton,
		RightButton
	}
}
