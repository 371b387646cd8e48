/*
 * Sorts unlocked animals into three pools by array index. At start, each animal whose pref is 1 is
 * pooled. A purchase picks a random locked animal, takes 50 coins, saves its pref as 1, pools it
 * and calls back into main.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnlockScript : MonoBehaviour
{
	public GameObject[] animals;
	public MainScript main;

	void Start() {
		for (int i = 0; i < animals.Length; i++) {
			if (PlayerPrefs.GetInt (animals[i].name) == 1) {
				addToPool (i);
			}
		}
	}

	void addToPool(int i) {
		// Indices 0–10 go to the first pool, 11–22 to the second and the rest to the third.
		if (i < 11) {
			MainScript.usableNewPieces.Add (animals[i]);
		} else if (i < 23) {
			MainScript.usableNewPieces2.Add (animals[i]);
		} else {
			MainScript.usableNewPieces3.Add (animals[i]);
		}
	}

	void unlockAnimol() {
		List<int> locked = new List<int>();
		for (int i = 0; i < animals.Length; i++) {
			if (PlayerPrefs.GetInt (animals[i].name) == 0) {
				locked.Add (i);
			}
		}
		if (PlayerPrefs.GetInt ("coins") >= 50 && locked.Count > 0) {
			int pick = locked[Random.Range (0, locked.Count)];
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - 50);
			PlayerPrefs.SetInt (animals[pick].name, 1);
			addToPool (pick);
			print ("unlocked " + animals[pick].name);
			main.AnimolUnlockedDoCoins ();
		}
	}
}
