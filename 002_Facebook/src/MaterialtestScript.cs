using UnityEngine;
using Enum;

public class MaterialtestScript : MonoBehaviour {
	public Material mate;
	public float time;

	// Use this for initialization
	void Start () {
		// Swapping the shader on renderer.material affects this object's own material instance.
		renderer.material.shader = Shader.Find("Transparent/Specular");
	}
	
	// Update is called once per frame
	void Update () {

		// Shininess oscillates between 0 and 0.6 with a period of 1.2 seconds.
		float pingPong = Mathf.PingPong(Time.time, 0.6f);

		renderer.material.SetFloat("_Shininess", pingPong);
	}
}
