/*
 * Popup component whose Unity Start and Update hooks both have empty bodies.
 */
using UnityEngine;

public class PopupLose : MonoBehaviour {
	void Start () {
	}

	void Update () {

	}
}
