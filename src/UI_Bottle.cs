/*
 * Handles a target that an arrow can hit: a hit adds a random 15 to 24 points (Random.Range with
 * ints excludes 25) to a shared static score, spawns a "+points" text and a crush effect, hides
 * the target and plays the third child sound of "Musics". If the parent is tagged "Balloon", the
 * hit also calls MoveSpeed_UP on the parent's _Mover and turns off the parent's collider. Touching
 * "Bottle_Border" destroys it.
 */
using UnityEngine;

public class UI_Bottle : MonoBehaviour {
	
	public GameObject Bottle_Crush;
    public GameObject Balloon_inst;
	public static int score  =  0;
	public TextMesh score_text;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{

		if(other.gameObject.tag == "arrow")
		{
			if(gameObject.transform.parent.tag == "Balloon")
			{
			gameObject.transform.parent.gameObject.GetComponent<_Mover>().MoveSpeed_UP();
			gameObject.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
			}

			int rand = Random.Range (15, 25);
			score += rand;
			// Sets the text before Instantiate so the clone shows this hit's value, for example
			// "+18".
			score_text.text = "+"+rand;

			Instantiate(score_text, gameObject.transform.position, gameObject.transform.rotation);
			Instantiate(Bottle_Crush, gameObject.transform.position, gameObject.transform.rotation);
			gameObject.GetComponent<SpriteRenderer>().enabled = false;	
			gameObject.GetComponent<BoxCollider>().enabled = false;		
			GameObject.Find("Musics").transform.GetChild(2).GetComponent<AudioSource>().Play();
			print ("gameobject off"+score);
			
			
		}

		if(other.gameObject.tag == "Bottle_Border")
		{
			
			Destroy(gameObject);
			
			
		}
		
		
	}
	

}
