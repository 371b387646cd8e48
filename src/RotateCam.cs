/*
 * While the pointer is held, turns the object about its vertical axis by the sideways drag, so a
 * full screen width turns it 150 degrees.
 */
using UnityEngine;

public class RotateCam : MonoBehaviour
{
	public Vector3 oldMouse;

	void Update() {
		if (Input.GetMouseButtonDown (0)) {
			oldMouse = Input.mousePosition;
		}
		if (Input.GetMouseButton (0)) {
			float append = Input.mousePosition.x - oldMouse.x;
			append /= Screen.width;
			append *= 150f;
			transform.eulerAngles += new Vector3 (0, append, 0);
			oldMouse = Input.mousePosition;
		}
	}
}
