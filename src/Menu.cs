/*
 * Runs the main menu: Start resets the time scale, initializes the ads library, sets audio on at
 * first launch and shows the matching sound icon. The audio on/off state is kept in PlayerPrefs
 * under GameManager.Balloon_AUDIO_TOGGLE, so it survives restarts. The other handlers switch
 * panels, quit the app, open store or policy pages, or show an ad when one is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Menu : MonoBehaviour
{

		public Sprite Sound_off;
		public Sprite Sound_On;
		private Transform Canv_Ref;
		public GameObject LoadingObj;
		int _Count;
		bool playbtnbool = true;


		void Start ()
		{ 			
				Time.timeScale = 1;

			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);

				// Must be set before SetFirstClick, because on first launch that calls
				// OnClickAudio, which uses Canv_Ref.Find.
				Canv_Ref = gameObject.transform;

				SetFirstClick ();

				SetAudioToggle ();		
		}



		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape) && Application.loadedLevelName == "Menu") {
						if (GameObject.Find ("UIMENU").transform.GetChild (0).gameObject.activeSelf) {
								// Counts Escape presses only while the menu panel is visible. On
								// the second press the "UIGames" panel is shown and the count goes
								// back to 0.
								_Count++;
								if (_Count == 2) {
										print ("quit");
										GameObject.Find ("UIGames").transform.GetChild (0).gameObject.SetActive (true);
										this.gameObject.SetActive (false);
										_Count = 0;
								}
						}			
								
				}
				
				 
				
		
		}


		
		

		void SetFirstClick ()
		{
				//0.First Try  1. keyvalues

				if (PlayerPrefs.GetInt (GameManager.Balloon_FIRSTCLICK) == 1) {
						PlayerPrefs.SetInt (GameManager.Balloon_FIRSTCLICK, 1);
				} else if (PlayerPrefs.GetInt (GameManager.Balloon_FIRSTCLICK) == 0) {
						PlayerPrefs.SetInt (GameManager.Balloon_FIRSTCLICK, 1);
						OnClickAudio ();
				}
				PlayerPrefs.Save ();
		}


		void SetAudioToggle ()
		{

				if (PlayerPrefs.GetInt (GameManager.Balloon_AUDIO_TOGGLE) == 1) {
						AudioListener.volume = 1;
						Canv_Ref.Find ("SoundCLICK").GetComponent<Image> ().sprite = Sound_On;

				} else {
						AudioListener.volume = 0;
						Canv_Ref.Find ("SoundCLICK").GetComponent<Image> ().sprite = Sound_off;
				}

		
		}

		public void OnClickAudio ()
		{
				// Flips the stored flag between 0 and 1, changes the global volume and swaps the
				// icon. A stored value other than 0 or 1 matches neither branch and changes
				// nothing.
				if (PlayerPrefs.GetInt (GameManager.Balloon_AUDIO_TOGGLE) == 1) {

						AudioListener.volume = 0;
						PlayerPrefs.SetInt (GameManager.Balloon_AUDIO_TOGGLE, 0);
						Canv_Ref.Find ("SoundCLICK").GetComponent<Image> ().sprite = Sound_off;
				} else if (PlayerPrefs.GetInt (GameManager.Balloon_AUDIO_TOGGLE) == 0) {

						AudioListener.volume = 1;
						PlayerPrefs.SetInt (GameManager.Balloon_AUDIO_TOGGLE, 1);	
						Canv_Ref.Find ("SoundCLICK").GetComponent<Image> ().sprite = Sound_On;
				}	
				PlayerPrefs.Save ();
		}

		public void OnClickplay ()
		{
		// After the first press this flag stays false, so later presses cannot reactivate the
		// loading object.
		if (playbtnbool == true) {
			LoadingObj.SetActive(true);
						gameObject.SetActive (false);
			playbtnbool=false;
				}
				
		}
	

		public void OnClickInfo ()
		{
				// The ad is shown only if one is ready, and the panel switch happens either way.
				Unity_ADS();
				GameObject.Find ("UIGames").transform.GetChild (0).gameObject.SetActive (true);
				this.gameObject.SetActive (false);
		}

		public void OnClickMENU ()
		{			
				GameObject.Find ("UIMENU").transform.GetChild (0).gameObject.SetActive (true);
				this.gameObject.SetActive (false);
		}

		public void OnClickESCA ()
		{			
				GameObject.Find ("UIESAC").transform.GetChild (0).gameObject.SetActive (true);
				this.gameObject.SetActive (false);
		}

		public void OnClickExit ()
		{
				Application.Quit ();
		}

		public void OnClickRateUs ()
		{			
				Application.OpenURL ("market://details?id=" + GameManager.Balloon_BUNDLID);
		}

		public void privacypolicygame ()
		{
				Application.OpenURL ("http://privacy.example");
		}
		public void Unity_ADS()
	{
					if(Advertisement.IsReady())
					{
						
						Advertisement.Show();
					}
	}
}
