public class GameManager {

	// PlayerPrefs keys: 1 once the game has run, and the sound toggle (1 on, 0 off).
	public const string Balloon_FIRSTCLICK = "Balloon_FIRSTCLICK";
	public const string Balloon_AUDIO_TOGGLE = "Balloon_AUDIO_TOGGLE";

	// This game's own store id, for the rate-us page.
	public const string Balloon_BUNDLID = "com.example.balloonarchery";
}
