/*
 * Holds ad settings in one object that is kept across scene loads. createAds and destroyAds raise
 * events for subscribers and do nothing when none are attached.
 */
using UnityEngine;

public class WPAds : MonoBehaviour {

	public static WPAds Instance;
	
	public event System.Action CreateWPAds;
	public event System.Action DestroyWPAds;
		
	public string WPApplicationID = string.Empty;
	public string WPAdUnitID = string.Empty;
	public bool WPAutoRefreshEnabled = true;
	public string GoogleAdUnitID = string.Empty;
	public int GoogleAdFormats = 1;
	public WPAdVertical AdVertical = WPAdVertical.Center;
	public WPAdHorizontal AdHorizontal = WPAdHorizontal.Center;
	
	public enum WPAdVertical
	{
		Top,
		Center,
		Bottom
	}
	public enum WPAdHorizontal
	{
		Left,
		Center,
		Right
	}
	public double AdWidth = 320;
	public double AdHeight = 50;                       

	/// <summary>
	/// The enum name as text, for example "Center".
	/// </summary>
	public string Vertical {
		get{ return AdVertical.ToString(); }
	}

	public string Horizontal {
		get{return AdHorizontal.ToString(); }
	}

	void Awake ()
	{
		// A later copy removes only this component and leaves its game object in place.
		if (Instance != null) {
			Destroy (this);
			return;
		}
		
		Debug.Log( "WPAds!!" );

		Instance = this;
		DontDestroyOnLoad (gameObject);
	}
	

	public void createAds()
	{
		if (CreateWPAds != null) {
			CreateWPAds ();
		}
	}
	
	
	public void destroyAds()
	{
		if (DestroyWPAds != null) {
			DestroyWPAds ();
		}
	}
}
