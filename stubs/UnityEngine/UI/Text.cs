// Stand-in for the game engine's UI Text: a label with text and colour, nothing drawn.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}
}
