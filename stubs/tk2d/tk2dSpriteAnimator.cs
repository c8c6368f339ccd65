// Stand-in for the 2D toolkit's tk2dSpriteAnimator: keeps the name of the clip playing.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string playing;

	public void Play(string name)
	{
		playing = name;
	}
}
