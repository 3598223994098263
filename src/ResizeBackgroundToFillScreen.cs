/*
 * Rescales the sprite every LateUpdate so each axis separately fills the main orthographic
 * camera's view. For example, orthographicSize 5 on a 1920×1080 screen gives a 17.78 × 10 view, so
 * a 20 × 10 sprite gets scale (0.889, 1). widthLayer then equals the view width.
 */
using UnityEngine;

public class ResizeBackgroundToFillScreen : MonoBehaviour {

	Vector3 _xWidth;
	Vector3 _yHeight;
	float _width;
	float _height;

	void Awake(){
		SpriteRenderer sr = GetComponent<SpriteRenderer> ();

		if (sr == null) {
			return;
		}

		_width = sr.sprite.bounds.size.x;
		_height = sr.sprite.bounds.size.y;

		_xWidth = transform.localScale;
		_yHeight = transform.localScale;
	}

	void Resize(){
		transform.localScale = new Vector3 (1, 1, 1);

		float cameraHeight = Camera.main.orthographicSize * 2f;
		float cameraWidth = cameraHeight / Screen.height * Screen.width;

		_xWidth = transform.localScale;
		_xWidth.x = cameraWidth / _width;
		transform.localScale = _xWidth;


		//thay đổi heigt
		_yHeight = transform.localScale;
		_yHeight.y = cameraHeight/_height;
		transform.localScale = _yHeight;
	}

	void LateUpdate () {
		Resize ();
	}

	public float widthLayer { 
		get {
			return _width * _xWidth.x;
		}
	}

	public Vector3 xWidthLayer {
		get {
			return _xWidth;
		}
	}

	public Vector3 yHeightLayer {
		get {
			return _yHeight;
		}
	}

}
