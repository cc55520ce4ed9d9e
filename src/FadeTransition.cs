/*
 * Draws a full-screen black overlay whose alpha is driven by unscaled time, so fades still run
 * while timeScale is 0. FadeOut raises alpha to 1 and then notifies the SceneNavigator on the same
 * GameObject; FadeIn lowers alpha back to 0 and stops the drawing.
 */
using UnityEngine;
using System.Collections;

public class FadeTransition : MonoBehaviour 
{
	public const float FADE_TIME = 0.2f;	//フェードする時間(sec)
	private Status _status;
	private Texture2D _blackTexture;	//フェードで使う黒い画像
	private float _fadeAlpha;	//現在の透明度
	private bool _isFading;		//フェード中かどうか

	/// <summary>
	/// フェードの状態管理
	/// </summary>
	private enum Status
	{
		WaitFadeOut,
		FadeOut,
		WaitFadeIn,
		FadeIn
	}

	private IEnumerator CreateBlackTexture ()
	{
		_blackTexture = new Texture2D (32, 32, TextureFormat.RGB24, false);
		yield return new WaitForEndOfFrame ();
		_blackTexture.ReadPixels (new Rect (0, 0, 32, 32), 0, 0, false);
		_blackTexture.SetPixel (0, 0, Color.white);
		_blackTexture.Apply ();
	}

	//フェードインする
	public void FadeIn ()
	{
		_status = Status.FadeIn;
	}
	//フェードイン終了時の処理
	private void FadeInEnd ()
	{
		_isFading = false;
		_status = Status.WaitFadeOut;
	}
	//フェードアウト開始
	public void FadeOut ()
	{
		_isFading = true;
		_fadeAlpha = 0.0f;
		_status = Status.FadeOut;
	}
	//フェードアウト終了
	private void FadeOutEnd ()
	{
		_status = Status.WaitFadeIn;
		GetComponent<SceneNavigator> ().FadeOutEnd ();
	}

	void Update ()
	{
		if (!_isFading)
			return;

		if (_status == Status.FadeOut && _fadeAlpha != 1) {
			// With FADE_TIME 0.2, each 60 fps frame adds about 0.083, so a full fade takes about
			// 12 frames.
			_fadeAlpha += Time.unscaledDeltaTime / FADE_TIME;
			if (_fadeAlpha >= 1.0f) {
				FadeOutEnd ();
			}
		} else if (_status == Status.FadeIn && _fadeAlpha != 0) {
			_fadeAlpha -= Time.unscaledDeltaTime / FADE_TIME;
			if (_fadeAlpha <= 0.0f) {
				FadeInEnd ();
			}
		}
	}

	void OnGUI ()
	{
		if (!_isFading)
			return;

		if (_blackTexture == null) {
			// The coroutine assigns the texture before its first yield, so later OnGUI calls see
			// it non-null and start no second coroutine.
			StartCoroutine ("CreateBlackTexture");
		}

		GUI.color = new Color (0, 0, 0, _fadeAlpha);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), _blackTexture);
	}
}
