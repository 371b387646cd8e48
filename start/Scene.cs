// The scene, built in code in its plainest working form: the camera rig with MainScript, the platform, the
// target with the ring and the mover, an object for each of MainScript's fields, the 28 animals as blank
// boxes and the scripts that answer MainScript's messages.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Order matters: UnlockScript pools indices 0–10, 11–22 and 23 onward separately. Each name is
	/// also the pref key that marks that animal unlocked.
	/// </summary>
	public static readonly string[] animalNames = { "sheep", "snail", "turtle", "rhino", "ladybug", "bison", "penguin", "porcupine", "elephant", "bear", "hippo",
		"bee", "tiger", "piggy", "kitty", "frog", "raccoon", "mouse", "zebra", "doggy", "alligator", "cat", "cow", "chick", "chicken", "monkey", "fish", "duck" };
	/// <summary>
	/// Build sets this, and Host.Status prints the FPS script's text from it.
	/// </summary>
	public static Text fpsLabel;

	public static MainScript Build() {
		// Clears objects, pending Invokes, tweens, time and input, so a rebuilt scene starts from
		// time zero.
		Engine.Reset();
		// This is the point that the rig, target, low point and platform are all stacked above.
		Vector3 axis = new Vector3(-0.9646f, 0, 4.0214f);
		GameObject rig = new GameObject("rig");
		rig.transform.position = axis + new Vector3(0, 0.5f, 0);
		MainScript main = rig.AddComponent<MainScript>();
		rig.AddComponent<CameraFollow>();
		main.rotateScript = rig.AddComponent<RotateCam>();
		// RotateCam starts disabled, so its Update never runs and drags do not turn the rig until
		// it is enabled.
		main.rotateScript.enabled = false;
		// Each public field gets a fresh object named after it: a GameObject field gets an empty
		// object, a Transform field an object's transform, and another component field an object
		// carrying that component. Rigidbody fields and component types outside any namespace,
		// such as SuperTextMesh, stay null.
		foreach (FieldInfo f in typeof(MainScript).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
			if (f.FieldType == typeof(GameObject)) {
				f.SetValue(main, new GameObject(f.Name));
			} else if (f.FieldType == typeof(Transform) || f.FieldType == typeof(RectTransform)) {
				f.SetValue(main, new GameObject(f.Name, f.FieldType).transform);
			} else if (f.FieldType.IsSubclassOf(typeof(Component)) && f.FieldType.Namespace != null && f.FieldType != typeof(Rigidbody)) {
				f.SetValue(main, new GameObject(f.Name).AddComponent(f.FieldType));
			}
		}
		main.whichMode = 1;
		main.sound = new[] { new AudioClip { name = "drop" }, new AudioClip { name = "coin" } };
		main.myRenderTexture = new RenderTexture(665, 1182);
		main.screenShotTex.material.mainTexture = main.myRenderTexture;

		// Parenting keeps the world position, and the local pose set next overrides it. From 1.5
		// up and 2.598 back, tilted 30 degrees down, the camera looks at the rig's origin from 3
		// units away and moves and turns with the rig.
		main.orthoCam.parent = rig.transform;
		main.orthoCam.localPosition = new Vector3(0, 1.5f, -2.598f);
		main.orthoCam.localRotation = Quaternion.Euler(new Vector3(30, 0, 0));
		// Camera.main finds the active camera by this tag.
		main.orthoCam.gameObject.tag = "MainCamera";
		main.orthoCam.gameObject.AddComponent<Camera>().orthographicSize = 0.85f;
		main.newCam.parent = main.newCamParent;

		main.target.position = axis + new Vector3(0, 0.319f, 0);
		main.lowPoint.position = axis + new Vector3(0, 0.169f, 0);
		// The platform box is 0.1 wide, and its top lies 0.269 above the axis point. A falling
		// piece stops on that top, as Rigidbody.Fall rests on the highest non-trigger box below
		// it.
		Box(new GameObject("platform"), axis + new Vector3(0, 0.219f, 0), new Vector3(0.1f, 0.1f, 0.1f));
		GameObject ring = main.circle.gameObject;
		ring.transform.parent = main.target;
		// The ring is a trigger, so falling pieces pass through it, but rays still hit it.
		Box(ring, main.target.position + new Vector3(0, 0.58f, 0), new Vector3(0.3f, 0.02f, 0.3f)).isTrigger = true;
		ring.tag = "Piece";
		main.movePiecer.transform.parent = main.target;
		// The mover is a 4 by 4 flat trigger at the ring's height. It starts inactive below, which
		// keeps it out of raycasts until shown.
		Box(main.movePiecer, ring.transform.position, new Vector3(4, 0.01f, 4)).isTrigger = true;
		main.movePiecer.tag = "mover";

		main.texter3.transform.parent = main.photo.transform;
		main.endScore.transform.parent = main.photo.transform;
		main.endHighScore.transform.parent = main.photo.transform;
		main.adTimer.transform.parent = main.adTimer2.transform;
		// An object is active in the hierarchy only if its parents are, so the labels parented to
		// photo and adTimer2 above start hidden too.
		foreach (GameObject g in new[] { main.movePiecer, main.newCamParent.gameObject, main.newCam2.gameObject, main.fader, main.fader33, main.photo, main.uiCloud1, main.uiCloud2, main.uiCloud3,
			main.adTimer2, main.pieceMoveImage, main.pieceMoveImage2, main.pieceMoveImage3, main.pieceMoveImage4 }) {
			g.SetActive(false);
		}
		// With alpha 0, these labels are left out of Host.Status's shown labels until a fade
		// raises it.
		main.fader3.color.a = main.endScore.color.a = main.endHighScore.color.a = main.adTimer.color.a = main.indicator.material.color.a = 0;
		// The slider's number is dropped, and masterVolume is called with no argument.
		main.volumeSlider.onValueChanged = v => main.masterVolume();
		main.fpsToggle.onValueChanged = main.fps;

		// Prefabs sit under an inactive parent, so they never wake, update, fall or get hit by
		// rays. Instantiate copies them to the root, where the copy is active.
		GameObject prefabs = new GameObject("prefabs");
		prefabs.SetActive(false);
		foreach (GameObject g in new[] { main.confetti, main.coinsfetti, main.poof, main.tapeItem }) {
			g.transform.parent = prefabs.transform;
		}
		UnlockScript unlock = main.unlockScreen.AddComponent<UnlockScript>();
		unlock.main = main;
		unlock.animals = new GameObject[animalNames.Length];
		for (int i = 0; i < animalNames.Length; i++) {
			GameObject animal = new GameObject(animalNames[i]);
			animal.transform.parent = prefabs.transform;
			// Physics.Raycast passes over layer 2, so rays go through the animals.
			animal.layer = 2;
			Box(animal, Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f));
			// A kinematic body does not fall, so a piece stays put until GoDown or unfreeze clears
			// this.
			animal.AddComponent<Rigidbody>().isKinematic = true;
			// Each PieceScript uses the animal itself as its rotater and a child as its targeter.
			// Instantiate remaps both fields to the copy's own transforms, so Awake registers the
			// copy's transforms.
			PieceScript piece = animal.AddComponent<PieceScript>();
			piece.rotater = animal.transform;
			piece.targeter = new GameObject("targeter").transform;
			piece.targeter.parent = animal.transform;
			unlock.animals[i] = animal;
		}
		// adThing is not in the hidden list, so AdTimer's Update runs from the first frame.
		main.adThing.AddComponent<AdTimer>().main = main;
		// The FPS label is not one of MainScript's fields, so Status prints it on its own instead
		// of in the label list.
		GameObject label = new GameObject("fps", typeof(Text), typeof(FPS));
		fpsLabel = label.GetComponent<Text>();
		label.GetComponent<FPS>().myText = fpsLabel;
		return main;
	}

	/// <summary>
	/// Places the object and gives it a box collider of that local size, centred on the object. The
	/// collider is returned so callers can make it a trigger.
	/// </summary>
	static BoxCollider Box(GameObject g, Vector3 position, Vector3 size) {
		g.transform.position = position;
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}
}
