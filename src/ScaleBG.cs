using UnityEngine;

/// <summary>
/// Stretches the background to the camera view, recomputing only when the aspect ratio changes.
/// </summary>
public class ScaleBG : MonoBehaviour {
	private float _aspec;
	void Awake()
	{
		_aspec = Camera.main.aspect;
		_scale_BG();
	}
	// Update is called once per frame
	void Update () {
		if(_aspec != Camera.main.aspect)
		{
			_aspec = Camera.main.aspect;
			_scale_BG();
		}
	}
	private void _scale_BG()
	{
		//lấy BG sprite
		SpriteRenderer _sRenderBG = gameObject.GetComponent<SpriteRenderer>();
		//kiểm tra và cài lại scale sprite BG
		if(gameObject.transform.localScale != Vector3.one)
			gameObject.transform.localScale = Vector3.one;
		// Scale is reset to one first, so bounds give the sprite's unscaled size.
		Vector3 newScaleBG = gameObject.transform.localScale;
		//biến lưu height, width của sprite BG
		float height = _sRenderBG.bounds.size.y;
		float width = _sRenderBG.bounds.size.x;
		//biến lưu height, width của camera cần hiển thị BG
		float cameraHeight = Camera.main.orthographicSize * 2;
		float cameraWidth = cameraHeight * Screen.width / Screen.height;
		//tính tỷ lệ BG và scale mới cho BG
		newScaleBG.y = cameraHeight / height;
		newScaleBG.x = cameraWidth / width;
		gameObject.transform.localScale = newScaleBG;
	}
}
