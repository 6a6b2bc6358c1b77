/*
 * Handles taps on the pause button and the pause menu buttons by casting two rays, one on press
 * and one on release. On press it records the hit object in tapObject and shows its "on" material
 * or texture. On release it restores every "off" look and acts only if the release ray hits that
 * same object. Pause toggles the menu and sends PauseStatus to gameManager. Reopening resumes
 * play. Retry and Title reset continuityCount, destroy the frame objects, restore timeScale and
 * load a scene.
 */
using UnityEngine;

public class UIScript : MonoBehaviour {
	
	public GameObject pauseMenu;
	public GameObject gameManager;
	public GameObject reopeningButton;
	public GameObject retryButton;
	public GameObject titleButton;
	public Material reopening_off;
	public Material reopening_on;
	public Material retry_off;
	public Material retry_on;
	public Material title_off;
	public Material title_on;
	bool pauseFlag;
	public GUITexture pauseButton;
	public Texture pause_on;
	public Texture pause_off;
	GameObject tapObject;
	// Use this for initialization
	void Start () {
		// True means the next Pause tap opens the menu.
		pauseFlag = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown (0))
		{
			
			//pause
			Ray checkRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if( Physics.Raycast( checkRay, out hit) && hit.collider != null)
			{
				tapObject = hit.transform.gameObject;
				Debug.Log("hitname : "+hit.transform.name);
				
				if( hit.transform.name == "Pause")
				{
					pauseButton.texture = pause_on;
				}
				
			}
			
			//Pause Menu
			Ray checkRayFromCamera = camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitFromCamera;
			
			if( Physics.Raycast( checkRayFromCamera, out hitFromCamera) && hitFromCamera.collider != null)
			{
				tapObject = hitFromCamera.transform.gameObject;
				Debug.Log(hitFromCamera.transform.name);
				
				if(hitFromCamera.transform.name == "Reopening")
				{
					hitFromCamera.transform.gameObject.renderer.material = reopening_on;
				} 
				if(hitFromCamera.transform.name == "Retry")
				{
					hitFromCamera.transform.gameObject.renderer.material = retry_on;
				}
				if(hitFromCamera.transform.name == "Title")
				{
					hitFromCamera.transform.gameObject.renderer.material = title_on;
				}
			}
			
		}
		
		if(Input.GetMouseButtonUp (0))
		{
			// Every release restores all three menu buttons and the pause texture to their off
			// look, whether or not anything was hit.
			reopeningButton.renderer.material = reopening_off;
			retryButton.renderer.material = retry_off;
			titleButton.renderer.material = title_off;
			
			pauseButton.texture = pause_off;
			
			
			//Pause
			Ray checkRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// The action fires only when the release hits the object recorded at press, so sliding
			// off a button before release cancels it.
			if (Physics.Raycast(checkRay, out hit) && hit.collider != null && tapObject == hit.transform.gameObject) {
				Debug.Log("hitname : " + hit.transform.name);
				if (hit.transform.name == "Pause") {
					// When true, the menu opens and PauseStatus false is sent; the next tap sends
					// true and closes it.
					if (pauseFlag) {
						pauseMenu.SetActive(true);
						gameManager.SendMessage("PauseStatus",false);
						pauseFlag = false;
						Debug.Log("Stop");
					} else {
						pauseMenu.SetActive(false);
						gameManager.SendMessage("PauseStatus",true);
						pauseFlag = true;
					}
				}
			}
			
			//Pause Menu
			Ray checkRayFromCamera = camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitFromCamera;
			
			if( Physics.Raycast( checkRayFromCamera, out hitFromCamera) && hitFromCamera.collider != null && tapObject == hitFromCamera.transform.gameObject)
			{
				if(hitFromCamera.transform.name == "Reopening")
				{
					Debug.Log("Reopening");
					pauseMenu.SetActive(false);
					gameManager.SendMessage("PauseStatus",true);
					// Time.timeScale is reset to 1 here and in the Retry and Title branches.
					Time.timeScale = 1f;
					pauseFlag = true;
				} 
				if(hitFromCamera.transform.name == "Retry")
				{	
					PlayerPrefs.SetInt("continuityCount", 0);
					FrameDetroy();
					Time.timeScale = 1f;
					Handheld.StopActivityIndicator();
					Application.LoadLevel("Main");
				}
				if(hitFromCamera.transform.name == "Title")
				{
					PlayerPrefs.SetInt("continuityCount", 0);
					FrameDetroy();
					GameObject.FindWithTag("Audio").SendMessage("BGMPlay",1);
					Time.timeScale = 1f;
					Handheld.StopActivityIndicator();
					Application.LoadLevel("Title");	
				}	
			}

			// Cleared so that a release with no matching press triggers nothing.
			tapObject = null;
		}
	}
	
	/// <summary>
	/// Destroys the objects named Curtain and BG before a new scene is loaded.
	/// </summary>
	void FrameDetroy()
	{
		Destroy(GameObject.Find("Curtain"));
		Destroy(GameObject.Find("BG"));
	}
}
