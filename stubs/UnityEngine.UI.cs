// Stand-in for the engine's UI module (UnityEngine.UI): the Text component's text, nothing drawn.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour {
		public string text = "";
	}
}
