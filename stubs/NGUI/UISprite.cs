// Stand-in for the UI kit's UISprite: the sprite's name, nothing drawn.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
}
