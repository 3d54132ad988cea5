// The start: builds in code the objects that the game's scenes would hold, then does the engine's part
// (runs frames, clicks buttons, delivers arrow hits) and prints what a player would see.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Sets the tag before anything can look the object up, and hangs the object under parent's
	/// transform; a null parent leaves it at the root of the scene.
	/// </summary>
	static GameObject Add (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject (name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.SetActive (active);
		return g;
	}

	static Menu MenuPanel (string name, GameObject parent, bool active)
	{
		var panel = Add (name, parent, active);
		// Main and the tests find the sound icon by the child name SoundCLICK and tell its state
		// by the sprite names Sound_On and Sound_off, so these names must stay.
		Add ("SoundCLICK", panel).AddComponent<Image> ();
		var menu = panel.AddComponent<Menu> ();
		menu.Sound_On = new Sprite { name = "Sound_On" };
		menu.Sound_off = new Sprite { name = "Sound_off" };
		return menu;
	}

	// Loads level "Menu" with the main menu, the other games' panel, the quit panel and the banner.
	public static (Menu menu, Menu quit, AdsApps games, FBBannerADS banner) BuildMenu ()
	{
		// Loading a level empties the scene, so it must come before the first Add, because each
		// new GameObject joins the scene in its constructor.
		Engine.LoadLevel ("Menu");
		var root = Add ("UIMENU");
		var menu = MenuPanel ("MenuPanel", root, true);
		menu.LoadingObj = Add ("Loading", root, false);
		var games = Add ("GamesPanel", Add ("UIGames"), false).AddComponent<AdsApps> ();
		var quit = MenuPanel ("QuitPanel", Add ("UIESAC"), false);
		return (menu, quit, games, Add ("FbBannreads").AddComponent<FBBannerADS> ());
	}

	static GameObject Target (string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
	{
		var g = Add (name, parent, true, tag);
		g.transform.position = position;
		g.AddComponent<SpriteRenderer> ();
		g.AddComponent<BoxCollider> ();
		return g;
	}

	// Loads the play field: camera, sounds, prefabs (kept inactive), a balloon with its bottle, a
	// game-over bottle, an arrow and the border.
	public static (camMovement cam, GameOver balloon, UI_Bottle bottle, UIgameover over, BoxCollider arrow, BoxCollider border) BuildField ()
	{
		// Empties the scene again, so the objects BuildMenu made leave it; references held to them
		// still work, but Find and frames no longer reach them.
		Engine.LoadLevel ("Game");
		var cam = Add ("Main Camera");
		cam.AddComponent<Camera> ();
		cam.transform.position = new Vector3 (0, 0, -9.32f);
		var musics = Add ("Musics");
		// The tests read these by index: Music2 plays on a bottle hit and Music3 on a game-over
		// bottle hit.
		for (int i = 0; i < 4; i++)
			Add ("Music" + i, musics).AddComponent<AudioSource> ();
		// Kept inactive so Find skips it; only an active copy of it is found, which is how
		// Floating sees the text that a hit spawned.
		var text = Add ("ScoreText", null, false);
		text.AddComponent<Renderer> ();
		text.AddComponent<RisingText> ();
		var crush = Add ("Bottle_Crush", null, false);

		var balloonObj = Target ("Balloon", new Vector3 (0, -3, 0), null, "Balloon");
		balloonObj.AddComponent<_Mover> ();
		balloonObj.AddComponent<AudioSource> ();
		var balloon = balloonObj.AddComponent<GameOver> ();
		balloon.balloon_score = 10;
		balloon.score_text = text.AddComponent<TextMesh> ();
		balloon.particle_show = Add ("Blast", null, false);
		// The bottle is a child of the balloon, one unit below it, so it rides along whenever the
		// balloon's position changes.
		var bottle = Target ("Bottle", new Vector3 (0, -4, 0), balloonObj).AddComponent<UI_Bottle> ();
		bottle.Bottle_Crush = crush;
		bottle.score_text = balloon.score_text;

		var overObj = Target ("GameOverBottle", new Vector3 (3, 0, 0));
		Add ("Label", overObj);
		var over = overObj.AddComponent<UIgameover> ();
		over.Bottle_Crush = crush;
		over.Bottle_Inst = Add ("Bottle_Inst", null, false);

		var arrow = Add ("Arrow", null, true, "arrow").AddComponent<BoxCollider> ();
		var border = Add ("Border", null, true, "Bottle_Border").AddComponent<BoxCollider> ();
		return (cam.AddComponent<camMovement> (), balloon, bottle, over, arrow, border);
	}
}

public static class Program {

	static void Say (string what) => Console.WriteLine (what);

	static string Shown (string name) => name + (GameObject.Find (name) != null ? " there" : " gone");

	static string Floating ()
	{
		var text = GameObject.Find ("ScoreText");
		return text == null ? "none" : "\"" + text.GetComponent<TextMesh> ().text + "\" at " + text.transform.position
			+ ", alpha " + text.GetComponent<Renderer> ().material.color.a.ToString ("F2");
	}

	// What the engine does when a collider enters a trigger.
	public static void Hit (Component target, Collider other) => target.gameObject.SendMessage ("OnTriggerEnter", other);

	public static void Main ()
	{
		var (menu, _, _, _) = Scenes.BuildMenu ();
		var icon = GameObject.Find ("SoundCLICK").GetComponent<Image> ();
		// The first frame runs Awake and Start of the menu's scripts, which set the volume and the
		// icon before they are printed.
		Engine.Frame (0.02f);
		Say ("Menu opens: volume " + AudioListener.volume + ", sound icon " + icon.sprite.name);
		menu.OnClickAudio ();
		Say ("Sound button: volume " + AudioListener.volume + ", sound icon " + icon.sprite.name);
		menu.OnClickRateUs ();
		menu.OnClickplay ();
		Say ("Play: loading shown " + menu.LoadingObj.activeSelf + ", menu shown " + menu.gameObject.activeSelf);

		var field = Scenes.BuildField ();
		Engine.Frame (0.02f);
		field.cam.setArrow (field.arrow.gameObject);
		field.arrow.transform.position = new Vector3 (2, 3, 0);
		for (int i = 0; i < 3; i++)
			Engine.Frame (0.5f);
		Say ("Camera follows the arrow: " + field.cam.transform.position);

		Say ("Balloon at " + field.balloon.transform.position + ", arrow hits its bottle");
		Hit (field.bottle, field.arrow);
		Say ("Bottle score " + UI_Bottle.score + ", floating text " + Floating ());
		Engine.Frame (1);
		Say ("1 s later: balloon at " + field.balloon.transform.position + ", floating text " + Floating ());
		// The text spawned by the bottle hit is now 2.5 s old, and the floating-score test shows
		// such a text destroyed after 2 s, so this prints none.
		Engine.Frame (1.5f);
		Say ("1.5 s later: floating text " + Floating ());

		// GameOver.score is static and grows by balloon_score, 10, on each arrow hit, so it keeps
		// counting across scenes in one run.
		Hit (field.balloon, field.arrow);
		Say ("Arrow hits the balloon: balloon score " + GameOver.score + ", floating text " + Floating ());
		Hit (field.over, field.arrow);
		Engine.Frame (0.5f);
		// Label prints gone because the hit hides the bottle's child, and Find skips inactive
		// objects.
		Say ("Arrow hits the game-over bottle: " + Shown ("Bottle_Crush") + ", " + Shown ("Bottle_Inst") + ", " + Shown ("Label"));
		// This puts the field about 10.5 s past its first frame, beyond the balloon's removal time
		// seen in the tests, and the spawned texts are long gone.
		for (int i = 0; i < 12; i++)
			Engine.Frame (0.5f);
		Say ("6 s later: " + Shown ("Balloon") + ", " + Shown ("GameOverBottle") + ", " + Shown ("ScoreText"));
	}
}
