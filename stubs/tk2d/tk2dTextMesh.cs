// Stand-in for the 2D toolkit's tk2dTextMesh: text in the scene, nothing drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
	public int SortingOrder;
}
