// Stand-in for the 2D toolkit's tk2dSprite: a sprite's draw order, nothing drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int SortingOrder;
}
