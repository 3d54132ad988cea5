using UnityEngine;

public class _Mover : MonoBehaviour {

	public float MoveSpeed = 1.0f;

	// Update is called once per frame
	void Update () {
		transform.Translate (new Vector3 (0, MoveSpeed, 0) * Time.deltaTime, Space.World);
	}

	// A balloon whose bottle was hit flies off faster.
	public void MoveSpeed_UP ()
	{
		MoveSpeed *= 2;
	}
}
