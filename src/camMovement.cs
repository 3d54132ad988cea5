/*
 * Makes the camera follow the arrow given to setArrow in x and y, keeping its own z. Start clears
 * any arrow set in the Inspector, so following begins only after setArrow is called.
 */
using UnityEngine;
public class camMovement : MonoBehaviour {
	public GameObject arrow;
	void Start () {
		arrow = null;
	}

	public void setArrow(GameObject _arrow) {
		arrow = _arrow;
	}

	public void resetCamera() {
		transform.position = new Vector3(0.0f, 0.0f, -9.32f);
	}
	
	// Update is called once per frame
	void Update () {
		if(arrow != null) {
			Vector3 pos = transform.position;
			float zPos = pos.z;
			// Using Time.deltaTime as the Lerp factor closes about that fraction of the gap each
			// frame, so at 60 fps roughly 1/60 of it.
			pos = Vector3.Lerp(transform.position,
			                            arrow.transform.position,
			                            Time.deltaTime);
			pos.z = zPos;
			transform.position = pos;
		}

	}
}
