using UnityEngine;

// Does not draw a text itself, but modifies attachted TextMeshProprties
// so that it looks like floating loot

[RequireComponent(typeof(TextMesh))]
public class RisingText:MonoBehaviour{

	// Set the position and rate of rise
	public void setup(int points, float duration, float rise_speed){
		// Modify text
		this.GetComponent<TextMesh>().text = points.ToString();
		// Set behaviour
		this.life_loss = 1/duration;
		this.crds_delta = new Vector3(0, rise_speed, 0);
	}

	// Defaults: rise 1 unit per second and fade over 2 seconds (0.5 alpha lost each second).
	private Vector3 crds_delta = new Vector3(0, 1, 0);
	public Color color = Color.white;
	private float alpha;
	private float life_loss = 0.5f;

	// Use this for initialization
	void Start () {
		alpha = 1f;
		cam = GameObject.Find("Main Camera").GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		// Move up, lose opacity, destroy when vanished
		this.transform.Translate(this.crds_delta*Time.deltaTime/*uses seconds, not frames*/, Space.World);
		this.alpha -= Time.deltaTime*this.life_loss;
		// Replaces the material colour every frame, so only the alpha from this script is kept.
		this.GetComponent<Renderer>().material.color = new Color(this.color.r, this.color.g, this.color.b, this.alpha);
		if( this.alpha<=0 ){
			Destroy(this.gameObject);
		}
		// This is so textmesh do not turn upside down while camera rotates
		this.transform.LookAt(this.cam.transform.position);
		// Copying the camera's rotation after LookAt keeps the text facing the view and not upside
		// down.
		this.transform.rotation = cam.transform.rotation;
	}

	private Camera cam;
}
