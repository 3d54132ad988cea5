/*
 * Checks the game's scripts by building scenes with Scenes, running frames with Engine.Frame,
 * delivering hits with Program.Hit and then reading statics, object states and console prints.
 * Engine.LoadLevel clears the previous scene for each new one, but scores, PlayerPrefs, the
 * volume, Time.timeScale and the ad flag are statics that carry over, so the tests that depend on
 * them set them first. Started runs the opening frame, in which Awake and Start fire, before any
 * assertion. Output captures what the stubs print for links, ads and quitting.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one at a time: the scripts keep scores, PlayerPrefs and the volume in statics.
public class GameTests {

	static string Output (System.Action act)
	{
		// Trim drops the newline that WriteLine adds, so a single print compares equal to its
		// plain text.
		var (console, writer) = (System.Console.Out, new StringWriter ());
		System.Console.SetOut (writer);
		act ();
		System.Console.SetOut (console);
		return writer.ToString ().Trim ();
	}

	// Runs a built scene's first frame, in which its scripts start.
	static T Started<T> (T scene)
	{
		Engine.Frame (0.02f);
		return scene;
	}

	/// <summary>
	/// Gives the volume, the sprite name on the SoundCLICK icon and the stored toggle, in that
	/// order, so one tuple assert checks all three.
	/// </summary>
	static (float, string, int) Sound (Menu menu) =>
		(AudioListener.volume, menu.transform.Find ("SoundCLICK").GetComponent<Image> ().sprite.name, PlayerPrefs.GetInt (GameManager.Balloon_AUDIO_TOGGLE));

	static bool Playing (int music) => GameObject.Find ("Musics").transform.GetChild (music).GetComponent<AudioSource> ().isPlaying;

	[Fact]
	public void MenuOpens_FirstRunTurnsSoundOn_LaterRunsKeepTheStoredToggle ()
	{
		// Zeroed prefs make this look like a first run, and a timeScale of 0 shows that the menu's
		// start sets it back to 1.
		PlayerPrefs.SetInt (GameManager.Balloon_FIRSTCLICK, 0);
		PlayerPrefs.SetInt (GameManager.Balloon_AUDIO_TOGGLE, 0);
		Advertisement.initialized = false;
		Time.timeScale = 0;
		var menu = Started (Scenes.BuildMenu ()).menu;
		Assert.Equal (1, Time.timeScale);
		Assert.True (Advertisement.IsReady ());
		Assert.Equal (1, PlayerPrefs.GetInt (GameManager.Balloon_FIRSTCLICK));
		Assert.Equal ((1f, "Sound_On", 1), Sound (menu));
		// On later runs a stored 0 and a stored 2 both start muted with the off icon and leave the
		// stored value as it was.
		foreach (var stored in new [] { 0, 2 }) {
			PlayerPrefs.SetInt (GameManager.Balloon_AUDIO_TOGGLE, stored);
			Assert.Equal ((0f, "Sound_off", stored), Sound (Started (Scenes.BuildMenu ()).menu));
		}
	}

	[Fact]
	public void SoundButton_FlipsTheToggle_OtherValuesChangeNothing ()
	{
		var menu = Started (Scenes.BuildMenu ()).menu;
		// Order matters: 1 flips to 0 and mutes, 0 flips to 1 and unmutes, and then 2 is left as
		// stored while volume and icon stay as the 0 step left them.
		foreach (var (stored, after) in new [] { (1, (0f, "Sound_off", 0)), (0, (1f, "Sound_On", 1)), (2, (1f, "Sound_On", 2)) }) {
			PlayerPrefs.SetInt (GameManager.Balloon_AUDIO_TOGGLE, stored);
			menu.OnClickAudio ();
			Assert.Equal (after, Sound (menu));
		}
	}

	[Fact]
	public void Play_ShowsLoadingAndHidesTheMenu_ASecondTapDoesNothing ()
	{
		var menu = Started (Scenes.BuildMenu ()).menu;
		menu.OnClickplay ();
		Assert.Equal ((true, false), (menu.LoadingObj.activeSelf, menu.gameObject.activeSelf));
		menu.LoadingObj.SetActive (false);
		menu.OnClickplay ();
		Assert.False (menu.LoadingObj.activeSelf);
	}

	[Fact]
	public void EscapeTwice_OpensTheGamesPanel_OnlyOnTheMenuLevelWithTheMenuShowing ()
	{
		var (menu, _, games, _) = Started (Scenes.BuildMenu ());
		// One Escape is not enough; the games panel opens on the second press, and the menu is
		// hidden.
		Engine.Frame (0.02f, KeyCode.Escape);
		Assert.False (games.gameObject.activeSelf);
		Engine.Frame (0.02f, KeyCode.Escape);
		Assert.Equal ((true, false), (games.gameObject.activeSelf, menu.gameObject.activeSelf));

		games = Scenes.BuildMenu ().games;
		// The scene is still the menu's, but the level name now reads Game, so Escape is ignored.
		Application.loadedLevelName = "Game";
		Engine.Frame (0.02f, KeyCode.Escape);
		Engine.Frame (0.02f, KeyCode.Escape);
		Assert.False (games.gameObject.activeSelf);

		(menu, _, games, _) = Started (Scenes.BuildMenu ());
		// With the quit panel open and the menu hidden, Escape leaves the games panel closed.
		menu.OnClickESCA ();
		for (int i = 0; i < 3; i++)
			Engine.Frame (0.02f, KeyCode.Escape);
		Assert.False (games.gameObject.activeSelf);
	}

	[Fact]
	public void MoreGames_ShowsAReadyAdAndOpensTheGamesPanel_EvenWithNoAd ()
	{
		var (menu, _, games, _) = Started (Scenes.BuildMenu ());
		Assert.StartsWith ("Advertisement.Show", Output (menu.OnClickInfo));
		Assert.Equal ((true, false), (games.gameObject.activeSelf, menu.gameObject.activeSelf));

		(menu, _, games, _) = Started (Scenes.BuildMenu ());
		Advertisement.initialized = false;
		Assert.Equal ("", Output (menu.OnClickInfo));
		Assert.Equal ((true, false), (games.gameObject.activeSelf, menu.gameObject.activeSelf));
	}

	[Fact]
	public void Panels_OpenTheirTarget_AndHideTheOneClicked ()
	{
		var (menu, quit, games, _) = Started (Scenes.BuildMenu ());
		menu.OnClickESCA ();
		Assert.Equal ((true, false), (quit.gameObject.activeSelf, menu.gameObject.activeSelf));
		quit.OnClickMENU ();
		Assert.Equal ((true, false), (menu.gameObject.activeSelf, quit.gameObject.activeSelf));
		games.gameObject.SetActive (true);
		games.OnClick ();
		Assert.Equal ((true, false), (menu.gameObject.activeSelf, games.gameObject.activeSelf));
	}

	[Fact]
	public void Quit_YesClosesTheBannerFirst_AndFailsWithoutIt ()
	{
		var (_, quit, games, banner) = Started (Scenes.BuildMenu ());
		Assert.Equal ("Application.Quit", Output (quit.OnClickExit));
		Assert.Equal ("Application.Quit", Output (games.YesClick));
		Assert.False (banner.gameObject.activeSelf);
		// Output wraps Assert.Throws, so the exception is caught inside it and the console is
		// restored; nothing is printed before the throw.
		Assert.Equal ("", Output (() => Assert.Throws<System.NullReferenceException> (games.YesClick)));
	}

	[Fact]
	public void RateUsAndPrivacy_OpenTheirPages ()
	{
		var menu = Started (Scenes.BuildMenu ()).menu;
		Assert.Equal ("Application.OpenURL: market://details?id=" + GameManager.Balloon_BUNDLID, Output (menu.OnClickRateUs));
		Assert.Equal ("Application.OpenURL: http://privacy.example", Output (menu.privacypolicygame));
	}

	[Fact]
	public void OtherGamesPages_EachHandlerOpensItsOwnLink ()
	{
		var games = Started (Scenes.BuildMenu ()).games;
		// Reflection takes the public methods declared on AdsApps itself, minus the two handlers
		// tested elsewhere, runs each one and keeps the distinct prints. The test expects 19
		// different market links.
		var links = typeof (AdsApps).GetMethods ()
			.Where (m => m.DeclaringType == typeof (AdsApps) && m.Name != "YesClick" && m.Name != "OnClick")
			.Select (m => Output (() => m.Invoke (games, null))).Distinct ().ToArray ();
		Assert.Equal (19, links.Length);
		Assert.All (links, link => Assert.Matches ("^Application.OpenURL: market://details\\?id=com\\.example\\.\\w+$", link));
	}

	[Fact]
	public void BalloonHit_ScoresAndSpawnsTextAndBlast_OnlyForAnArrow_GoneSixSecondsAfterStart ()
	{
		var field = Started (Scenes.BuildField ());
		var balloon = field.balloon.gameObject;
		// Starting at 5 shows that the border hit adds nothing and the arrow hit adds
		// balloon_score: 5 + 10 = 15.
		GameOver.score = 5;
		Program.Hit (field.balloon, field.border);
		Assert.Equal (5, GameOver.score);
		Assert.True (balloon.GetComponent<BoxCollider> ().enabled);

		Program.Hit (field.balloon, field.arrow);
		Assert.Equal (15, GameOver.score);
		var text = GameObject.Find ("ScoreText");
		Assert.Equal ("+10", text.GetComponent<TextMesh> ().text);
		Assert.Equal (balloon.transform.position, text.transform.position);
		Assert.Equal (balloon.transform.position, GameObject.Find ("Blast").transform.position);
		Assert.False (balloon.GetComponent<SpriteRenderer> ().enabled);
		Assert.False (balloon.GetComponent<BoxCollider> ().enabled);
		Assert.True (balloon.GetComponent<AudioSource> ().isPlaying);
		// The removal falls between 5 and 6.5 s after the balloon's Start.
		Engine.Frame (5);
		Assert.NotNull (GameObject.Find ("Balloon"));
		Engine.Frame (1.5f);
		Assert.Null (GameObject.Find ("Balloon"));
	}

	[Fact]
	public void BottleHit_ScoresAndSpeedsItsBalloonUp_TheBorderDestroysIt ()
	{
		var field = Started (Scenes.BuildField ());
		var balloon = field.balloon.transform;
		var mover = balloon.GetComponent<_Mover> ();
		// _Mover moves the balloon up by MoveSpeed each second, so one 1 s frame adds speed to y,
		// checked to 3 decimals.
		float y = balloon.position.y, speed = mover.MoveSpeed;
		Engine.Frame (1);
		Assert.Equal (y + speed, balloon.position.y, 3);

		UI_Bottle.score = 100;
		Program.Hit (field.bottle, field.arrow);
		int gained = UI_Bottle.score - 100;
		// InRange accepts 15 through 24 inclusive, and the floating text must show the same gain.
		Assert.InRange (gained, 15, 24);
		Assert.Equal ("+" + gained, GameObject.Find ("ScoreText").GetComponent<TextMesh> ().text);
		Assert.NotNull (GameObject.Find ("Bottle_Crush"));
		Assert.False (balloon.GetComponent<BoxCollider> ().enabled);
		Assert.False (field.bottle.GetComponent<SpriteRenderer> ().enabled);
		Assert.False (field.bottle.GetComponent<BoxCollider> ().enabled);
		Assert.True (Playing (2));
		y = balloon.position.y;
		Engine.Frame (1);
		Assert.True (balloon.position.y - y > speed);

		Program.Hit (field.bottle, field.border);
		// A destroy takes effect at the end of a frame, so one short frame runs before the check.
		Engine.Frame (0.1f);
		Assert.Null (GameObject.Find ("Bottle"));
	}

	[Fact]
	public void GameOverBottle_HitSpawnsItsPieces_BorderTimerAndDestroyAllRemoveIt ()
	{
		var field = Started (Scenes.BuildField ());
		var bottle = field.over.gameObject;
		Program.Hit (field.over, field.arrow);
		Assert.Equal (bottle.transform.position, GameObject.Find ("Bottle_Crush").transform.position);
		Assert.Equal (bottle.transform.position, GameObject.Find ("Bottle_Inst").transform.position);
		Assert.False (bottle.GetComponent<SpriteRenderer> ().enabled);
		Assert.False (bottle.GetComponent<BoxCollider> ().enabled);
		Assert.True (Playing (3));
		Assert.False (bottle.transform.GetChild (0).gameObject.activeSelf);
		// The hit bottle is still there after 9 s and gone by 10.5 s.
		Engine.Frame (9);
		Assert.NotNull (GameObject.Find ("GameOverBottle"));
		Engine.Frame (1.5f);
		Assert.Null (GameObject.Find ("GameOverBottle"));

		field = Started (Scenes.BuildField ());
		Program.Hit (field.over, field.border);
		Engine.Frame (0.1f);
		Assert.Null (GameObject.Find ("GameOverBottle"));

		Started (Scenes.BuildField ());
		UIgameover.Obj_Dest_all = true;
		Engine.Frame (0.1f);
		Assert.Null (GameObject.Find ("GameOverBottle"));
	}

	[Fact]
	public void FloatingScore_RisesFadesAndFacesTheCamera_SetupSetsItsOwnPace ()
	{
		var field = Started (Scenes.BuildField ());
		Program.Hit (field.balloon, field.arrow);
		var text = GameObject.Find ("ScoreText");
		var start = text.transform.position;
		// (0, 1, 0, 0) is a half turn about y, and the text must copy the camera's rotation.
		field.cam.transform.rotation = new Quaternion (0, 1, 0, 0);
		Engine.Frame (1);
		// After 1 s the text has risen 1 unit and its alpha is 0.5; after 2 s it is destroyed.
		Assert.Equal (start + new Vector3 (0, 1, 0), text.transform.position);
		Assert.Equal (0.5f, text.GetComponent<Renderer> ().material.color.a, 3);
		Assert.Equal (field.cam.transform.rotation, text.transform.rotation);
		Engine.Frame (1);
		Assert.Null (GameObject.Find ("ScoreText"));

		// A fresh copy of the text prefab, set up by hand: after 3 s it reads 30, has risen 6
		// units and still exists, unlike the 2 s default.
		var risen = UnityEngine.Object.Instantiate (field.balloon.score_text, start, text.transform.rotation).GetComponent<RisingText> ();
		risen.setup (30, 4, 2);
		Engine.Frame (3);
		Assert.Equal ("30", risen.GetComponent<TextMesh> ().text);
		Assert.Equal (start + new Vector3 (0, 6, 0), risen.transform.position);
		Assert.NotNull (GameObject.Find ("ScoreText"));
	}

	[Fact]
	public void Camera_EasesTowardTheArrowKeepingItsDepth_ResetPutsItBack ()
	{
		var field = Started (Scenes.BuildField ());
		var cam = field.cam.transform;
		field.arrow.transform.position = new Vector3 (4, 2, 5);
		Engine.Frame (0.5f);
		// Without a target the camera stays where BuildField put it.
		Assert.Equal (new Vector3 (0, 0, -9.32f), cam.position);
		field.cam.setArrow (field.arrow.gameObject);
		Engine.Frame (0.5f);
		// One 0.5 s frame covers half the way in x and y, from (0, 0) toward (4, 2) to reach (2,
		// 1), while z stays at -9.32 instead of following the arrow's 5.
		Assert.Equal (new Vector3 (2, 1, -9.32f), cam.position);
		field.cam.resetCamera ();
		Assert.Equal (new Vector3 (0, 0, -9.32f), cam.position);
	}
}
