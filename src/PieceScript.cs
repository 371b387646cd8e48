/*
 * On waking, makes its rotater and targeter MainScript's current ones. Its other methods switch
 * the rigidbody between kinematic and physics-driven.
 */
using UnityEngine;

public class PieceScript : MonoBehaviour
{
	public Transform rotater;
	public Transform targeter;

	void Awake() {
		MainScript.currentRotater = rotater;
		MainScript.currentTargeter = targeter;
	}

	void GoDown() {
		GetComponent<Rigidbody> ().isKinematic = false;
	}

	void freeze() {
		GetComponent<Rigidbody> ().isKinematic = true;
	}

	void unfreeze() {
		GetComponent<Rigidbody> ().isKinematic = false;
	}
}
