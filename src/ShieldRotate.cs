using UnityEngine;

/// <summary>
/// Spins the object around Z at a fixed rate per second, independent of frame rate.
/// </summary>
public class ShieldRotate : MonoBehaviour {

    public TypeRotate typeRotate;
    private Transform trans_Cache;
    private int speed;
	void Start () {
	    // rotate
        trans_Cache = transform;
        // Right spins clockwise (negative angle) at 86 degrees per second; any other type spins
        // the other way at the same rate.
        if (typeRotate == TypeRotate.Right)
        {
            speed = -86;
        }
        else 
        {
            speed = 86;
        }
	}
	
	void Update () {
        trans_Cache.Rotate(0, 0, speed * Time.deltaTime);
	}
}
