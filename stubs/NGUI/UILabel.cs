// Stand-in for the UI kit's UILabel: a label's text, nothing drawn. It sits in the engine's namespace
// because the scripts that alias the name UILabel to UnityEngine.UI.Text forbid a global one.
namespace UnityEngine
{
	public class UILabel : MonoBehaviour
	{
		public string text = string.Empty;
	}
}
