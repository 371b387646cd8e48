/*
 * While following is on, eases the camera each frame toward the target's height plus padding2,
 * keeping its x and z.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public static float padding2 = 0.35f;

	void Update() {
		if (MainScript.camFollow) {
			transform.position = Vector3.Lerp (transform.position, new Vector3 (transform.position.x, MainScript.target2.position.y + padding2, transform.position.z), 3 * Time.deltaTime);
		}
	}
}
