// The start: a console program that does the engine host's part. It builds the scene, reads one action a
// line from standard input, runs the frames (1/60 s each) and prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Actions advance the game only in whole frames through Engine.Step. Scripts therefore see input,
/// Invoke timers and tweens move exactly as frames pass.
/// </summary>
public class Host
{
	public MainScript main;

	/// <summary>
	/// Prefs are loaded before the scene is built, so Awake and Start can read saved values. The
	/// one frame that follows runs those first Awake, Start and Update calls.
	/// </summary>
	public Host(string prefsFile) {
		PlayerPrefs.Load(prefsFile);
		main = Scene.Build();
		Frames(1);
	}

	public void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Engine.Step(1 / 60f);
		}
	}

	public void Wait(float seconds) {
		// The time is rounded to whole frames: 0.5 s gives 30 frames, 0.01 s gives 1 (0.6 rounds
		// up) and 0.008 s gives none.
		Frames((int)Math.Round(seconds * 60));
	}

	public void Tap(float x, float y) {
		// A tap is a drag with no moves: the button goes down on one frame and up on the next.
		Drag(x, y, x, y, 0);
	}

	// Press, move over the given frames, release.
	public void Drag(float x1, float y1, float x2, float y2, int steps = 10) {
		Input.mousePosition = new Vector3(x1, y1, 0);
		Input.held = true;
		// This frame reports the button as just pressed at the start point, because Input.wasHeld
		// still has the previous frame's state.
		Frames(1);
		for (int i = 1; i <= steps; i++) {
			// Step i sits at i/steps of the way, so the last step lands exactly on the end point.
			// With 10 steps, step 3 is 30% along. With 0 steps the loop is skipped.
			Input.mousePosition = Vector3.Lerp(new Vector3(x1, y1, 0), new Vector3(x2, y2, 0), i / (float)steps);
			Frames(1);
		}
		Input.held = false;
		Frames(1);
	}

	// A UI button: MainScript's public method of that name; a button that is not interactable does nothing.
	public void Press(string name, int arg = 0) {
		MethodInfo method = typeof(MainScript).GetMethod(name);
		// The button is matched by name, and for moveAnimal and flipAnimal also by arg: 1 picks
		// the right button, anything else the left. Names with no button here are always invoked.
		Button button = name == "skipAnimal" ? main.skipButton : name == "animalsz" ? main.animalButton : name == "zoomOutCam" ? main.zoomButton
			: name == "pause" ? main.optionsButton : name == "moveAnimal" ? (arg == 1 ? main.rightButton : main.leftButton)
			: name == "flipAnimal" ? (arg == 1 ? main.rotateRight : main.rotateLeft) : name == "unlocker" ? main.buyStuff : name == "ShowRewardedAd" ? main.playAd2 : null;
		if (method == null) {
			Console.WriteLine("no button " + name);
		} else if (button != null && !button.interactable) {
			Console.WriteLine(name + ": the button is off");
		} else {
			// The arg is passed only when the method takes a parameter. An exception inside the
			// method arrives as TargetInvocationException, which Main logs.
			method.Invoke(main, method.GetParameters().Length == 0 ? null : new object[] { arg });
		}
		// A frame runs even when nothing was invoked, so every press costs one frame.
		Frames(1);
	}

	public void Slide(float value) {
		// Setting the value runs the slider's onValueChanged, which Scene wired to main's
		// masterVolume.
		main.volumeSlider.value = value;
		Frames(1);
	}

	public void Toggle() {
		main.fpsToggle.isOn = !main.fpsToggle.isOn;
		Frames(1);
	}

	string Point(Transform t) {
		// The result is in pixels from the screen's bottom left, rounded, in the same coordinates
		// that tap and drag take, so a reported point can be fed straight back.
		Vector3 p = Camera.main.WorldToScreenPoint(t.position);
		return Math.Round(p.x) + "," + Math.Round(p.y);
	}

	string Angles(Transform t) {
		Vector3 e = t.eulerAngles;
		return Math.Round(e.x) + "," + Math.Round(e.y) + "," + Math.Round(e.z);
	}

	/// <summary>
	/// Fields are read by reflection. A Text is listed only if it is active and not fully
	/// transparent, a Button only if it is interactable, and a GameObject only if it is active. A
	/// new public field of these types therefore shows up with no change here.
	/// </summary>
	public string Status() {
		StringBuilder labels = new StringBuilder(), buttons = new StringBuilder(), shown = new StringBuilder();
		foreach (FieldInfo f in typeof(MainScript).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
			object v = f.GetValue(main);
			if (v is Text t && t.gameObject.activeInHierarchy && t.color.a > 0) {
				labels.Append(" " + f.Name + "=\"" + t.text + "\"");
			} else if (v is Button b && b.interactable) {
				buttons.Append(" " + f.Name);
			} else if (v is GameObject g && g != null && g.activeInHierarchy) {
				shown.Append(" " + f.Name);
			}
		}
		GameObject piece = MainScript.insPiece;
		// The count compares each name's pref with 1, the value UnlockScript saves on unlocking.
		// The 28 matches the length of Scene.animalNames.
		return "t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "  high score " + PlayerPrefs.GetInt("high score") + "  animals "
			+ Scene.animalNames.Count(n => PlayerPrefs.GetInt(n) == 1) + "/28  volume " + AudioListener.volume + "  screen " + Screen.width + "x" + Screen.height
			+ "  " + Scene.fpsLabel.text + "\n  labels:" + labels + "\n  buttons on:" + buttons + "\n  shown:" + shown
			+ "\n  piece: " + (piece == null ? "none" : piece.name + " at " + Point(piece.transform) + " turned " + Angles(piece.transform)) + "  ring " + Point(main.circle.transform)
			+ "  placed " + MainScript.placedPieces.Count + "  rig height " + main.transform.position.y.ToString("0.00", CultureInfo.InvariantCulture)
			+ " turn " + Math.Round(main.transform.eulerAngles.y) + "  camera size " + Camera.main.orthographicSize.ToString("0.00", CultureInfo.InvariantCulture);
	}

	const string usage = "actions: tap X Y, drag X1 Y1 X2 Y2, press NAME [N], slide V, toggle, wait S";

	static void Main(string[] args) {
		// The first argument names the prefs file, which keeps prefs between runs. Without an
		// argument, playerprefs.txt in the working directory is used.
		Host host = new Host(args.Length > 0 ? args[0] : "playerprefs.txt");
		Console.WriteLine(host.Status());
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Numbers are parsed with the invariant culture, so 0.5 reads the same under any
			// locale. A bad number throws FormatException, and a missing one throws
			// IndexOutOfRangeException.
			Func<int, float> n = i => float.Parse(w[i], CultureInfo.InvariantCulture);
			if (w.Length == 0) {
				continue;
			}
			try {
				if (w[0] == "tap") {
					host.Tap(n(1), n(2));
				} else if (w[0] == "drag") {
					host.Drag(n(1), n(2), n(3), n(4));
				} else if (w[0] == "press") {
					// The number after the name is truncated: press moveAnimal 1.7 passes 1.
					host.Press(w[1], w.Length > 2 ? (int)n(2) : 0);
				} else if (w[0] == "slide") {
					host.Slide(n(1));
				} else if (w[0] == "toggle") {
					host.Toggle();
				} else if (w[0] == "wait") {
					host.Wait(n(1));
				} else {
					Console.WriteLine(usage);
					continue;
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine(usage);
				continue;
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.Message);
			}
			Console.WriteLine(host.Status());
		}
	}
}
