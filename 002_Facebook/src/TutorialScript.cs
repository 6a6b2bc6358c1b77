/*
 * Steps through an overlay tutorial driven by TutorialCount. Each call to SetTutorialCount or
 * clearTutorial shows the step for the current count and then advances it. setTarget must come
 * first to reset the count to 0. setRect cuts a rectangular opening: Center covers the highlighted
 * area, and Right, Left, Top and Bottom fill the rest out to ±15. At step 7 the count is not
 * advanced by the call; Update moves it to 8 once BeamObj's scale matches Target.
 */
using UnityEngine;
using Enum;

public class TutorialScript : MonoBehaviour {

    public GameObject Center;
    public GameObject Right;
    public GameObject Left;
    public GameObject Top;
    public GameObject Bottom;

	private Vector2 	startPoint;
    private Vector2 	endPoint;
	public GameObject 	TutorialText;
	public Vector2 		TutorialPoint;
	public Vector2 		TutorialSize;
	public int			TutorialMax;
	public int 			TutorialCount;
	public GameObject 	BeamObj;
	public int			Target;

	public Material[] 	TutorialMaterial;

	public GameObject 	Arrow;
    
    public bool endTutorialFlg;
    
    void Update(){
		
		// Turns the beam's x scale into a percent of 6 units, rounded by adding 0.5 and
		// truncating. For example, 2.4 gives 40. An exact match advances to step 8. A value one
		// off, say 41 for Target 40, snaps the scale to 2.4 and stops AlphaScript, so the next
		// frame matches exactly.
		if( TutorialCount == 7 ){
			
			float currentScale = BeamObj.transform.localScale.x;
			currentScale = currentScale / 6.0f * 100.0f + 0.5f;
			Debug.Log("Tutorial:beam;" + currentScale);
			int paerScale = (int)currentScale;
			if( paerScale == Target ){
				Center.collider.enabled = false;
				BeamObj.GetComponent<AlphaScript>().enabled = false;
				TutorialCount = 8;
				SetTutorialCount();
			}else if( System.Math.Abs( paerScale - Target ) < 2 ){
				float decideScale = Target * 6.0f / 100.0f;
				BeamObj.transform.localScale = new Vector3( decideScale, decideScale, BeamObj.transform.localScale.z );
				BeamObj.GetComponent<AlphaScript>().enabled = false;
			}
		}
	}
    
	/// <summary>
	/// Each case sets TutorialSize and TutorialPoint before calling setRect. There is no case 7:
	/// that step is reached through the count and then waits for Update.
	/// </summary>
	public void 	SetTutorialCount(){
        switch(TutorialCount){
			// Step 0 sets the ±15 bounds that setRect uses in every later step. A zero-size
			// opening at the origin leaves the whole area covered.
			case 0:{
				startPoint = new Vector2( -15.0f,-15.0f );
			    endPoint = new Vector2( 15.0f,15.0f );
				BeamObj.GetComponent<AlphaScript>().enabled = false;
				TutorialSize = new Vector2( 0.0f, 0.0f );
				TutorialPoint = new Vector2( 0.0f, 0.0f );
				setRect();
				TutorialText.renderer.material = TutorialMaterial[0];
				TutorialText.transform.localPosition = new Vector3( 0.0f, 0.0f, -0.5f );
				break;
			}
			case 1:{
				Arrow.SetActive(true);
				Arrow.transform.localPosition = new Vector3( -0.6f, 5.7f, -0.1f );
				TutorialSize = new Vector2( 6.2f, 1.5f );
				TutorialPoint = new Vector2( -5.0f, 5.8f );
				TutorialText.transform.localPosition = new Vector3( 0.0f, 2.0f, -0.5f );
				setRect();
				TutorialText.renderer.material = TutorialMaterial[1];
				break;
			}
			case 2:{
				Arrow.transform.localPosition = new Vector3( 3.5f, 5.7f, -0.1f );
				TutorialSize = new Vector2( 4.0f, 1.5f );
				TutorialPoint = new Vector2( 0.3f, 5.8f );
				TutorialText.transform.localPosition = new Vector3( 0.0f, 2.0f, -0.5f );
				setRect();
				TutorialText.renderer.material = TutorialMaterial[2];
				break;
			}
			case 3:{
				Arrow.transform.localPosition = new Vector3( 1.5f, 5.7f, -0.1f );
				Arrow.transform.localScale = new Vector3( -2.0f, 1.2f, 1.0f );
				TutorialSize = new Vector2( 4.6f, 1.5f );
				TutorialPoint = new Vector2( 5.2f, 5.9f );
				TutorialText.transform.localPosition = new Vector3( 0.0f, 2.0f, -0.5f );
				setRect();
				TutorialText.renderer.material = TutorialMaterial[3];
				break;
			}
			// Step 4 starts the beam's AlphaScript and hides Center's renderer while the opening
			// still frames the beam area.
			case 4:{
				Arrow.transform.localPosition = new Vector3( 1.3f, 0.5f, -0.1f );
				BeamObj.GetComponent<AlphaScript>().enabled = true;
				TutorialSize = new Vector2( 3.0f, 3.0f );
				TutorialPoint = new Vector2( -1.2f, 0.2f );
				TutorialText.transform.localPosition = new Vector3( 0.0f, 2.5f, -0.5f );
				Arrow.transform.localScale = new Vector3( 1.5f, 1.2f, 1.0f );
				setRect();
				TutorialText.renderer.material = TutorialMaterial[4];
				Center.renderer.enabled = false;
				break;
			}
			case 5:{
				TutorialSize = new Vector2( 3.0f, 3.0f );
				TutorialPoint = new Vector2( -1.2f, 0.2f );
				TutorialText.transform.localPosition = new Vector3( 0.0f, 3.5f, -0.5f );
				setRect();
				TutorialText.renderer.material = TutorialMaterial[5];
				break;
			}
			// A 30×30 opening at the origin gives the side panels zero width, for example Right =
			// 15 - (0 + 15) = 0, so nothing is covered.
			case 6:{
				Arrow.SetActive(false);
				TutorialSize = new Vector2( 30.0f, 30.0f );
				TutorialPoint = new Vector2( 0.0f, 0.0f );
				TutorialText.renderer.enabled = false;
				setRect();
				break;
			}
			case 8:{
				TutorialText.renderer.enabled = true;
				TutorialText.transform.localPosition = new Vector3( 2.5f, 0.0f, -0.5f );
				TutorialText.renderer.material = TutorialMaterial[6];		
				break;
			}
			// Step 9 disables Center's collider along with hiding the text.
			case 9:{
				TutorialText.renderer.enabled = false;
				Center.collider.enabled = false;
				break;
			}
			// Step 10 closes the opening to zero size and re-enables every panel collider, so the
			// full area is covered again.
			case 10:{
				TutorialText.renderer.enabled = true;
				TutorialSize = new Vector2( 0.0f, 0.0f );
				TutorialPoint = new Vector2( 0.0f, 0.0f );
				TutorialText.renderer.material = TutorialMaterial[7];
				TutorialText.transform.localPosition = new Vector3( 0.0f, 0.0f, -0.5f );
				Right.collider.enabled = true;
				Left.collider.enabled = true;
				Top.collider.enabled = true;
				Bottom.collider.enabled = true;
				setRect();
				break;
			}

		    default:{
				break;
			}
		}
		
		// At step 7 the count is held. When a call arrives with the count at TutorialMax, that
		// step's case still runs first. Then the time scale returns to 1, the object is
		// deactivated and endTutorialFlg is set.
		if( TutorialCount < TutorialMax ){
			if( TutorialCount != 7 ){
            	TutorialCount++;
			}
		}else{
            Time.timeScale = 1.0f;
			gameObject.SetActive(false);
            endTutorialFlg = true;
            Debug.Log("TutorialScript SetActive(false)");
		}
		Debug.Log( "TutorialCount == " + TutorialCount );
    }
    
	/// <summary>
	/// Right's and Left's scale must be set before their position, because the position reads the
	/// new scale. For example, point (-5, 5.8) and size (6.2, 1.5) give Center x -8.1..-1.9, Right
	/// width 16.9 centred at 6.55, and Left width 6.9 centred at -11.55.
	/// </summary>
	void	setRect(){
        Center.transform.localScale = new Vector3( TutorialSize.x, TutorialSize.y, 10.0f );
        Center.transform.localPosition = new Vector3(TutorialPoint.x, TutorialPoint.y, 0.0f);
		Right.transform.localScale = new Vector3( endPoint.x - (TutorialPoint.x + TutorialSize.x/2.0f), TutorialSize.y, 10.0f );
		Right.transform.localPosition = new Vector3( TutorialPoint.x + Right.transform.localScale.x/2.0f + TutorialSize.x/2.0f, TutorialPoint.y, 0.0f );
		Left.transform.localScale = new Vector3( TutorialPoint.x - TutorialSize.x/2.0f - startPoint.x, TutorialSize.y, 10.0f );
		Left.transform.localPosition = new Vector3( TutorialPoint.x - Left.transform.localScale.x/2.0f - TutorialSize.x/2.0f, TutorialPoint.y, 0.0f );
		Top.transform.localScale = new Vector3( 30.0f, endPoint.y - (TutorialPoint.y + (TutorialSize.y/2.0f)), 10.0f );
		Top.transform.localPosition = new Vector3( 0.0f, TutorialPoint.y + TutorialSize.y/2.0f + Top.transform.localScale.y/2.0f, 0.0f );
		Bottom.transform.localScale = new Vector3( 30.0f, TutorialPoint.y - TutorialSize.y/2.0f - startPoint.y, 10.0f );
		Bottom.transform.localPosition = new Vector3( 0.0f, TutorialPoint.y - TutorialSize.y/2.0f - Bottom.transform.localScale.y/2.0f, 0.0f );
	}
    
	/// <summary>
	/// Stores the beam percent that Update compares against and restarts at step 0.
	/// </summary>
	void	setTarget( int n ){
		TutorialCount = 0;
		Target = n;
	}
    
    /// <summary>
    /// A separate sequence. Step 0 opens a 0.5×0.32 hole at (3.56, 1.6), and later calls only
    /// advance the count. Reaching TutorialMax deactivates the object without resetting the time
    /// scale or setting endTutorialFlg.
    /// </summary>
    void    clearTutorial(){
        switch(TutorialCount){
			case 0:{
				startPoint = new Vector2( -15.0f,-15.0f );
			    endPoint = new Vector2( 15.0f,15.0f );
				TutorialSize = new Vector2(0.5f,0.32f);
				TutorialPoint = new Vector2(3.56f,1.6f);
				setRect();
				TutorialText.renderer.material = TutorialMaterial[0];
				TutorialText.transform.localPosition = new Vector3( 2.75f, 1.1f, -0.5f );
				break;
			}

		    default:{
				break;
			}
		}
		
		

		if( TutorialCount < TutorialMax ){
			TutorialCount++;
		}else{
			gameObject.SetActive(false);
		}
    }
}
