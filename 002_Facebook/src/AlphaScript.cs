/*
 * Oscillates an object's material alpha and its x/y scale between set bounds. Update steps alpha
 * each frame, then calls deltatimeUpdate, which adds up frame time and applies a scale step once
 * more than mInterval seconds have passed. Each value bounces: a flag picks its direction and
 * flips when the value reaches its max or min.
 */
using UnityEngine;

public class AlphaScript : MonoBehaviour {
	//COLOR
	public float alphaSpeed;
	public float scaleSpeed;

	public Color _color;
	public Vector3 _scale;

	//色を変えるbool
	private bool colorFlag;
	//サイズを変えるbool
	private bool scaleFlag;

	public float waitTime;

	//透明にするかどうか
	public bool alpha = false;
	//拡大縮小するか
	public bool scale = false;
	//拡大縮小させる最大サイズ
	public float maxScale;
	//拡大縮小させる最小サイズ
	public float minScale;
	//透明にする最大値
	public float maxAlpha;
	//透明にする最小値
	public float minAlpha;
	//スケールを表示
	public GUIText scaleText;


	private float mTime = 0.0f;			//fps計測用Deltatime保存
	private float mInterval = 0.01f;	//fps計測間隔
    // Use this for initialization
	void Start () {
	
		if (alpha) {
			//オブジェクトのcolor取得
			_color = gameObject.renderer.material.color;	
		}

		//オブジェクトのscale取得
		_scale = gameObject.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {

		if (alpha) {
			//透明度変更
			if (colorFlag) {
				
				// The step is per frame, not per second: with alphaSpeed 2, alpha moves 0.02 each
				// frame.
				_color.a += 0.01F * alphaSpeed;
				
			} else {
				
				_color.a -= 0.01F * alphaSpeed;
			}
			
			//透明度が一定値以上/以下だったら増減を反転
			if (_color.a >= maxAlpha) {
				
				colorFlag = false;
				
			} if (_color.a <= minAlpha) {
				
				colorFlag = true;
			}

			//colorをオブジェクトに設定
			gameObject.renderer.material.color = _color;
		}

		deltatimeUpdate ();

	}

	void deltatimeUpdate() {
		if (scale) {
			// mTime holds the time since the last step, so the step grows with it: 0.02 s at
			// scaleSpeed 1 adds 0.02 to x and y, while z stays as it was.
			if (mTime > mInterval)
			{

					if (scaleFlag) {
						_scale.x += mTime * scaleSpeed;
						_scale.y += mTime * scaleSpeed;
					} else {
						_scale.x -= mTime * scaleSpeed;
						_scale.y -= mTime * scaleSpeed;
					}
				
				//スケールが一定値以上/以下だったら増減を反転
				if (_scale.x >= maxScale)
				{
					
					scaleFlag = false;
					
				} 
				if (_scale.x <= minScale)
				{
					
					scaleFlag = true;
				}
					float f = (((_scale.x / 6) * 100) + 0.5f);
				
				//clear
				mTime = 0.0f;
			}
			
			//fps計測用DeltaTime保存
			mTime += Time.deltaTime;
			
			//scaleをオブジェクトに設定
			gameObject.transform.localScale = _scale;
		}
	}
	}
