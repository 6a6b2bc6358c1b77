using UnityEngine;

public class MoreGameLogoScript : MonoBehaviour {
	public GameObject target;

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Orbits target around the z axis at 100 degrees per second.
		transform.RotateAround(target.transform.position, Vector3.forward, Time.deltaTime * 100.0f);
	}
}
