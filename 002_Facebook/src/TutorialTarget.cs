/*
 * Pulses this object's material alpha: alpha rises at speed per second until it passes alphaMax,
 * then falls until below zero, and repeats, keeping the color's RGB unchanged.
 */
using UnityEngine;

public class TutorialTarget : MonoBehaviour {
	float alpha;
	public float speed;
	public float alphaMax;
	bool AlphaMode;
	Material Target;
	// Use this for initialization
	void Start () {
		Target = transform.renderer.material;
	}
	
	// Update is called once per frame
	void Update () {
		if (AlphaMode == false) {
			alpha += speed*Time.deltaTime;
			if(alpha > alphaMax) AlphaMode = true;
		} else {
			alpha -= speed*Time.deltaTime;
			if(alpha < 0) AlphaMode = false;
		}
		Target.color = new Color(Target.color.r,Target.color.g,Target.color.b,alpha);
	}
}
