/*
 * Serves the buttons of a cross-promotion panel: one handler quits the app after closing a banner
 * ad, one returns to the main menu, and the rest each open a fixed store-page address. Every store
 * handler passes one private string field to Application.OpenURL and keeps no state. The
 * panel-switch handler relies on the scene holding an active object named "UIMENU" whose first
 * child is the menu panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsApps : MonoBehaviour {

	public void YesClick ()
	{
		// Needs an active object named "FbBannreads" carrying an FBBannerADS component; if the
		// lookup finds nothing, this line throws and Application.Quit is never reached.
		GameObject.Find ("FbBannreads").GetComponent<FBBannerADS> ().OnCloseADs ();
		Application.Quit ();
	}
	
	public void OnClick ()
	{
		// GameObject.Find only sees active objects, so the "UIMENU" root stays active and its
		// first child is the panel that gets shown.
		GameObject.Find ("UIMENU").transform.GetChild (0).gameObject.SetActive (true);
		// This panel hides itself only after the menu is shown, so the screen is never left
		// without a visible panel.
		this.gameObject.SetActive (false);
	}
	
	string extreamCar = "market://details?id=com.example.extremecarparking";
	string realcarparking = "market://details?id=com.example.realcarparking";
	string turbodriving = "market://details?id=com.example.turbocarparking";
	string pradocar = "market://details?id=com.example.carparkingdrive";
	
	string deerhunt = "market://details?id=com.example.deerhunter";
	string deerhuntshooter = "market://details?id=com.example.deerhuntingsniper";
	string safarisarvav = "market://details?id=com.example.safarisurvival";
	string SniperShooterWildLion = "market://details?id=com.example.wildlionshooter";
	string cartoonLion = "market://details?id=com.example.lionrun";
	string zoombie = "market://details?id=com.example.wolfhuntingshooter";

	string snipershootingclassic = "market://details?id=com.example.survivalshooter";
	string wildanimalhunt = "market://details?id=com.example.animalsnipershooter";
	string animalwolf = "market://details?id=com.example.wildwolfhunting";
	string animalSniperWolfHunting = "market://details?id=com.example.sniperwolfhunting";
	
	
	string bearhunt = "market://details?id=com.example.bearshooter";
	string balloonshot = "market://details?id=com.example.balloonarchery";
	string eggct = "market://details?id=com.example.eggcatcher";
	string fruitcatcher = "market://details?id=com.example.fruitcatcher";
	string knifehit = "market://details?id=com.example.knifehit";
	
	/// <summary>
	/// Each of the handlers below is a parameterless public method, so a UI Button's OnClick event
	/// can call it directly.
	/// </summary>
	public void OnClickPradoCar ()
	{
		Application.OpenURL (pradocar);
	}
	
	public void extreramcargo ()
	{
		Application.OpenURL (extreamCar);
	}
	public void realcarparlgo ()
	{
		Application.OpenURL (realcarparking);
	}
	public void turbodrvgo ()
	{
		Application.OpenURL (turbodriving);
	}
	
	public void safarirvivalgo ()
	{
		Application.OpenURL (safarisarvav);
	}
	
	public void OnClickSniperShooterWildLion ()
	{
		Application.OpenURL (SniperShooterWildLion);
	}
	
	public void OnClickCArtoonLion ()
	{
		Application.OpenURL (cartoonLion);
	}

	public void bearhuntgo ()
	{
		Application.OpenURL (bearhunt);
	}
	public void onClickdeerhunt ()
	{
		Application.OpenURL (deerhunt);
	}
	
	public void onClickdeerhuntshooter ()
	{
		Application.OpenURL (deerhuntshooter);
	}
	
	
	public void snipershotclssGo ()
	{
		Application.OpenURL (snipershootingclassic);
	}
	
	public void OnclickKnifeHit ()
	{
		Application.OpenURL (knifehit);
	}
	public void balloonshotgo ()
	{
		Application.OpenURL (balloonshot);
	}
	
	public void egggo ()
	{
		Application.OpenURL (eggct);
	}
	
	public void OnClickfruit ()
	{
		Application.OpenURL (fruitcatcher);
	}
	
	
	public void zoombigo ()
	{
		Application.OpenURL (zoombie);
	}
	
	public void wildanimaluntgo ()
	{
		Application.OpenURL (wildanimalhunt);
	}
	
	public void Animalwolfgo ()
	{
		Application.OpenURL (animalwolf);
	}
	
	public void OnclickanimalSniperWolfHunting ()
	{
		Application.OpenURL (animalSniperWolfHunting);
	}
	
}
