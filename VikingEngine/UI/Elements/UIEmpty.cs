/*
 * Concrete UIBase with no drawing or behavior of its own, usable as a plain container.
 */
namespace VikingEngine.UI.Elements
{
	public class UIEmpty : UIBase
	{
		public UIEmpty() { }
	}
}
