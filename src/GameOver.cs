/*
 * Handles a scoring target that an arrow can hit: on a hit it adds balloon_score to a shared
 * static total and spawns a "+points" text and a particle effect. It destroys itself six seconds
 * after Start, whether or not it was hit.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {
	public GameObject particle_show;
	public int balloon_score;
	public TextMesh score_text;
	/// <summary>
	/// Static, so all instances add to one total, for example two hits worth 10 give 20.
	/// </summary>
	public static int score  =0;
	public AudioClip blastsound;
	private AudioSource audiosound;

	// Use this for initialization
	void Awake()
	{

		audiosound = GetComponent<AudioSource>();
		
	}

	void Start () {
		StartCoroutine(destroy_OBJ());
	}

	IEnumerator destroy_OBJ()
	{
		yield return new WaitForSeconds(6.0f);

		Destroy(gameObject);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "arrow")
		{

			score += balloon_score;

			score_text.text = "+"+balloon_score;

			Instantiate(score_text, gameObject.transform.position, gameObject.transform.rotation);
			// Hides the renderer and collider instead of destroying the object, so the hit sound
			// can still play and no second hit can score.
			gameObject.GetComponent<SpriteRenderer>().enabled = false;	
			gameObject.GetComponent<BoxCollider>().enabled = false;		
			gameObject.GetComponent<AudioSource>().Play();
			Instantiate (particle_show,gameObject.transform.position, gameObject.transform.rotation);
			print ("gameobject off"+score);

			
			
		}
	
	}

	

	

}
