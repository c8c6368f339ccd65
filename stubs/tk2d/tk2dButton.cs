// Stand-in for the 2D toolkit's tk2dButton.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
}
