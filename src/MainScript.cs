/*
 * Runs the stacking loop for one scene. It spawns a random piece above a target marker and lets
 * the player steer and spin it, then drops it and waits for it to settle before counting it as
 * placed and spawning the next. A round ends when a dropping piece falls below the last settled
 * height. The same component also turns drag gestures into camera yaw and height, opens the pause,
 * animal and zoom views by tweening the camera and UI panels, and switches the on-screen buttons
 * on and off with repeated interactable checks. Coins, unlocked animals, volume, the resolution
 * choice and scores live in PlayerPrefs and are read back whenever a button state is decided. Many
 * steps are chained with Invoke delays whose order matters, and the static fields are shared by
 * every instance and any other script that reads them.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using System.Xml.Serialization;
using DG.Tweening;

public class MainScript : MonoBehaviour
{

	public Ray ray;
	public Ray ray2;
	public RaycastHit hit;
	public Transform target;
	public static Transform  target2;
	/// <summary>
	/// Prefab pools that needAPiece draws from: this one for about 65% of spawns, the next for
	/// about 25% and the third for about 10%. Whichever pool is picked must hold at least one
	/// prefab, because the index drawn from an empty pool is 0.
	/// </summary>
	public static List<GameObject> usableNewPieces = new List<GameObject>();
	public static List<GameObject> usableNewPieces2 = new List<GameObject>();
	public static List<GameObject> usableNewPieces3 = new List<GameObject>();

	public Vector3 originalSpot;
	public Vector3 originalCenter;
	/// <summary>
	/// The piece that is being steered or dropped right now. needAPiece sets it, and skipPiece and
	/// Reset destroy it.
	/// </summary>
	public static GameObject insPiece;
	/// <summary>
	/// True from the moment the piece is dropped until it settles or the round ends. While it is
	/// set, Update watches the piece for settling and game over instead of sliding it toward the
	/// target.
	/// </summary>
	public bool checkIfItStays;
	/// <summary>
	/// Settled pieces in placement order. The rigidbody list beside it is filled in the same step,
	/// and Reset clears both.
	/// </summary>
	public static List<Transform> placedPieces = new List<Transform>();
	public static List<Rigidbody> placedPiecesRigidbodies = new List<Rigidbody>();
	/// <summary>
	/// lastPos through lastPos6 are a six-frame history of the dropping piece's position, shifted
	/// once per frame. The piece counts as settled when its current position equals lastPos6, the
	/// position from six frames earlier.
	/// </summary>
	public Vector3 lastPos;
	public Vector3 lastPos2;
	public Vector3 lastPos3;
	public Vector3 lastPos4;
	public Vector3 lastPos5;
	public Vector3 lastPos6;
	public GameObject confetti;
	public GameObject coinsfetti;
	/// <summary>
	/// oldMouse is the pointer position at the previous drag step. oldMouse2 is the one before
	/// that, and the release velocity is measured from it.
	/// </summary>
	public Vector3 oldMouse;
	public Vector3 oldMouse2;
	public bool movement;
	public bool rotate;
	/// <summary>
	/// After a release, accel is the camera's remaining yaw in degrees per frame and accel2 its
	/// remaining vertical glide in units per frame. Both decay toward zero.
	/// </summary>
	public float accel;
	public float accel2;
	public float kevin;
	/// <summary>
	/// Cleared whenever a gesture or a menu takes over the camera, and set again when normal play
	/// resumes.
	/// </summary>
	public static bool camFollow;
	public int score;
	public SuperTextMesh texter;
	public SuperTextMesh coins;
	public Text texter2;
	public Text texter3;
	public Text newCoins;
	public Text coins2;
	public Text animalStats;
	/// <summary>
	/// Set when a press starts away from a piece. If the release comes while it is still set and no
	/// camera drag has begun, the piece is dropped.
	/// </summary>
	public bool allowed;
	/// <summary>
	/// Set when a press starts on a piece. A release without a drag drops the piece, while a drag
	/// turns the press into movePiece mode.
	/// </summary>
	public bool dropOrNot;
	public bool movePiece;
	public GameObject movePiecer;
	public Renderer indicator;
	public static bool gamePlaying;
	public GameObject title;
	public RectTransform uiCam;
	public Vector3 targetOriginalSpot;
	public Vector3 originalHitSpot;
	public Vector3 targetPos;
	public bool firstTime;
	public GameObject animalMoverCollider;
	public bool moverCollider;
	public bool titleDestroyed;
	public Transform orthoCam;
	public Vector3 orthoCamStart;
	/// <summary>
	/// Amplitude of the random offset applied to the ortho camera. Update eases it toward zero.
	/// </summary>
	public static float screenShake;
	public Button skipButton;
	public Button animalButton;
	public Button zoomButton;
	public Button optionsButton;
	public Button leftButton;
	public Button rightButton;
	public GameObject tapeItem;
	public int tapeCount;
	/// <summary>
	/// Set by UI buttons through buttonDownNow so that the tap that pressed a button is not also
	/// read as a game gesture. It is cleared on release.
	/// </summary>
	public bool buttonDown;
	public GameObject pieceMoveImage;
	public GameObject pieceMoveImage2;
	public GameObject pieceMoveImage3;
	public GameObject pieceMoveImage4;
	/// <summary>
	/// A drop is accepted only while this is 15 or less. Every pointer release resets it to 0.
	/// </summary>
	public int spinCounter;
	public static float rotateSpeed;
	public SpriteRenderer circle;
	public int adCounter;
	public bool alreadyDone;
	public Rigidbody insPieceRigidbody;
	/// <summary>
	/// Position of the last settled piece. A dropping piece whose y goes below this ends the round,
	/// and Reset puts it back to the origin.
	/// </summary>
	public Vector3 previousHeight;
	public bool gameOverStart;
	public Renderer display;
	public Renderer screenShotTex;
	public Texture2D tex;
	public GameObject fader;
	public SpriteRenderer fader2;
	public GameObject fader33;
	public Image fader3;

	public GameObject photo;
	/// <summary>
	/// A second way to end the round, set through triggerEnd and cleared in Reset.
	/// </summary>
	public static bool gameOverTrigger;
	public bool readyToRestart;
	public AudioClip[] sound;
	public AudioSource myAudio;
	public RectTransform shareIcon;
	public RectTransform restartIcon;
	public RectTransform adsIcon;
	public Transform newCam;
	public Camera newCamCam;
	public Transform newCam2;
	public Transform newCamParent;
	public Vector3 startPosNewCam;
	public Vector3 startPosNewCam2;
	public RenderTexture myRenderTexture;


	public RectTransform presentIcon;
	public Button presentButton;
	public RectTransform presentIcon2;
	public Button presentButton2;
	public RectTransform achievementIcon;
	public RectTransform leaderboardIcon;

	public GameObject skipIcon;
	public GameObject animalIcon;
	public GameObject zoomIcon;
	public GameObject optionsIcon;
	public GameObject leftIcon;
	public GameObject rightIcon;
	/// <summary>
	/// With 0, the score and coin counts go to the rich-text mesh fields; with any other value they
	/// go to the UI Text fields.
	/// </summary>
	public int whichMode;


	public Transform lowPoint;
	public float midPoint;
	public Vector3 oldPosition;
	public RotateCam rotateScript;

	public GameObject coiner;
	public GameObject coiner2;
	public GameObject poof;


	public RectTransform pauseReset;
	public RectTransform pauseVolume;
	public RectTransform animolHolder;
	public RectTransform pauseThird;
	public RectTransform pausePlay;
	public RectTransform pauseCredits;
	public RectTransform coinsHolder;

	public Button buyStuff;
	public RectTransform animals;
	public GameObject animals2;


	public GameObject uiCloud1;
	public GameObject uiCloud2;
	public GameObject uiCloud3;
	public bool doer1;
	public bool doer2;
	public bool doer3;

	public Slider volumeSlider;


	public bool skipping;

	public Text endScore;
	public Text endHighScore;

	public static Transform currentTargeter;

	public RectTransform playAd;
	public Button playAd2;
	public Text adTimer;
	public GameObject adTimer2;

	public GameObject adThing;

	public static Transform currentRotater;
	/// <summary>
	/// Manual spin state: 0 is idle or auto-spin, 1 and 2 spin the piece in opposite directions,
	/// and 3 eases the spin back to rest.
	/// </summary>
	public int rotatePiece;
	public float rotateAmount;
	/// <summary>
	/// At 10 or more the idle auto-spin runs. needAPiece sets it to 10 and moveAnimal sets it to 0.
	/// </summary>
	public float autoRotate;

	public Button rotateRight;

	public GameObject rotateRight2;

	public Button rotateLeft;

	public GameObject rotateLeft2;

	public AudioClip tssp;

	public int myInt;

	/// <summary>
	/// Frame counter. When it reaches 5 the game-over camera pair is switched off, so those cameras
	/// stay active for about five frames after game over.
	/// </summary>
	public int closeCam;

	public GameObject unlockScreen;

	public int presentCounter;
	/// <summary>
	/// Set once all 28 animals are unlocked. While set, the present and buy buttons are left
	/// disabled; nothing in this class clears it.
	/// </summary>
	public static bool presentOff;
	public static bool doOnlyOnce;
	/// <summary>
	/// Static, so the count carries across scene reloads. Every sixth Reset tries to show an ad.
	/// </summary>
	public static int myPlays;

	public Toggle fpsToggle;

	/// <summary>
	/// fps does nothing but set this flag on its first call while it is false. That swallows the
	/// callback Awake can trigger by assigning fpsToggle.isOn.
	/// </summary>
	public bool toggleGo;

	public GameObject starter;

	public Image preview;

	/// <summary>
	/// Counts the frames spent waiting for a dropped piece to settle. At 500 the piece is accepted
	/// anyway.
	/// </summary>
	public int checkWaiter;


	//in app purchase stuffs
	public const string CONSUMABLE_PRODUCT_ID	= "coins1";

	/// <summary>
	/// When the store client is connected, this subscribes the result handler and starts the
	/// purchase. Otherwise it only starts connecting, and the player has to tap again once the
	/// connection is up.
	/// </summary>
	public void PurchaseCoins() {
		if(UM_InAppPurchaseManager.Client.IsConnected) {
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
			UM_InAppPurchaseManager.Client.Purchase (CONSUMABLE_PRODUCT_ID);
		} else {
			UM_InAppPurchaseManager.Client.Connect();
		}
	}

	/// <summary>
	/// Shows the achievements UI if the game service is connected; otherwise it only starts
	/// connecting. Leaderboard below follows the same pattern.
	/// </summary>
	public void Achievements() {
		if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			UM_GameServiceManager.Instance.ShowAchievementsUI();

		} else {
			UM_GameServiceManager.Instance.Connect();
		}
	}

	public void Leaderboard () {

		if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			UM_GameServiceManager.Instance.ShowLeaderBoardUI("high_score");

		} else {
			UM_GameServiceManager.Instance.Connect();
		}
	}

	/// <summary>
	/// The handler unsubscribes before anything else, so it runs once per purchase and repeated
	/// taps cannot pile up handlers. On success the consumable is consumed and its transaction
	/// finished before getCoin3 adds 500 coins.
	/// </summary>
	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;

		if(result.isSuccess) {
			UM_InAppPurchaseManager.Client.Consume (CONSUMABLE_PRODUCT_ID);
			UM_InAppPurchaseManager.Client.FinishTransaction (CONSUMABLE_PRODUCT_ID);
			getCoin3();

		} else {
			UM_NotificationController.Instance.ShowNotificationPoup ("Something went wrong", "Please try again. If the error persists, try restarting the app.");
		}
	}

	/// <summary>
	/// Stores the screen size with "width" as the shorter side, so later resolution changes work in
	/// either orientation. For example, a 1920×1080 landscape screen is stored as width 1080 and
	/// height 1920.
	/// </summary>
	void Awake() {
		if (Screen.height > Screen.width) {
			PlayerPrefs.SetInt ("width", Screen.width);
			PlayerPrefs.SetInt ("height", Screen.height);
		} else {
			PlayerPrefs.SetInt ("height", Screen.width);
			PlayerPrefs.SetInt ("width", Screen.height);
		}

	
		// Res 1 means the half-resolution option was chosen. A stored 1080×1920 becomes 540×960,
		// with the two values swapped to match the current orientation.
		if(PlayerPrefs.GetInt ("Res") == 1) {
			int a = Mathf.RoundToInt(PlayerPrefs.GetInt("width") * 0.5f);
			int b = Mathf.RoundToInt(PlayerPrefs.GetInt("height") * 0.5f);

			if (Screen.height > Screen.width) {
				Screen.SetResolution (a, b, true, 60); 
			} else {
				Screen.SetResolution (b, a, true, 60);
			}
			fpsToggle.isOn = true;

		}

		// On first run the volume is set to full and five random animals are unlocked. Two draws
		// come from 0–10, two from 11–22 and one from 23–27, because the int Range upper bound is
		// exclusive. Draws can repeat, so fewer than five distinct animals may be unlocked.
		if(PlayerPrefs.GetInt ("firstTime") == 0) {
			PlayerPrefs.SetFloat ("volume", 1);

			PlayerPrefs.SetInt ("firstTime", 1);




			for(int i = 0; i < 5; i++) {
				if(i == 0 || i == 1) {
					myInt = UnityEngine.Random.Range(0, 11);
				}
				if(i == 2 || i == 3) {
					myInt = UnityEngine.Random.Range(11, 23);
				}
				if(i == 4) {
					myInt = UnityEngine.Random.Range (23, 28);
				}

				// Maps each index to one of the 28 animal keys. The second block uses the same
				// order, and checkPresent reads the same keys.
				if(myInt == 0) {
					PlayerPrefs.SetInt ("sheep", 1);
				}
				if(myInt == 1) {
					PlayerPrefs.SetInt ("snail", 1);
				}
				if(myInt == 2) {
					PlayerPrefs.SetInt ("turtle", 1);
				}
				if(myInt == 3) {
					PlayerPrefs.SetInt ("rhino", 1);
				}
				if(myInt == 4) {
					PlayerPrefs.SetInt ("ladybug", 1);
				}
				if(myInt == 5) {
					PlayerPrefs.SetInt ("bison", 1);
				}
				if(myInt == 6) {
					PlayerPrefs.SetInt ("penguin", 1);
				}
				if(myInt == 7) {
					PlayerPrefs.SetInt ("porcupine", 1);
				}
				if(myInt == 8) {
					PlayerPrefs.SetInt ("elephant", 1);
				}
				if(myInt == 9) {
					PlayerPrefs.SetInt ("bear", 1);
				}
				if(myInt == 10) {
					PlayerPrefs.SetInt ("hippo", 1);
				}
				if(myInt == 11) {
					PlayerPrefs.SetInt ("bee", 1);
				}
				if(myInt == 12) {
					PlayerPrefs.SetInt ("tiger", 1);
				}
				if(myInt == 13) {
					PlayerPrefs.SetInt ("piggy", 1);
				}
				if(myInt == 14) {
					PlayerPrefs.SetInt ("kitty", 1);
				}
				if(myInt == 15) {
					PlayerPrefs.SetInt ("frog", 1);
				}
				if(myInt == 16) {
					PlayerPrefs.SetInt ("raccoon", 1);
				}
				if(myInt == 17) {
					PlayerPrefs.SetInt ("mouse", 1);
				}
				if(myInt == 18) {
					PlayerPrefs.SetInt ("zebra", 1);
				}
				if(myInt == 19) {
					PlayerPrefs.SetInt ("doggy", 1);
				}
				if(myInt == 20) {
					PlayerPrefs.SetInt ("alligator", 1);
				}
				if(myInt == 21) {
					PlayerPrefs.SetInt ("cat", 1);
				}
				if(myInt == 22) {
					PlayerPrefs.SetInt ("cow", 1);
				}
				if(myInt == 23) {
					PlayerPrefs.SetInt ("chick", 1);
				}
				if(myInt == 24) {
					PlayerPrefs.SetInt ("chicken", 1);
				}
				if(myInt == 25) {
					PlayerPrefs.SetInt ("monkey", 1);
				}
				if(myInt == 26) {
					PlayerPrefs.SetInt ("fish", 1);
				}
				if(myInt == 27) {
					PlayerPrefs.SetInt ("duck", 1);
				}
			}
			UM_GameServiceManager.Instance.Connect();
		}

		// A second one-time grant with the same five draws. On a fresh install both blocks run in
		// the same Awake, which makes up to ten draws.
		if(PlayerPrefs.GetInt ("secondTime") == 0) {
			PlayerPrefs.SetInt ("secondTime", 1);
			for(int i = 0; i < 5; i++) {
				if(i == 0 || i == 1) {
					myInt = UnityEngine.Random.Range(0, 11);
				}
				if(i == 2 || i == 3) {
					myInt = UnityEngine.Random.Range(11, 23);
				}
				if(i == 4) {
					myInt = UnityEngine.Random.Range (23, 28);
				}

				if(myInt == 0) {
					PlayerPrefs.SetInt ("sheep", 1);
				}
				if(myInt == 1) {
					PlayerPrefs.SetInt ("snail", 1);
				}
				if(myInt == 2) {
					PlayerPrefs.SetInt ("turtle", 1);
				}
				if(myInt == 3) {
					PlayerPrefs.SetInt ("rhino", 1);
				}
				if(myInt == 4) {
					PlayerPrefs.SetInt ("ladybug", 1);
				}
				if(myInt == 5) {
					PlayerPrefs.SetInt ("bison", 1);
				}
				if(myInt == 6) {
					PlayerPrefs.SetInt ("penguin", 1);
				}
				if(myInt == 7) {
					PlayerPrefs.SetInt ("porcupine", 1);
				}
				if(myInt == 8) {
					PlayerPrefs.SetInt ("elephant", 1);
				}
				if(myInt == 9) {
					PlayerPrefs.SetInt ("bear", 1);
				}
				if(myInt == 10) {
					PlayerPrefs.SetInt ("hippo", 1);
				}
				if(myInt == 11) {
					PlayerPrefs.SetInt ("bee", 1);
				}
				if(myInt == 12) {
					PlayerPrefs.SetInt ("tiger", 1);
				}
				if(myInt == 13) {
					PlayerPrefs.SetInt ("piggy", 1);
				}
				if(myInt == 14) {
					PlayerPrefs.SetInt ("kitty", 1);
				}
				if(myInt == 15) {
					PlayerPrefs.SetInt ("frog", 1);
				}
				if(myInt == 16) {
					PlayerPrefs.SetInt ("raccoon", 1);
				}
				if(myInt == 17) {
					PlayerPrefs.SetInt ("mouse", 1);
				}
				if(myInt == 18) {
					PlayerPrefs.SetInt ("zebra", 1);
				}
				if(myInt == 19) {
					PlayerPrefs.SetInt ("doggy", 1);
				}
				if(myInt == 20) {
					PlayerPrefs.SetInt ("alligator", 1);
				}
				if(myInt == 21) {
					PlayerPrefs.SetInt ("cat", 1);
				}
				if(myInt == 22) {
					PlayerPrefs.SetInt ("cow", 1);
				}
				if(myInt == 23) {
					PlayerPrefs.SetInt ("chick", 1);
				}
				if(myInt == 24) {
					PlayerPrefs.SetInt ("chicken", 1);
				}
				if(myInt == 25) {
					PlayerPrefs.SetInt ("monkey", 1);
				}
				if(myInt == 26) {
					PlayerPrefs.SetInt ("fish", 1);
				}
				if(myInt == 27) {
					PlayerPrefs.SetInt ("duck", 1);
				}
			}
		}

		// Restores the saved volume to both the listener and the slider, then hides the play
		// controls until destroyTitle shows them.
		UM_InAppPurchaseManager.Client.Connect ();
		AudioListener.volume = PlayerPrefs.GetFloat ("volume");
		volumeSlider.value = PlayerPrefs.GetFloat ("volume");
		rotateSpeed = 30;
		Application.targetFrameRate = 60;
	
		skipIcon.SetActive (false);
		leftIcon.SetActive (false);
		rightIcon.SetActive (false);
		animalIcon.SetActive (false);
		zoomIcon.SetActive (false);
		optionsIcon.SetActive (false);

		coiner.SetActive (false);
		coiner2.SetActive (false);
		rotateRight2.SetActive (false);
		rotateLeft2.SetActive (false);
		// checkPresent runs after the unlock grants, so its count includes animals granted in this
		// Awake.
		checkPresent ();
	}

	/// <summary>
	/// Records the camera's and the target's home positions. restart and the camera height clamp
	/// rely on these. The camera is then raised to y 3 and the first piece is scheduled for 0.2 s
	/// later.
	/// </summary>
	void Start() {
		originalSpot = transform.position;
		originalCenter = target.transform.position;
		transform.position = new Vector3(transform.position.x, 3, transform.position.z);
		orthoCamStart = orthoCam.localPosition;
		if(whichMode == 0) {
			texter.Text = " ";
		} else {
			texter2.text = " ";
		}
		if(!doOnlyOnce) {
			doOnlyOnce = true;
		}
		if(whichMode == 0) {
			coins.Text = PlayerPrefs.GetInt ("coins").ToString();
		} else {
			coins2.text = PlayerPrefs.GetInt ("coins").ToString();
		}
		// A skip costs 10 coins, so the skip button is enabled only at 10 or more. The same check
		// is repeated everywhere the buttons are switched back on.
		if(PlayerPrefs.GetInt ("coins") >= 10) {
			skipButton.interactable = true;
		} else {
			skipButton.interactable = false;
		}
		Invoke("getAPiece", 0.2f);
	}

	void getAPiece() {
		needAPiece();
	}

	/// <summary>
	/// Points target2 at the target so the steering lerp in Update has a destination. The title is
	/// removed 1 s later, while the UI camera slides away over 0.4 s.
	/// </summary>
	void StartUp() {
		camFollow = true;
		target2 = target;
		gamePlaying = true;
		Invoke ("destroyTitle", 1f);
		uiCam.DOAnchorPos3D (new Vector3 (0, 325, -44), 0.4f);
	}

	public void unlocker() {
		unlockScreen.SendMessage("unlockAnimol");
	}

	/// <summary>
	/// Refreshes both coin labels from PlayerPrefs after an unlock has spent coins.
	/// </summary>
	public void AnimolUnlockedDoCoins() {
		coins2.text = PlayerPrefs.GetInt ("coins").ToString();
		newCoins.text = PlayerPrefs.GetInt ("coins").ToString();
	}

	/// <summary>
	/// Runs only at 10 coins or more. The coins are taken away through an Invoke with no delay, and
	/// a poof is parented to the camera and nudged 0.361 along its local z. The piece shrinks over
	/// 0.2 s, is destroyed at 0.25 s, and the next piece spawns at 0.3 s. skipping blocks both drop
	/// paths in Update until finishSkip clears it, about 0.55 s after the tap.
	/// </summary>
	public void skipAnimal() {
		if(PlayerPrefs.GetInt ("coins") >= 10) {
			Invoke ("loseCoinSkip", 0);
			GameObject poofer = Instantiate (poof, new Vector3 (insPiece.transform.position.x, insPiece.transform.position.y, insPiece.transform.position.z), Quaternion.identity);
			poofer.transform.eulerAngles = Camera.main.transform.eulerAngles;
			poofer.transform.parent = Camera.main.transform;
			poofer.transform.localPosition = new Vector3(poofer.transform.localPosition.x, poofer.transform.localPosition.y, poofer.transform.localPosition.z-0.361f);
			insPiece.transform.DOScale (new Vector3(0, insPiece.transform.localScale.z, 0), 0.2f);
			Invoke ("skipPiece", 0.25f);
			Invoke ("needAPiece", 0.3f);


			skipButton.interactable = false;
			zoomButton.interactable = false;
			animalButton.interactable = false;
			optionsButton.interactable = false;
			leftButton.interactable = false;
			rightButton.interactable = false;
			rotateRight.interactable = false;
			rotateLeft.interactable = false;
			skipping = true;
		}
	}

	/// <summary>
	/// Tweens the camera down to about y −1.78. Update opens the pause panels once the camera
	/// passes −0.125 (the doer1 flag). toggleGo is set here, so fps toggles made from this menu are
	/// applied.
	/// </summary>
	public void pause() {
		toggleGo = true;
		camFollow = false;
		doer1 = true;
		oldPosition = transform.position;
		transform.DOMove(new Vector3(transform.position.x, -1.782823f, transform.position.z),1f).SetEase(Ease.InOutSine);
		skipButton.interactable = false;
		zoomButton.interactable = false;
		animalButton.interactable = false;
		optionsButton.interactable = false;
		leftButton.interactable = false;
		rightButton.interactable = false;
		rotateRight.interactable = false;
		rotateLeft.interactable = false;
		gamePlaying = false;
	}
	/// <summary>
	/// Turns the current piece 90° about its local X axis for 1 and about its local Z axis
	/// otherwise, over 0.25 s. The controls come back at 0.3 s, just after the tween ends.
	/// </summary>
	public void flipAnimal(int x) {
		skipButton.interactable = false;
		zoomButton.interactable = false;
		animalButton.interactable = false;
		optionsButton.interactable = false;
		leftButton.interactable = false;
		rightButton.interactable = false;
		rotateRight.interactable = false;
		rotateLeft.interactable = false;
		if (x == 1) {
			currentRotater.DORotate (new Vector3 (90, 0, 0), 0.25f, RotateMode.LocalAxisAdd).SetEase(Ease.OutBounce);
		} else {
			currentRotater.DORotate (new Vector3 (0, 0, 90), 0.25f, RotateMode.LocalAxisAdd).SetEase(Ease.OutBounce);
		}
		myAudio.PlayOneShot (tssp);
		Invoke ("turnStuffOnAgain", 0.3f);
	}

	/// <summary>
	/// Ignored while the options button is disabled, which is the case during any other action. It
	/// picks a spin direction (1 or 2) and disables the opposite direction button. Setting
	/// autoRotate to 0 means the piece does not go back to idle spinning once this manual spin
	/// ends.
	/// </summary>
	public void moveAnimal(int x) {
		if (optionsButton.interactable) {
			skipButton.interactable = false;
			zoomButton.interactable = false;
			animalButton.interactable = false;
			optionsButton.interactable = false;
			rotateRight.interactable = false;
			rotateLeft.interactable = false;
			if (x == 1) {
				rotatePiece = 1;
				leftButton.interactable = false;
			} else {
				rotatePiece = 2;
				rightButton.interactable = false;
			}
			autoRotate = 0;



		}
	}

	/// <summary>
	/// Acts only during spin state 1 or 2. It switches to state 3 so that Update eases the spin to
	/// zero, and re-enables the controls.
	/// </summary>
	public void endMoveAnimal() {
		if (rotatePiece == 1 || rotatePiece == 2) {
			if (PlayerPrefs.GetInt ("coins") >= 10) {
				skipButton.interactable = true;
			} else {
				skipButton.interactable = false;
			}
			zoomButton.interactable = true;
			optionsButton.interactable = true;
			leftButton.interactable = true;
			rightButton.interactable = true;
			animalButton.interactable = true;
			rotateRight.interactable = true;
			rotateLeft.interactable = true;
			rotatePiece = 3;
		}
	}


	public void endFade() {
		fader33.SetActive (false);
	}

	/// <summary>
	/// Tweens the camera down to y −9.21, and Update opens the animal panel once the camera passes
	/// −0.125 (the doer3 flag). The buy button is enabled at 50 coins or more unless every animal
	/// is already unlocked.
	/// </summary>
	public void animalsz() {
		camFollow = false;
		doer3 = true;
		oldPosition = transform.position;
		transform.DOMove (new Vector3 (transform.position.x, -9.21f, transform.position.z), 1f).SetEase(Ease.InOutSine);
		skipButton.interactable = false;
		zoomButton.interactable = false;
		animalButton.interactable = false;
		optionsButton.interactable = false;
		leftButton.interactable = false;
		rightButton.interactable = false;
		rotateRight.interactable = false;
		rotateLeft.interactable = false;
		if (!presentOff) {
			if (PlayerPrefs.GetInt ("coins") >= 50) {
				buyStuff.interactable = true;
			} else {
				buyStuff.interactable = false;
			}
		}
		newCoins.text = PlayerPrefs.GetInt ("coins").ToString ();
		gamePlaying = false;
	}


	/// <summary>
	/// Applies the slider value live. It is written to PlayerPrefs only when resume or
	/// resumeAndReset runs.
	/// </summary>
	public void masterVolume() {
		AudioListener.volume = volumeSlider.value;
	}

	/// <summary>
	/// Opens an external page chosen by button index. Indices other than 0–2 do nothing.
	/// </summary>
	public void link(int x) {
		if (x == 0) {
			Application.OpenURL ("");
		} else if (x == 1) {
			Application.OpenURL ("https://soundcloud.com/example-artist");
		} else if (x == 2) {
			Application.OpenURL ("http://www.suriyun.com/");
		}
	}

	/// <summary>
	/// Closes the pause or animal view. The overlay fades over 0.5 s, the camera returns to the
	/// position saved when the menu opened, and the panels move back out. resume2 brings back play
	/// and the buttons after the 1 s tween, and doer2 lets Update hide the clouds once the camera
	/// has risen.
	/// </summary>
	public void resume() {
		doer2 = true;
		fader3.DOFade (0, 0.5f);
		Invoke ("endFade", 0.5f);
		transform.DOMove (oldPosition, 1f).SetEase (Ease.InOutSine);
		pausePlay.DOAnchorPos3D (new Vector3 (0, -58, -12), 1f);
		pauseCredits.DOAnchorPos3D (new Vector3 (0, -93.4f, -578), 1f);
		pauseReset.DOAnchorPos3D (new Vector3 (0, -58, -314), 1f);
		pauseVolume.DOAnchorPos3D (new Vector3 (-63, -58, -456), 1.1f);
		coinsHolder.DOAnchorPos3D (new Vector3 (55, -341.5f, -453.9f), 1f);
		animolHolder.DOAnchorPos3D(new Vector3(0, -350, 0), 1f);
		Invoke ("resume2", 1f);
		PlayerPrefs.SetFloat ("volume", AudioListener.volume);
	}

	void resume2() {
		gamePlaying = true;
		if (PlayerPrefs.GetInt ("coins") >= 10) {
			skipButton.interactable = true;
		} else {
			skipButton.interactable = false;
		}
		zoomButton.interactable = true;
		optionsButton.interactable = true;
		leftButton.interactable = true;
		rightButton.interactable = true;
		rotateRight.interactable = true;
		rotateLeft.interactable = true;
		animalButton.interactable = true;
		// Cleared so that a release left over from the menu tap does not count as a drop.
		allowed = false;
	}

	/// <summary>
	/// Like resume, but the camera goes to its home spot and restart runs after 1 s, which clears
	/// the stack. The current targeter is reparented under the piece that the later Reset destroys.
	/// </summary>
	public void resumeAndReset() {
		currentTargeter.parent = insPiece.transform;
		doer2 = true;
		fader3.DOFade (0, 0.5f);
		Invoke ("endFade", 0.5f);
		transform.DOMove (originalSpot, 1f).SetEase(Ease.InOutSine);
		pausePlay.DOAnchorPos3D(new Vector3 (0, -58, -12),1f);
		pauseCredits.DOAnchorPos3D(new Vector3 (0, -93.4f, -578),1f);
		pauseReset.DOAnchorPos3D(new Vector3 (0, -58, -314),1f);
		pauseVolume.DOAnchorPos3D(new Vector3 (-63, -58, -456),1.1f);
		Invoke ("resumeAndReset2", 1f);
		PlayerPrefs.SetFloat ("volume", AudioListener.volume);
	}
	void resumeAndReset2() {
		gamePlaying = true;
		camFollow = true;
		if (PlayerPrefs.GetInt ("coins") >= 10) {
			skipButton.interactable = true;
		} else {
			skipButton.interactable = false;
		}
		animalButton.interactable = true;
		zoomButton.interactable = true;
		optionsButton.interactable = true;
		leftButton.interactable = true;
		rightButton.interactable = true;
		rotateRight.interactable = true;
		rotateLeft.interactable = true;
		restart();
	}

	/// <summary>
	/// Same start as the first tap in Update. alreadyDone keeps Update from calling StartUp a
	/// second time.
	/// </summary>
	public void startGame() {
		StartUp ();
		alreadyDone = true;
		Destroy (starter);
	}

	public void buttonDownNow() {
		buttonDown = true;
	}

	/// <summary>
	/// Goes through placed pieces starting at tapeCount, one every 0.075 s. For each it adds a tape
	/// object that shrinks and turns into line with the piece over 0.15 s, then sends the piece
	/// freeze. tapeCount grows only for non-null entries.
	/// </summary>
	IEnumerator taper() {
		for(int i = tapeCount; i < placedPieces.Count; i++) {
			if (placedPieces[i] != null) {
				var obj = Instantiate (tapeItem, new Vector3 (placedPieces[i].position.x, placedPieces[i].position.y - 0.06f, placedPieces[i].position.z), Quaternion.identity);
				obj.transform.parent = placedPieces[i];
				obj.transform.localScale = new Vector3 (0.308f, 0.1298495f, 0.308f);
				obj.transform.DOScale (new Vector3 (0.2011732f, 0.1298495f, 0.2011732f), 0.15f);

				obj.transform.eulerAngles = new Vector3 (0, placedPieces [i].eulerAngles.y + 90, 0);
				obj.transform.DORotate (new Vector3 (0, placedPieces [i].eulerAngles.y, 0), 0.15f, RotateMode.Fast);
				placedPieces [i].SendMessage ("freeze");
				tapeCount++;
			}
			yield return new WaitForSeconds (0.075f);
		}
		StopCoroutine ("taper");
	}

	/// <summary>
	/// Runs 1 s after StartUp. It shows the play controls that Awake hid and sets the score label
	/// to 0, adding markup tags in mode 0.
	/// </summary>
	void destroyTitle() {
		Destroy (title);
		titleDestroyed = true;
		skipIcon.SetActive(true);
		leftIcon.SetActive(true);
		rightIcon.SetActive(true);
		animalIcon.SetActive(true);
		zoomIcon.SetActive(true);
		optionsIcon.SetActive(true);
		coiner.SetActive (true);
		coiner2.SetActive (true);
		rotateRight2.SetActive (true);
		rotateLeft2.SetActive (true);
		if(whichMode == 0) {
			texter.Text = "<c=rainbow2><w=sassy>0";
		} else {
			texter2.text = "0";
		}
	}

	/// <summary>
	/// Every sixth call shows an interstitial ad if one is ready. It then destroys all placed
	/// pieces and the current one, clears both lists, spawns a fresh piece and turns gamePlaying
	/// back on 0.1 s later. Score, tape count and the settle height all return to zero.
	/// </summary>
	void Reset () {
		myPlays++;
		if(myPlays % 6 == 0) {
			if(Advertisement.IsReady()) {
				Advertisement.Show();
			}
		}
		adCounter++;
		adTimer2.SetActive (false);
		print(adCounter % 6);
		if (PlayerPrefs.GetInt ("coins") >= 10) {
			skipButton.interactable = true;
		} else {
			skipButton.interactable = false;
		}
		zoomButton.interactable = true;
		optionsButton.interactable = true;
		animalButton.interactable = true;
		leftButton.interactable = true;
		rightButton.interactable = true;
		rotateRight.interactable = true;
		rotateLeft.interactable = true;
		gameOverTrigger = false;
		for(int i = 0; i < placedPieces.Count; i++) {
			if(placedPieces[i] != null) {
				Destroy (placedPieces[i].gameObject);
			}
		}
		placedPieces.Clear ();
		placedPiecesRigidbodies.Clear ();
		if(insPiece != null) {
			Destroy (insPiece);
		}
		needAPiece ();
		Invoke ("turnOnGame", 0.1f);
		allowed = false;
		score = 0;
		tapeCount = 0;
		previousHeight = new Vector3 (0, 0, 0);
		fader.SetActive (false);
		photo.SetActive (false);
		gameOverStart = false;
		if(whichMode == 0) {
			texter.Text = "<c=rainbow2><w=sassy>0";
		} else {
			texter2.text = "0";
		}
		camFollow = true;
	}
	void turnOnGame() {
		gamePlaying = true;
	}


	/// <summary>
	/// Each frame runs in this order: menu transitions, piece spin, screen shake, the start tap,
	/// gameplay input and settling, and finally the game-over camera counter.
	/// </summary>
	void Update () {
		// The pause panels open only once the descending camera has passed y −0.125. Clearing the
		// flag makes the block run once per opening.
		if (doer1 && transform.position.y < -0.125f) {
			fader33.SetActive (true);
			fader3.DOFade (0.5f, 0.6f);
			uiCloud1.SetActive (true);
			uiCloud2.SetActive (true);
			uiCloud3.SetActive (true);
			pauseReset.DOAnchorPos3D(new Vector3(0, 373, -314), 0.6f);
			pauseVolume.DOAnchorPos3D(new Vector3(-63, 260, -456), 0.6f);
			pausePlay.DOAnchorPos3D(new Vector3(0, 552, -12), 0.6f);
			pauseCredits.DOAnchorPos3D(new Vector3(0, 124, -568), 0.6f);
			print ("GHJG");
			doer1 = false;
		} else if (doer3 && transform.position.y < -0.125f) {
			fader33.SetActive (true);
			fader3.DOFade (0.5f, 0.6f);
			uiCloud1.SetActive (true);
			uiCloud2.SetActive (true);
			uiCloud3.SetActive (true);
			animolHolder.DOAnchorPos3D(new Vector3(0, 31.91f, 0), 1.2f);
			pausePlay.DOAnchorPos3D(new Vector3(0, 615, -364), 1);
			coinsHolder.DOAnchorPos3D(new Vector3(55, 158, -454f), 1.1f);

			
			doer3 = false;
		} else if (doer2) {
			if (transform.position.y > -0.24) {
				uiCloud1.SetActive (false);
				uiCloud2.SetActive (false);
				uiCloud3.SetActive (false);
				doer2 = false;
				buttonDown = false;
			}
		}
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		// In states 1 and 2 the spin speed changes by 10°/frame for every second held, and it is
		// clamped to ±4° per frame. State 3 lerps the speed to zero and snaps it to 0 inside
		// ±0.05, which returns the state to idle.
		if (rotatePiece != 0) {
			if(rotatePiece == 1) {
				rotateAmount -= Time.deltaTime * 10;
			} else if (rotatePiece == 2) {
				rotateAmount += Time.deltaTime * 10;
			} else if(rotatePiece == 3) {
				rotateAmount = Mathf.Lerp (rotateAmount, 0, Time.deltaTime * 10);
				if(rotateAmount > -0.05f && rotateAmount < 0.05f) {
					rotateAmount = 0;
					rotatePiece = 0;

				}
			}
			if(rotateAmount > 4) {
				rotateAmount = 4;
			}
			if(rotateAmount < -4) {
				rotateAmount = -4;
			}
			if (insPiece != null) {
				insPiece.transform.eulerAngles += new Vector3 (0, rotateAmount, 0);
			}
		} else {
			// Idle auto-spin: needAPiece sets the speed to 60, and it eases toward 0.7 at a rate
			// of 5·dt. A new piece therefore whirls at first and then slows to a slow turn. It
			// stops once the piece has been dropped, and this branch applies no ±4 clamp.
			if (autoRotate >= 10) {
				rotateAmount = Mathf.Lerp (rotateAmount, 0.7f, Time.deltaTime * 5);
				if (insPiece != null && !checkIfItStays) {
					insPiece.transform.eulerAngles += new Vector3 (0, rotateAmount, 0);
				}
			}
		}
		if(screenShake > 0)
		{
			// Shakes the ortho camera around its start position by a random offset within
			// screenShake, which decays by a factor of 10·dt each frame.
			orthoCam.localPosition = orthoCamStart + UnityEngine.Random.insideUnitSphere * screenShake;
			screenShake = Mathf.Lerp (screenShake, 0, 10 * Time.deltaTime);
			if (screenShake <= 0) {
				orthoCam.localPosition = orthoCamStart;
			}
		}
		// Before the round starts, the first release anywhere begins the game.
		if (Input.GetMouseButtonUp (0) && !gamePlaying && !alreadyDone) {
			StartUp ();
			alreadyDone = true;
		}

		if (gamePlaying && !gameOverStart) {
			// A press that lands on a "Piece" object starts a possible piece drag. The mover
			// collider is disabled until release, and both inertia values are stopped.
			if (Input.GetMouseButtonDown (0) && Physics.Raycast (ray, out hit, 1000) && hit.transform.tag == "Piece" && !buttonDown) {
				animalMoverCollider.SetActive (false);
				moverCollider = true;
				oldMouse = Input.mousePosition;
				dropOrNot = true;
				accel = 0;
				accel2 = 0;
			}
		
			if (Input.GetMouseButton (0) && !movePiece && dropOrNot && !buttonDown) {
				// Moving more than 1% of the screen width left, 2% right, 0.5% down or 1% up turns
				// the press into a piece drag. Layer 2 is Unity's Ignore Raycast, so the circle
				// stops blocking rays.
				if (Input.mousePosition.x / Screen.width < oldMouse.x / Screen.width - 0.01f || Input.mousePosition.x / Screen.width > oldMouse.x / Screen.width + 0.02f) {
					oldMouse = Input.mousePosition;
					movePiece = true;
					circle.gameObject.layer = 2;
					movePiecer.SetActive (true);
					indicator.material.DOFade (1, 0.5f);
				} else if (Input.mousePosition.y / Screen.height < oldMouse.y / Screen.height - 0.005f || Input.mousePosition.y / Screen.height > oldMouse.y / Screen.height + 0.01f) {
					oldMouse = Input.mousePosition;
					movePiece = true;
					circle.gameObject.layer = 2;
					movePiecer.SetActive (true);
					indicator.material.DOFade (1, 0.5f);
				}
			}

			// While dragging over the "mover" surface, the target follows the hit point, offset
			// from where the drag first hit. The anchors are recorded on the first frame. The
			// target is then clamped to x −1.116245 to −0.8129089 and z 3.869112 to 4.173658.
			if (Input.GetMouseButton (0) && movePiece && dropOrNot && Physics.Raycast (ray, out hit, 1000) && hit.transform.tag == "mover" && !buttonDown) {
				if (!firstTime) {
					originalHitSpot = hit.point;
					targetOriginalSpot = target.transform.position;
				}
				firstTime = true;
				targetPos = target.transform.position;
				float appendx = targetOriginalSpot.x + (hit.point.x - originalHitSpot.x);
				float appendz = targetOriginalSpot.z + (hit.point.z - originalHitSpot.z);
				target.transform.position = new Vector3(appendx, target.transform.position.y, appendz);
				if (target.transform.position.z <  3.869112f) {
					target.transform.position = new Vector3(target.transform.position.x, target.transform.position.y, 3.869112f);
				}
				if (target.transform.position.z >  4.173658f) {
					target.transform.position = new Vector3(target.transform.position.x, target.transform.position.y, 4.173658f);
				}
				if (target.transform.position.x <  -1.116245f) {
					target.transform.position = new Vector3(-1.116245f, target.transform.position.y, target.transform.position.z);
				}
				if (target.transform.position.x >  -0.8129089f) {
					target.transform.position = new Vector3(-0.8129089f, target.transform.position.y, target.transform.position.z);
				}
			}
            // If a press that began on the piece is released without becoming a drag, the piece is
            // dropped with GoDown. The controls are locked and the settle history is zeroed.
            if (!movePiece && dropOrNot  && !checkIfItStays && spinCounter <= 15 && !skipping) {
                if (Input.GetMouseButtonUp(0) && !buttonDown) {
                    insPiece.SendMessage("GoDown");
                    checkIfItStays = true;
                    skipButton.interactable = false;
					zoomButton.interactable = false;
					animalButton.interactable = false;
					optionsButton.interactable = false;
					leftButton.interactable = false;
					rightButton.interactable = false;
					rotateRight.interactable = false;
					rotateLeft.interactable = false;
                    circle.gameObject.layer = 2;
                    lastPos = new Vector3(0, 0, 0);
                    lastPos2 = new Vector3(0, 0, 0);
					dropOrNot = false;
					movePiecer.SetActive (false);
					indicator.material.DOFade (0, 0.5f);
                }
			} else if (movePiece || dropOrNot) {
				if (Input.GetMouseButtonUp (0)) {
					movePiece = false;
					dropOrNot = false;
					circle.gameObject.layer = 8;
					movePiecer.SetActive (false);
					indicator.material.DOFade (0, 0.5f);
					firstTime = false;
				}
			}

			// The second drop path: a tap that began away from the piece and never turned into a
			// camera drag.
			if (Input.GetMouseButtonUp (0) && !movement && !rotate && allowed && !checkIfItStays && !buttonDown && spinCounter <= 15 && !skipping) {
				insPiece.SendMessage ("GoDown");
				circle.gameObject.layer = 2;
				checkIfItStays = true;
				skipButton.interactable = false;
				animalButton.interactable = false;
				zoomButton.interactable = false;
				optionsButton.interactable = false;
				leftButton.interactable = false;
				rightButton.interactable = false;
				rotateRight.interactable = false;
				rotateLeft.interactable = false;
				lastPos = new Vector3 (0, 0, 0);
				lastPos2 = new Vector3 (0, 0, 0);
			}
			if (Input.GetMouseButtonUp (0) && moverCollider) {
				animalMoverCollider.SetActive (true);
				moverCollider = false;
			}
			if (Input.GetMouseButtonUp (0) && allowed) {
				allowed = false;
			}
			// hit holds whatever the most recent raycast stored, which may come from an earlier
			// frame if no raycast ran in this one.
			if (Input.GetMouseButtonDown (0) && (hit.transform == null || hit.transform.tag != "Piece")) {
				oldMouse = Input.mousePosition;
				accel = 0;
				accel2 = 0;
				allowed = true;
			}
			if (Input.GetMouseButton (0) && !movement && !rotate && allowed && !buttonDown) {

				// A horizontal move of 3% of the width starts camera yaw, and otherwise a vertical
				// move of 2% of the height starts a height drag.
				if (Input.mousePosition.x / Screen.width < oldMouse.x / Screen.width - 0.03f || Input.mousePosition.x / Screen.width > oldMouse.x / Screen.width + 0.03f) {
					oldMouse = Input.mousePosition;
					rotate = true;
					pieceMoveImage2.SetActive (true);
				} else if (Input.mousePosition.y / Screen.height < oldMouse.y / Screen.height - 0.02f || Input.mousePosition.y / Screen.height > oldMouse.y / Screen.height + 0.02f) {
					oldMouse = Input.mousePosition;
					movement = true;
					camFollow = false;
					pieceMoveImage2.SetActive(true);
				}
			}

			// A drag of a full screen height moves the camera 2 units, and dragging up moves it
			// down. The height is clamped between the home y and target.y plus
			// CameraFollow.padding2.
			if (Input.GetMouseButton (0) && movement && !buttonDown) {
				float append = Input.mousePosition.y - oldMouse.y;
				append /= Screen.height;
				append *= 2;
				transform.position -= new Vector3 (0, append, 0);
				if (transform.position.y > target.position.y + CameraFollow.padding2) {
					transform.position = new Vector3 (transform.position.x, target.position.y + CameraFollow.padding2, transform.position.z);
				}
				if (transform.position.y < originalSpot.y) {
					transform.position = new Vector3 (transform.position.x, originalSpot.y, transform.position.z);
				}
				oldMouse2 = oldMouse;
				oldMouse = Input.mousePosition;
			}
			// Yaw is 150° per screen width. For example, 108 px on a 1080 px wide screen gives 0.1
			// × 150 = 15°.
			if (Input.GetMouseButton (0) && rotate && !buttonDown) {
				float append = Input.mousePosition.x - oldMouse.x;
				append /= Screen.width;
				append *= 150f;
				transform.eulerAngles += new Vector3 (0, append, 0);
				oldMouse2 = oldMouse;
				oldMouse = Input.mousePosition;
			}
			// The release velocity is taken from the last drag step: accel2 in units per frame (1
			// per screen height) and accel in degrees per frame at 150 per width.
			if (Input.GetMouseButtonUp (0) && movement) {
				movement = false;
				pieceMoveImage2.SetActive (false);
				accel2 = Input.mousePosition.y - oldMouse2.y;
				accel2 /= Screen.height;
				accel2 *= 1;
			}
			if (Input.GetMouseButtonUp (0) && rotate) {
				rotate = false;
				pieceMoveImage2.SetActive (false);
				accel = Input.mousePosition.x - oldMouse2.x;
				accel /= Screen.width;
				accel *= 150f;
			}

			// Inertia is applied every frame and decays by a factor of 4·dt. Reaching either
			// height limit stops the glide at once.
			if (accel != 0) {
				transform.eulerAngles += new Vector3 (0, accel, 0);
				accel = Mathf.Lerp (accel, 0, 4 * Time.deltaTime);
			}
			if (accel2 != 0) {
				transform.position -= new Vector3 (0, accel2, 0);
				accel2 = Mathf.Lerp (accel2, 0, 4 * Time.deltaTime);

				if (transform.position.y > target.position.y + CameraFollow.padding2) {
					transform.position = new Vector3 (transform.position.x, target.position.y + CameraFollow.padding2, transform.position.z);
					accel2 = 0;
				}
				if (transform.position.y < originalSpot.y) {
					transform.position = new Vector3 (transform.position.x, originalSpot.y, transform.position.z);
					accel2 = 0;
				}
			}

			if (Input.GetMouseButtonUp (0) && buttonDown) {
				buttonDown = false;
			}
			if(Input.GetMouseButtonUp (0)) {
				spinCounter = 0;
			}
			if (checkIfItStays) {
				checkWaiter++;
				// The piece is settled when its position matches the one from six frames earlier
				// and its speed is exactly zero. Otherwise it is accepted after 500 frames, about
				// 8.3 s at 60 fps.
				if ((insPiece.transform.position == lastPos6 && !gameOverStart && insPieceRigidbody.velocity.magnitude == 0) || checkWaiter >= 500) {
					checkWaiter = 0;
					Instantiate (confetti, insPiece.transform.position, Quaternion.identity);
					placedPieces.Add (insPiece.transform);
					placedPiecesRigidbodies.Add (insPiece.GetComponent<Rigidbody>());
					// Raises the target to the new top piece so the next spawn and the steering
					// happen at that height.
					target.position = new Vector3 (target.position.x, placedPieces [placedPieces.Count - 1].position.y, target.position.z);
					checkIfItStays = false;
					camFollow = true;
					score++;
					if (PlayerPrefs.GetInt ("coins") >= 10) {
						skipButton.interactable = true;
					} else {
						skipButton.interactable = false;
					}
					zoomButton.interactable = true;
					optionsButton.interactable = true;
					leftButton.interactable = true;
					rightButton.interactable = true;
					rotateRight.interactable = true;
					rotateLeft.interactable = true;
					animalButton.interactable = true;
					if(whichMode == 0) {
						texter.Text = "<c=rainbow2><w=sassy>" + score.ToString ();
					} else {
						texter2.text = score.ToString ();
					}
					previousHeight = insPiece.transform.position;
					// On every fifth point, one coin is paid per five points, capped at five
					// coins, spaced 1/7 s apart. A score of 15 gives 3 coins at 0, 0.14 and 0.29
					// s. A score of 40 gives 8 in the loop bound, but setting i to 999 after i = 4
					// stops the loop at five.
					if (score % 5 == 0) {
						Instantiate (coinsfetti, insPiece.transform.position, Quaternion.identity);
						for (float i = 0; i < score / 5; i++) {
	
							Invoke ("getCoin", i / 7f);
							if (i == 4) {
								i = 999;
							}
						}
					}
					// From nine pieces on, each placement sends freeze to the piece that is now
					// ninth from the top.
					if (placedPieces.Count >= 9) {
						placedPieces [placedPieces.Count - 9].gameObject.SendMessage ("freeze");
					}
					needAPiece ();
				} else {
					// Not settled yet, so the position history shifts by one frame.
					lastPos6 = lastPos5;
					lastPos5 = lastPos4;
					lastPos4 = lastPos3;
					lastPos3 = lastPos2;
					lastPos2 = lastPos;
					lastPos = insPiece.transform.position;
				}

				// The round ends when the dropping piece sinks below the last settled y or the
				// trigger flag is set. gameOverStart makes the setup below run only once.
				if (insPiece.transform.position.y < previousHeight.y || gameOverTrigger) {
					if (!gameOverStart) {
						// Turns on the game-over cameras for about five frames (through closeCam)
						// and copies the score text. The camera parent is turned to match the main
						// camera's yaw.
						newCam.parent.gameObject.SetActive (true);
						newCam2.gameObject.SetActive (true);
						texter3.text = texter2.text;
						closeCam = 0;
						display.material.mainTexture = screenShotTex.material.mainTexture;
						newCam.parent.transform.eulerAngles = new Vector3 (newCam.parent.transform.eulerAngles.x, transform.eulerAngles.y, newCam.parent.transform.eulerAngles.z);

						gameOverStart = true;
						fader.SetActive (true);
						fader33.SetActive (true);
						fader3.DOFade (0.5f, 1);
						Invoke ("EndGame", 1);
						// Sends unfreeze to every placed piece that still exists.
						for (int i = 0; i < placedPieces.Count; i++) {			
							if (placedPieces [i] != null) {
								placedPieces [i].SendMessage ("unfreeze");
							}
						}
						
                        if (score > PlayerPrefs.GetInt("high score")) {
                            PlayerPrefs.SetInt("high score", score);
                        }
                    }
					// While the round is ending, the target follows the falling piece downward but
					// never goes below 0.319.
					target.position = new Vector3 (target.position.x, insPiece.transform.position.y, target.position.z);
					if (target.position.y < 0.319f) {
						target.position = new Vector3(target.position.x, 0.319f, target.position.z);
					}
				}
			} else if (insPiece != null) {
					// While the piece is steered, it slides toward target2 in x and z at a rate of
					// 5·dt and keeps its own height.
					insPiece.transform.position = Vector3.Lerp (insPiece.transform.position, new Vector3 (target2.position.x, insPiece.transform.position.y, target2.position.z), 5 * Time.deltaTime);
			}
		}
		if (closeCam == 5) {
			newCam.parent.gameObject.SetActive (false);
			newCam2.gameObject.SetActive (false);
			closeCam += 1;
		} else {
			closeCam++;
		}
	}

	/// <summary>
	/// Toggles on gamePlaying. Zooming out measures the distance from lowPoint to the piece,
	/// centres the camera halfway up and widens the ortho size. For example, a distance of 3 puts
	/// the camera at lowPoint.y + 1.7 with size 1.5; size changes only above 0.85. Zooming back in
	/// returns the camera to its saved height and size 0.85.
	/// </summary>
	public void zoomOutCam() {
		if (gamePlaying) {
			float lens = Vector3.Distance (lowPoint.position, insPiece.transform.position);
			oldPosition = transform.position;
			transform.DOMove (new Vector3 (transform.position.x, lowPoint.position.y + lens/2 + 0.2f, transform.position.z), 1f);
				if (lens / 2 > 0.85f) {
					Camera.main.DOOrthoSize (lens / 2, 1f);
				}
			gamePlaying = false;
			rotateScript.enabled = true;
			camFollow = false;
			skipButton.interactable = false;
			animalButton.interactable = false;
			zoomButton.interactable = false;
			optionsButton.interactable = false;
			leftButton.interactable = false;
			rightButton.interactable = false;
			rotateRight.interactable = false;
			rotateLeft.interactable = false;
			Invoke ("turnOnZoom", 1);
			pieceMoveImage3.SetActive(true);
		} else {
			transform.DOMove (new Vector3 (transform.position.x, oldPosition.y, transform.position.z), 1f);
			Camera.main.DOOrthoSize (0.85f, 1f);
			skipButton.interactable = false;
			animalButton.interactable = false;
			zoomButton.interactable = false;
			optionsButton.interactable = false;
			leftButton.interactable = false;
			rightButton.interactable = false;
			rotateRight.interactable = false;
			rotateLeft.interactable = false;
			Invoke ("turnStuffOnAgain", 1);
		
		}
	}

	/// <summary>
	/// Re-enables only the zoom button, so the same button can be used to zoom back in.
	/// </summary>
	void turnOnZoom() {
		zoomButton.interactable = true;
	}

	/// <summary>
	/// Shared end of an action: play resumes, RotateCam is switched off and the buttons come back.
	/// buttonDown and allowed are cleared so the finishing tap does not drop the piece.
	/// </summary>
	void turnStuffOnAgain() {
		gamePlaying = true;
		rotateScript.enabled = false;
		buttonDown = false;
		if (PlayerPrefs.GetInt ("coins") >= 10) {
			skipButton.interactable = true;
		} else {
			skipButton.interactable = false;
		}
		animalButton.interactable = true;
		zoomButton.interactable = true;
		optionsButton.interactable = true;
		leftButton.interactable = true;
		rightButton.interactable = true;
		rotateRight.interactable = true;
		rotateLeft.interactable = true;
		pieceMoveImage3.SetActive (false);
		allowed = false;
	}

	/// <summary>
	/// Shrinks the pieces and the end-screen UI over 0.25–0.3 s while the camera and target return
	/// home. Reset runs at 0.5 s to destroy the pieces and spawn a new one.
	/// </summary>
	public void restart() {
		camFollow = false;
		gamePlaying = false;
		checkIfItStays = false;
		target.transform.position = originalCenter;
		transform.DOMove (originalSpot, 0.5f);
		for(int i = 0; i < placedPieces.Count; i++) {	
			placedPieces [i].transform.DOScale (new Vector3 (0, placedPieces [i].localScale.y, 0), 0.3f);
		}
		if(insPiece != null) {
			insPiece.transform.DOScale(new Vector3(0, insPiece.transform.localScale.y, 0), 0.3f);
		}
		photo.transform.DOScale (new Vector3 (0.001f, 0.001f, 0.001f), 0.25f);
		fader3.DOFade(0, 0.5f);
		Invoke ("endFade", 0.5f);
		restartIcon.DOSizeDelta (new Vector2 (0, 0), 0.25f);
		presentIcon.DOSizeDelta (new Vector2 (0, 0), 0.25f);
		achievementIcon.DOSizeDelta (new Vector2 (0, 0), 0.25f);
		leaderboardIcon.DOSizeDelta (new Vector2 (0, 0), 0.25f);
		playAd.DOSizeDelta (new Vector2 (0, 0), 0.25f);
		adTimer.DOFade (0, 0.25f);
		endScore.DOFade (0, 0.25f);
		endHighScore.DOFade (0, 0.25f);
		shareIcon.DOSizeDelta (new Vector2 (0, 0), 0.25f);
		Invoke ("Reset", 0.5f);
		readyToRestart = false;
	}

	/// <summary>
	/// Makes the render texture active so ReadPixels copies from it. The copied area is 665 px wide
	/// at full height. The previous texture is destroyed first so repeated shares do not pile up
	/// textures.
	/// </summary>
	public void share() {
		RenderTexture.active = myRenderTexture;

		if (tex != null) {
			Destroy (tex);
		}
		tex = new Texture2D (665, myRenderTexture.height);

		tex.ReadPixels (new Rect (0, 0, 665, myRenderTexture.height), 0, 0);
		tex.Apply ();
		UM_ShareUtility.ShareMedia ("Stackimals", "I just scored " + score + " points in #Stackimals!", tex);
	}

	/// <summary>
	/// Adds 1 coin, updates the label for the current mode, and re-checks the 10-coin skip
	/// threshold.
	/// </summary>
	void getCoin() {
		myAudio.PlayOneShot (sound[1]);
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 1);
		if(whichMode == 0) {
			coins.Text = PlayerPrefs.GetInt ("coins").ToString ();
		} else {
			coins2.text = PlayerPrefs.GetInt ("coins").ToString ();
		}
		if (PlayerPrefs.GetInt ("coins") >= 10) {
			skipButton.interactable = true;
		} else {
			skipButton.interactable = false;
		}
	}

	/// <summary>
	/// Adds 500 coins for a completed purchase.
	/// </summary>
	void getCoin3() {
		myAudio.PlayOneShot (sound[1]);
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 500);
		if(whichMode == 0) {
			coins.Text = PlayerPrefs.GetInt ("coins").ToString ();
		} else {
			coins2.text = PlayerPrefs.GetInt ("coins").ToString ();
		}
		if (PlayerPrefs.GetInt ("coins") >= 10) {
			skipButton.interactable = true;
		} else {
			skipButton.interactable = false;
		}
	}

	/// <summary>
	/// Adds 50 coins for a watched rewarded ad and re-checks the 50-coin present threshold.
	/// </summary>
	void getCoin5() {
		myAudio.PlayOneShot (sound[1]);
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 50);
		if(whichMode == 0) {
			coins.Text = PlayerPrefs.GetInt ("coins").ToString ();
		} else {
			coins2.text = PlayerPrefs.GetInt ("coins").ToString ();
		}
		if (PlayerPrefs.GetInt ("coins") >= 50 && !presentOff) {
			presentButton.interactable = true;
		} else {
			presentButton.interactable = false;
		}
	}

	/// <summary>
	/// Adds 1 coin without touching any button state.
	/// </summary>
	void getCoin2() {
		myAudio.PlayOneShot (sound[1]);
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 1);
		if(whichMode == 0) {
			coins.Text = PlayerPrefs.GetInt ("coins").ToString ();
		} else {
			coins2.text = PlayerPrefs.GetInt ("coins").ToString ();
		}
	}

	/// <summary>
	/// Takes the 10-coin skip cost away. skipAnimal has already checked the balance before this
	/// runs.
	/// </summary>
	void loseCoinSkip() {
		myAudio.PlayOneShot (sound[1]);
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - 10);
		if(whichMode == 0) {
			coins.Text = PlayerPrefs.GetInt ("coins").ToString ();
		} else {
			coins2.text = PlayerPrefs.GetInt ("coins").ToString ();
		}
	}

	void triggerEnd() {
		gameOverTrigger = true;
	}

	/// <summary>
	/// Runs 1 s after game over. It shows the photo, the share icon and the scores, schedules
	/// allowReset, and counts the play. When the game service is connected, it submits the high
	/// score and unlocks every achievement whose threshold is met, including ones unlocked before.
	/// </summary>
	void EndGame () {
		photo.SetActive (true);
		shareIcon.DOSizeDelta (new Vector2 (255.98999f, 321.3f), 0.5f).SetEase(Ease.OutBounce);
		endScore.text = score.ToString();
		endHighScore.text = PlayerPrefs.GetInt("high score").ToString();
		endScore.DOFade (1, 1);
		endHighScore.DOFade (1, 1);
		Invoke ("allowReset", 0.5f);
		PlayerPrefs.SetInt("TotalPlays", PlayerPrefs.GetInt("TotalPlays") + 1);
		if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			UM_GameServiceManager.Instance.SubmitScore("high_score", PlayerPrefs.GetInt ("high score"));
			if(PlayerPrefs.GetInt ("TotalPlays") >= 1) {
				UM_GameServiceManager.Instance.UnlockAchievement("first_stack");
			}
			if(PlayerPrefs.GetInt ("TotalPlays") >= 10) {
				UM_GameServiceManager.Instance.UnlockAchievement("10_stacks");
			}
			if(PlayerPrefs.GetInt ("TotalPlays") >= 50) {
				UM_GameServiceManager.Instance.UnlockAchievement("50_stacks");
			}
			if(PlayerPrefs.GetInt ("TotalPlays") >= 200) {
				UM_GameServiceManager.Instance.UnlockAchievement("200_stacks");
			}
			if(PlayerPrefs.GetInt ("TotalPlays") >= 500) {
				UM_GameServiceManager.Instance.UnlockAchievement("500_stacks");
			}
			if(PlayerPrefs.GetInt ("high score") >= 10) {
				UM_GameServiceManager.Instance.UnlockAchievement("score_10");
			}
			if(PlayerPrefs.GetInt ("high score") >= 25) {
				UM_GameServiceManager.Instance.UnlockAchievement("score_25");
			}
			if(PlayerPrefs.GetInt ("high score") >= 50) {
				UM_GameServiceManager.Instance.UnlockAchievement("score_50");
			}
			if(PlayerPrefs.GetInt ("high score") >= 100) {
				UM_GameServiceManager.Instance.UnlockAchievement("score_100");
			}
			if(PlayerPrefs.GetInt ("high score") >= 200) {
				UM_GameServiceManager.Instance.UnlockAchievement("score_200");
			}

		}
	}

	/// <summary>
	/// Grows the end-screen buttons and sets readyToRestart. The present button is enabled at 50
	/// coins unless every animal is unlocked.
	/// </summary>
	void allowReset() {
		readyToRestart = true;
		adsIcon.DOSizeDelta (new Vector2 (60, 60), 0.5f).SetEase(Ease.OutBounce);
		restartIcon.DOSizeDelta (new Vector2 (80, 80), 0.5f).SetEase(Ease.OutBounce);
		presentIcon.DOSizeDelta (new Vector2 (60, 60), 0.5f).SetEase(Ease.OutBounce);
		achievementIcon.DOSizeDelta (new Vector2 (50, 50), 0.5f).SetEase(Ease.OutBounce);
		leaderboardIcon.DOSizeDelta (new Vector2 (50, 50), 0.5f).SetEase(Ease.OutBounce);
		if (!presentOff) {
			if (PlayerPrefs.GetInt ("coins") >= 50) {
				presentButton.interactable = true;
			} else {
				presentButton.interactable = false;
			}
		}
		playAd.DOSizeDelta (new Vector2 (60, 60), 0.5f).SetEase(Ease.OutBounce);
		adTimer.DOFade (1, 0.5f);
		adTimer2.SetActive (true);
	}

	/// <summary>
	/// Moves the current targeter under the piece before destroying the piece. Unity destroys child
	/// objects along with their parent, so the targeter goes too. The controls are then restored,
	/// and skipping is cleared 0.3 s later.
	/// </summary>
	void skipPiece() {
		currentTargeter.parent = insPiece.transform;
		Destroy (insPiece);

		if (PlayerPrefs.GetInt ("coins") >= 10) {
			skipButton.interactable = true;
		} else {
			skipButton.interactable = false;
		}
		zoomButton.interactable = true;
		animalButton.interactable = true;
		optionsButton.interactable = true;
		leftButton.interactable = true;
		rightButton.interactable = true;
		rotateRight.interactable = true;
		rotateLeft.interactable = true;
		Invoke ("finishSkip", 0.3f);
	}

	void finishSkip() {
		skipping = false;
	}

	/// <summary>
	/// The int range 1–1999 picks the tier: 1–1300 is about 65%, 1301–1800 about 25%, and 1801–1999
	/// about 10%. The piece spawns 1.2 above the target and slides down to 0.65 over 0.5 s,
	/// spinning at 60°/frame.
	/// </summary>
	void needAPiece () {
		int randomer = UnityEngine.Random.Range (1, 2000);
		if (randomer > 0 && randomer <= 1300) {
			insPiece = Instantiate (usableNewPieces [UnityEngine.Random.Range (0, usableNewPieces.Count)], new Vector3 (target.position.x, target.position.y + 1.2f, target.position.z), Quaternion.identity);
		} else if(randomer > 1300 && randomer <= 1800) {
			insPiece = Instantiate (usableNewPieces2 [UnityEngine.Random.Range (0, usableNewPieces2.Count)], new Vector3 (target.position.x, target.position.y + 1.2f, target.position.z), Quaternion.identity);
		} else if(randomer > 1800 && randomer <= 2000) {
			insPiece = Instantiate (usableNewPieces3 [UnityEngine.Random.Range (0, usableNewPieces3.Count)], new Vector3 (target.position.x, target.position.y + 1.2f, target.position.z), Quaternion.identity);
		}
		insPieceRigidbody = insPiece.GetComponent<Rigidbody> ();
		// Layer 8 lets raycasts hit the circle again after a drop or a drag set it to 2.
		circle.gameObject.layer = 8;
		insPiece.transform.DOMove (new Vector3 (target.position.x, target.position.y + 0.65f, target.position.z), 0.5f);
		autoRotate = 10;
		rotateAmount = 60;
	}

	/// <summary>
	/// Disables the ad button before showing the rewarded ad. HandleShowResult enables it again on
	/// skip or failure.
	/// </summary>
	public void ShowRewardedAd() {
		playAd2.interactable = false;
		if (Advertisement.IsReady("rewardedVideo")) {
			var options = new ShowOptions {resultCallback = HandleShowResult};
			Advertisement.Show("rewardedVideo", options);
		}
	}

	/// <summary>
	/// A finished ad restarts the ad timer through a message and pays 50 coins. A skipped or failed
	/// ad only re-enables the button.
	/// </summary>
	void HandleShowResult(ShowResult result) {
		switch (result)
		{
		case ShowResult.Finished:
			adThing.SendMessage ("newTimer");
			getCoin5 ();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			playAd2.interactable = true;
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			playAd2.interactable = true;
			break;
		}
	}
	/// <summary>
	/// Counts the unlocked animals among the 28 keys. At 28 it sets presentOff and disables the
	/// present and buy buttons. Below that, both buttons follow the 50-coin threshold.
	/// </summary>
	void checkPresent() {
		presentCounter = 0;
		if(PlayerPrefs.GetInt ("sheep") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("snail") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("turtle") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("rhino") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("ladybug") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("bison") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("penguin") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("porcupine") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("elephant") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("bear") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("hippo") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("bee") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("tiger") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("piggy") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("kitty") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("frog") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("raccoon") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("mouse") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("zebra") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("doggy") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("alligator") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("cat") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("cow") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("chick") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("chicken") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("monkey") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("fish") == 1) {
			presentCounter++;
		}
		if(PlayerPrefs.GetInt ("duck") == 1) {
			presentCounter++;
		}

		if(presentCounter >= 28) {
			presentOff = true;
			buyStuff.interactable = false;
			presentButton.interactable = false;
		}
		if (!presentOff) {
			if (PlayerPrefs.GetInt ("coins") >= 50) {
				presentButton.interactable = true;
				buyStuff.interactable = true;
			} else {
				presentButton.interactable = false;
				buyStuff.interactable = false;
			}
		}
	}

	/// <summary>
	/// The first call while toggleGo is false is swallowed. After that, turning the toggle on
	/// halves the stored resolution (1080×1920 becomes 540×960) and saves Res 1, and turning it off
	/// restores the full size and saves Res 0. Width and height are swapped to match the current
	/// orientation.
	/// </summary>
	public void fps(bool x) {
		if (toggleGo) {
			if (fpsToggle.isOn) {
				int a = Mathf.RoundToInt (PlayerPrefs.GetInt ("width") * 0.5f);
				int b = Mathf.RoundToInt (PlayerPrefs.GetInt ("height") * 0.5f);

				if (Screen.height > Screen.width) {
					Screen.SetResolution (a, b, true, 60); 
				} else {
					Screen.SetResolution (b, a, true, 60);
				}
				PlayerPrefs.SetInt ("Res", 1);
				print ("on");

			} else if (!fpsToggle.isOn) {
				if (Screen.height > Screen.width) {
					Screen.SetResolution (PlayerPrefs.GetInt ("width"), PlayerPrefs.GetInt ("height"), true, 60); 
				} else {
					Screen.SetResolution (PlayerPrefs.GetInt ("height"), PlayerPrefs.GetInt ("width"), true, 60);
				}
				PlayerPrefs.SetInt ("Res", 0);
				print ("off");
			}
		} else {
			toggleGo = true;
		}
	}

}
