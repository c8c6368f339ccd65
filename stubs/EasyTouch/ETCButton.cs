// Stand-in for the touch controls' ETCButton: its events are invoked by the host's touch command.
using UnityEngine;
using UnityEngine.Events;

public class ETCButton : MonoBehaviour
{
	public UnityEvent onDown = new UnityEvent();
	public UnityEvent onPressed = new UnityEvent();
	public UnityEvent onUp = new UnityEvent();
}
