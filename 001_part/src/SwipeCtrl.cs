/*
 * Turns a quick vertical mouse swipe into a half-turn. A press records the start position and
 * time, and horizontal drift beyond comfortZone cancels the swipe. A release within maxSwipeTime
 * after moving more than minSwipeDist rotates the object 180 degrees about y with iTween. Input is
 * ignored until the tween's oncomplete calls endedRotation.
 */
using UnityEngine;

public class SwipeCtrl : MonoBehaviour
{
	/// <summary>
	/// Cleared while a rotation runs; endedRotation sets it again.
	/// </summary>
	private bool mTouch = true;
	private bool mTouchRptate = true;

	private float startTime;
	private Vector3 startPos;
	private bool couldBeSwipe;
	
	public float comfortZone;
	public float minSwipeDist;
	public float maxSwipeTime;
		
	void Update()
	{
		if( mTouch )
		{
			if( Input.GetMouseButtonDown(0) )
			{
				touchBegan( Input.mousePosition );
			}
			else if( Input.GetMouseButton(0) )
			{
				if( couldBeSwipe )
				{
					touchMove( Input.mousePosition );
				}
			}
			else if( Input.GetMouseButtonUp(0) )
			{
				if( couldBeSwipe )
				{
					touchEnded( Input.mousePosition );
				}
			}
		}
	}
	
	/// <summary>
	/// タッチ開始
	/// </summary>
	void touchBegan( Vector3 pPosition )
	{
		Debug.Log( "swipe:touchBegan" );
		
		couldBeSwipe = true;
	    startPos = pPosition;
	    startTime = Time.time;
	}
	
	/// <summary>
	/// スワイプ中
	/// </summary>
	void touchMove( Vector3 pPosition )
	{
		Debug.Log( "swipe:touchMove" );
		// Horizontal drift beyond comfortZone screen pixels while held cancels the swipe.
		if( Mathf.Abs( pPosition.x - startPos.x ) > comfortZone )
		{
			couldBeSwipe = false;
		}
	}
	
	/// <summary>
	/// スワイプ中に停止
	/// </summary>
	void touchStationary()
	{
		Debug.Log( "swipe:touchStationary" );
		
		couldBeSwipe = false;
	}
	
	/// <summary>
	/// スワイプ終了
	/// </summary>
	void touchEnded( Vector3 pPosition )
	{
		Debug.Log( "swipe:touchEnded" );
		
	    float swipeTime = Time.time - startTime;
		// Distance uses the whole screen-space movement, so horizontal travel within comfortZone
		// also counts.
		float swipeDist = (pPosition - startPos).magnitude;
		
		Debug.Log( "swipeDist:" + swipeDist + " Time: " + swipeTime );
		
		if( couldBeSwipe && ( swipeTime < maxSwipeTime ) && ( swipeDist > minSwipeDist ) )
		{
        	float swipeType = Mathf.Sign( pPosition.y - startPos.y );
			Debug.Log( "swiipe!!:" + swipeType );

			mTouch = false;
        	// A downward swipe adds +180 degrees; an upward or level swipe adds -180.
        	if( pPosition.y < startPos.y )
			{
				iTween.RotateAdd( gameObject, iTween.Hash( "y", 180f, "time", 0.8f, "oncomplete", "endedRotation" ));
			}
			else
			{
				iTween.RotateAdd( gameObject, iTween.Hash( "y", -180f, "time", 0.8f, "oncomplete", "endedRotation" ));
			}
		}
	}

	void endedRotation()
	{
		mTouch = true;
	}
}
