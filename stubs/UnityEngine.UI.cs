// Stand-in for Unity's UI components (UnityEngine.UI), written for this project: the text and
// image that the scripts read and set. Nothing is drawn; the example prints them.
namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }

	public class Image : Component
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}
}
