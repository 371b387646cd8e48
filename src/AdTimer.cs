/*
 * Counts a cooldown down each frame, showing the minutes and seconds left, then clears the label
 * and enables the ad button.
 */
using UnityEngine;

public class AdTimer : MonoBehaviour
{
	public MainScript main;
	public float cooldown = 60;
	public float timeLeft;

	void newTimer() {
		timeLeft = cooldown;
	}

	void Update() {
		if (timeLeft > 0) {
			timeLeft -= Time.deltaTime;
			if (timeLeft > 0) {
				// This rounds up, so 59.2 s left shows 1:00.
				int seconds = (int)timeLeft + 1;
				main.adTimer.text = seconds / 60 + ":" + (seconds % 60).ToString ("00");
			} else {
				main.adTimer.text = "";
				main.playAd2.interactable = true;
			}
		}
	}
}
