/*
 * Counts frames over real-time windows of updateInterval seconds and writes the rate to myText
 * each frame, showing "60 FPS" for any rate of 55 or more. Start opens the first window and sets
 * the static fpsOn flag.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class FPS : MonoBehaviour
{
	public TextMesh tm;

	public float updateInterval;

	private double lastInterval;

	private int frames;

	private float fps;

	[NonSerialized]
	public static bool fpsOn;

	public Text myText;

	public FPS()
	{
		updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
		fpsOn = true;
	}

	public virtual void Update()
	{
		frames++;
		float now = Time.realtimeSinceStartup;
		if (!(now <= lastInterval + updateInterval))
		{
			fps = (float)(frames / (now - lastInterval));
			frames = 0;
			lastInterval = now;
		}
		// fps stays 0 until the first window closes, so the text reads "0 FPS" at first.
		if (!(fps < 55.0))
		{
			myText.text = "60 FPS";
		}
		else
		{
			myText.text = fps.ToString("f0") + " FPS";
		}
	}

	public virtual void Main()
	{
	}
}
