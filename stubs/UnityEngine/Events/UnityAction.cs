// Stand-in for the game engine's UnityAction.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
