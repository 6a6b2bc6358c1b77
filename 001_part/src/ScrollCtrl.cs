/*
 * Scrolls this object by dragging. While the button is held, the rigidbody velocity follows the
 * pointer's movement in the scroll camera's world space. After release, an overshoot past either
 * limit is tweened back over 0.5 s. _ScrollCamera must be set before Update runs, and setEndPosi
 * sets the lower limit's y.
 */
using UnityEngine;

public class ScrollCtrl : MonoBehaviour
{
	public Camera _ScrollCamera;
	public Vector3 _TopRange;
	public Vector3 _BottomRange;
	
	private Vector3 mPrevPosi;
	
	private bool mDown = false;
	private bool mMoveing = false;

	void Start()
	{
	}
	
	public void setEndPosi( float pEndPosiY )
	{
		_BottomRange.y = pEndPosiY;
	}
	
	// Update is called once per frame
	void Update()
	{
			Vector3 lobjMousePosi = _ScrollCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector3 lobjCurPosi = lobjMousePosi;

		lobjCurPosi = lobjMousePosi;

		if( Input.GetMouseButtonDown(0) )
		{
			mDown = true;
			mPrevPosi = _ScrollCamera.ScreenToWorldPoint(Input.mousePosition);
		}
		
		if( mDown )
		{
			if( Input.GetMouseButtonUp(0) )
			{
				mDown = false;
			}
			else
			{
				mMoveing = true;
				// Velocity equals pointer travel per second: 0.1 units moved in a 0.02 s frame
				// gives 5 units/s.
				this.gameObject.rigidbody.velocity =  (lobjCurPosi - mPrevPosi) / Time.deltaTime;
			}
		}
		
		mPrevPosi = lobjCurPosi;
		

		if( !mDown )
		{
			if( mMoveing )
			{
				Vector3 lobjTarget = this.transform.position;
				// Runs only after a drag. Clearing mMoveing when a snap starts keeps the tween
				// from restarting every frame.
				if( lobjTarget.y < _TopRange.y )
				{
					mMoveing = false;
					_TopRange.z = 10f;
					this.gameObject.rigidbody.velocity = Vector3.zero;
					iTween.MoveTo( this.gameObject, _TopRange, 0.5f );
				}

				if( _BottomRange.y < this.transform.position.y )
				{
					mMoveing = false;
					_BottomRange.z = 10f;
					this.gameObject.rigidbody.velocity = Vector3.zero;
					iTween.MoveTo( this.gameObject, _BottomRange, 0.5f );
				}
			}
		}
	}
}
