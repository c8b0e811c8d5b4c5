/*
 * Runs the menu and in-game buttons of the scene. On startup it caches components and restores the
 * sound and vibrate settings from PlayerPrefs. On each mouse press it raycasts at the pointer to
 * find which button was hit. Starting a run, from the play button or automatically when
 * Common.replayGame is set, starts the score, player, cops, best-run table and construction loader
 * together. Pause and resume toggle Time.timeScale and the Common flags. The share button checks
 * the connection before logging in to Facebook.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;

public class TouchPlay : MonoBehaviour {
	public GameObject copOne;
	public GameObject copTwo;
	public GameObject copThree;
	public GameObject copFour;

	public GameObject btnPlay;
	public GameObject btnIconFB;
	public GameObject btnIconSound;
	public GameObject animIconMafia;
	public GameObject animTitleRun;
	public GameObject animTitleMafia;
	public GameObject Player;
	public GameObject tableHighScore;
	public GameObject construction;
	public GameObject construction_2;
	public GameObject item;
	public GameObject help;
	public GameObject btnPauseSound;

	/// <summary>
	/// click locks the play, help and share buttons once one of them is used, and only
	/// DisableDialog clears it again.
	/// </summary>
	private bool click;

	private AnimIconMafia aiMafia;
	private AnimTitleRun aiTitle;
	private TitleMafia aiTitleMafia;
	private Player player;
	private Cop classCop1;
	private Cop classCop2;
	private Cop classCop3;
	private Cop classCop4;
	private TableBestRun tblBestRun;
	private LoadConstruction loadConstruction;
	private LoadConstruction_2 loadConstruction_2;
	private LoadItem loadItem;

	public GameObject btnPause;
	public GameObject btnHome;
	public GameObject btnResume;
	public GameObject btnSound;
	public GameObject btnVibrate;
	public GameObject pause;

	/// <summary>
	/// canPlay stays false for the first two seconds after Start, which blocks the play button.
	/// </summary>
	private bool canPlay;

	public GameObject textScore;
	private TextScore csScore;

	private static Dictionary<string, string> profile = null;
	private static List<object> friends = null;

	private bool connectionInternet;
	public GameObject dialogConnection;
	public GameObject btnShareFacebook;
	private string meQueryString = "me/photos";
	private bool retriedAPI;

	private CalnorenBase calnorenBase;
	private tk2dSprite spriteSound;
	private tk2dSprite spritePauseSound;
	private tk2dSprite spritePauseVibrate;

	public AudioClip audioButton;

	void Awake () {
		aiMafia = animIconMafia.GetComponent <AnimIconMafia>();
		aiTitle = animTitleRun.GetComponent <AnimTitleRun>();
		aiTitleMafia = animTitleMafia.GetComponent <TitleMafia>();
		player = this.Player.GetComponent <Player>();
		classCop1 = copOne.GetComponent <Cop >();
		classCop2 = copTwo .GetComponent <Cop >();
		classCop3 = copThree.GetComponent <Cop >();
		classCop4 = copFour .GetComponent <Cop >();
		tblBestRun = tableHighScore.GetComponent <TableBestRun>();
		loadConstruction = construction.GetComponent <LoadConstruction>();
		loadConstruction_2 = construction_2.GetComponent <LoadConstruction_2>();
		loadItem = item.GetComponent <LoadItem>();
		csScore = textScore.GetComponent <TextScore>();
		calnorenBase = new CalnorenBase();
		spriteSound = btnSound.GetComponent <tk2dSprite>();
		spritePauseSound = btnPauseSound.GetComponent <tk2dSprite>();
		spritePauseVibrate = btnVibrate.GetComponent <tk2dSprite>();
	}

	void Start () {
		canPlay = false;
		StartCoroutine("CanPlay");
		// A replay skips the menu and starts the run at once. Common.sound here still holds the
		// previous scene's value, because the saved setting is only read below.
		if (Common.replayGame) {
			textScore.SetActive(true);
			csScore.RiseScore();
			Common.playGame = true;
			player.Run ();
			classCop1.Running();
			classCop2.Running();
			classCop3.Running();
			classCop4.Running();
			tblBestRun.Running();
			loadConstruction.CallRepeate();
			click = true;
			btnPause.SetActive(true);
			if(!Common.sound) {
				audio.Pause();
			}else if(Common.sound){
				audio.Play();
			}
		}
		// GetInt returns 0 for a missing key, so sound and vibration start off until the player
		// turns them on. The numbers are tk2d sprite ids for the on and off images.
		if(PlayerPrefs.GetInt("MafiaRunSound") == 1) {
			Common.sound = true;
			calnorenBase.setSpriteObject(spriteSound, 6);
			calnorenBase.setSpriteObject(spritePauseSound, 27);
		} else {
			Common.sound = false;
			calnorenBase.setSpriteObject(spriteSound, 7);
			calnorenBase.setSpriteObject(spritePauseSound, 28);
		}
		if(PlayerPrefs.GetInt("MafiaRunVibrate") == 1) {
			Common.vibrate = true;
			calnorenBase.setSpriteObject(spritePauseVibrate, 26);
		} else {
			Common.vibrate = false;
			calnorenBase.setSpriteObject(spritePauseVibrate, 25);
		}
		// Time.timeScale survives scene loads, so a scene left while paused would otherwise start
		// frozen.
		Time.timeScale = 1;
	}

	private IEnumerator CanPlay () {
		// WaitForSeconds uses scaled time, so this wait does not advance while timeScale is 0.
		yield return new WaitForSeconds(2f);
		canPlay = true;
	}

	void Update () {
		// This is checked every frame, so the music stays paused for as long as Common.die is set.
		if(Common.die) {
			audio.Pause();
		}
		if (Input.GetMouseButtonDown(0)) {
			// A zero-length ray finds the 2D collider under the pointer's world position, and each
			// check below compares the hit object directly.
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if (hit.collider != null) {
				// click prevents a second start, and canPlay waits out the first two seconds.
				if(hit.transform.gameObject == btnPlay && !click && canPlay) {
					textScore.SetActive(true);
					csScore.RiseScore();
					Common.playGame = true;
					aiMafia.RunPlay();
					aiTitle.RunPlay();
					aiTitleMafia.RunPlay();
					btnIconFB.SetActive(false);
					btnIconSound.SetActive(false);
					btnPlay.SetActive (false);
					player.Run ();
					classCop1.Running();
					classCop2.Running();
					classCop3.Running();
					classCop4.Running();
					tblBestRun.Running();
					loadConstruction.CallRepeate();
					help.SetActive(false);
					click = true;
					btnPause.SetActive(true);
					if(!Common.sound) {
						audio.Pause();
					}else if(Common.sound){
						audio.Play();
					}
				}
				if(hit.transform.gameObject == help && !click) {
					if(Common.sound) {
						audio.PlayOneShot(audioButton);
					}
					click = true;
					StartCoroutine("ShowHelp");
				}
				if(hit.transform.gameObject == btnPause) {
					if(Common.sound) {
						audio.PlayOneShot(audioButton);
					}
					pause.SetActive(true);
					player.PausePlayer();
					Common.playGame = false;
					Common.pauseGame = true;
					// A timeScale of zero freezes deltaTime-based motion and scaled waits until
					// resume sets it back to 1.
					Time.timeScale = 0;
					btnPause.SetActive(false);
					audio.Pause();
				}
				if(hit.transform.gameObject == btnResume) {
					if(Common.sound) {
						audio.PlayOneShot(audioButton);
					}
					player.ResumePlayer();
					btnPause.SetActive(true);
					pause.SetActive(false);
					Time.timeScale = 1;
					Common.playGame = true;
					Common.pauseGame = false;
					if(Common.sound) {
						audio.Play();
					}else {
						audio.Pause ();
					}
				}
				// Home works only while Common.playGame is false, that is, while paused or before
				// a run starts.
				if(hit.transform.gameObject == btnHome && !Common.playGame) {
					if(Common.sound) {
						audio.PlayOneShot(audioButton);
					}
					Common.replayGame = false;
					Application.LoadLevel("Home");
				}
				if(hit.transform.gameObject == btnShareFacebook && !click) {
					if(Common.sound) {
						audio.PlayOneShot(audioButton);
					}
					// The connection check finishes before the callback-based login begins. When
					// offline, the dialog coroutine shows a notice instead.
					connectionInternet = HasConnection();
					if(connectionInternet) {
						LoginFaceBook();
					} else {
						StartCoroutine("DisableDialog");
					}
					click = true;
				}
				if(hit.transform.gameObject == btnSound) {
					// This flips and saves the setting but does not start or stop the music,
					// unlike the pause-menu sound button below.
					Common.sound = !Common.sound;
					if(Common.sound) {
						calnorenBase.setSpriteObject(spriteSound, 6);
						calnorenBase.setSpriteObject(spritePauseSound, 27);
						//purpose: save sound
						PlayerPrefs.SetInt("MafiaRunSound", 1);
					} else {
						calnorenBase.setSpriteObject(spriteSound, 7);
						calnorenBase.setSpriteObject(spritePauseSound, 28);
						//purpose: save sound
						PlayerPrefs.SetInt("MafiaRunSound", 0);
					}
				}
				if(hit.transform.gameObject == btnPauseSound) {
					Common.sound = !Common.sound;
					if(Common.sound) {
						calnorenBase.setSpriteObject(spritePauseSound, 27);
						audio.Play();
						PlayerPrefs.SetInt("MafiaRunSound", 1);
					} else {
						calnorenBase.setSpriteObject(spritePauseSound, 28);
						//purpose: save sound
						PlayerPrefs.SetInt("MafiaRunSound", 0);
						audio.Pause();
					}
				}
				if(hit.transform.gameObject == btnVibrate) {
					Common.vibrate = !Common.vibrate;
					if(Common.sound) {
						audio.PlayOneShot(audioButton);
					}
					if(Common.vibrate) {
						calnorenBase.setSpriteObject(spritePauseVibrate, 26);
						PlayerPrefs.SetInt("MafiaRunVibrate", 1);
					} else {
						calnorenBase.setSpriteObject(spritePauseVibrate, 25);
						PlayerPrefs.SetInt("MafiaRunVibrate", 0);
					}
				}
			}
		}
	}

	private IEnumerator ShowHelp () {
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel("Help");
	}

	public void LoginFaceBook() {
		// SetInit runs when initialisation finishes, and OnHideUnity runs when Facebook UI hides
		// or shows the game.
		FB.Init(SetInit, OnHideUnity);
	}
	public void ShareFaceBook() {
		FB.Feed(
			"",
			"https://play.google.com/store",
			"Mafia Running",
			"Nova Games Studio",
			"Mafia Run game top 100 play very funny.You dowload and play now",
			"http://203.0.113.10:2014/icon-82.png",
			"",
			"",
			"",
			"",
			null,
			null
			);
	}

	private void SetInit() {
		enabled = true; // "enabled" is a property inherited from MonoBehaviour
		// If the user is already logged in, the login dialog is skipped. Otherwise LoginCallback
		// continues once the user answers and does nothing if login was refused.
		if (FB.IsLoggedIn) {
			OnLoggedIn();
		} else {
			FB.Login("public_profile,user_friends,email,publish_actions", LoginCallback);
		}
	}

	private void LoginCallback(FBResult result) {
		Util.Log("LoginCallback");
		if (FB.IsLoggedIn) {
			OnLoggedIn();
		}
	}

	private void OnHideUnity(bool isGameShown) {
		Util.Log("OnHideUnity");
		if (!isGameShown) {
			// This freezes the game while it is hidden. On return it sets timeScale to 1 even if
			// the game had been paused before.
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	private void OnLoggedIn() {
		Util.Log("Logged in. ID: " + FB.UserId);
		// Posts the feed share first, then requests meQueryString through the Graph API, with the
		// answer going to APICallback.
		ShareFaceBook();
		FB.API(meQueryString, Facebook.HttpMethod.GET, APICallback);
	}

	/// <summary>
	/// On error the same request is sent again once, so a persistent error ends after one retry.
	/// </summary>
	private void APICallback(FBResult result) {
		Util.Log("APICallback");
		if (result.Error != null) {
			Util.LogError(result.Error);
			// Let's just try again, once
			if (!retriedAPI) {
				// retriedAPI is never reset, so at most one retry is sent during this component's
				// lifetime.
				retriedAPI = true;
				FB.API(meQueryString, Facebook.HttpMethod.GET, APICallback);
			}
			return;
		}

		// The result is stored in a static field, so it outlives this instance.
		profile = Util.DeserializeJSONProfile(result.Text);
		Debug.Log(profile);
	}

	public bool HasConnection() {
		try {
			// Opening a stream to the page is the whole test. Any exception yields false, and the
			// call blocks until it completes.
			using (WebClient client = new WebClient())
			using (client.OpenRead("http://www.google.com")) {
				return true;
			}
		}
		catch {
			return false;
		}
	}

	private IEnumerator DisableDialog() {
		// The dialog stays up for two seconds of scaled time, then the guarded buttons can be
		// clicked again.
		if(!dialogConnection.activeInHierarchy) {
			dialogConnection.SetActive (true);
		}
		yield return new WaitForSeconds(2f);
		dialogConnection.SetActive(false);
		click = false;
	}
}
