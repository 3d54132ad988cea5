/*
 * Handles a target that an arrow can hit: a hit spawns Bottle_Crush and Bottle_Inst, hides the
 * target and its first child, and plays the fourth child sound of "Musics". The object is
 * destroyed after ten seconds, on touching "Bottle_Border", or on any Update while the static
 * Obj_Dest_all is true.
 */
using UnityEngine;
using System.Collections;

public class UIgameover : MonoBehaviour {

	public GameObject Bottle_Crush;
	public GameObject Bottle_Inst;
	public static bool Obj_Dest_all;

	// Use this for initialization
	
	void Start () {
		// The flag is shared, so each new instance resets it to false. Setting it true clears all
		// live instances on their next Update, unless a newly started one has reset it first.
		Obj_Dest_all = false;
		StartCoroutine(destroy_OBJ());

		
	}
	
	IEnumerator destroy_OBJ()
	{
		yield return new WaitForSeconds(10.0f);
		
		Destroy(gameObject);
		
	}

	// Update is called once per frame
	void Update () {
		if(Obj_Dest_all == true )
		{
			Destroy(gameObject);
		}
		
	}

	void OnTriggerEnter(Collider other)
	{
		
		if(other.gameObject.tag == "arrow")
		{
			Instantiate(Bottle_Crush, gameObject.transform.position, gameObject.transform.rotation);
			Instantiate(Bottle_Inst, gameObject.transform.position, gameObject.transform.rotation);
			gameObject.GetComponent<SpriteRenderer>().enabled = false;	
			gameObject.GetComponent<BoxCollider>().enabled = false;		
			GameObject.Find("Musics").transform.GetChild(3).GetComponent<AudioSource>().Play();
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			
			
		}

		if(other.gameObject.tag == "Bottle_Border")
		{
			
			Destroy(gameObject);
			
			
		}
		
	
	}
	IEnumerator objeBottle()
	{
		
		yield return new WaitForSeconds(1.5f);
		
		Destroy(gameObject);
		
	}
}
