/*
 * Pausing sets timeScale to 0, shows the pause canvas, updates ads and pauses the BGM. It happens
 * on click and when the app goes to the background. At game end the button calls
 * UpdateAdWithPause(false).
 */
using UnityEngine;

/// <summary>
/// ポーズを掛けるボタン
/// </summary>
public class PauseButtonAssistant : ButtonAssistant 
{
	/// <summary>
	/// ポーズ画面
	/// </summary>
	[SerializeField]GameObject _canvas;

	void Start ()
	{
		SingletonMonoBehaviour<GameManager>.Instance.OnGameEnd += (bool obj) => {
			SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause(false);
		};
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// The canvas check skips pausing again when the pause screen is already shown.
		if (pauseStatus == true && _canvas.activeSelf == false) {
			ChangeState(true);
		}
	}
	
	// ポーズ画面を表示する
	protected override void OnClick ()
	{
		base.OnClick ();
		ChangeState(true);
	}

	/// <summary>
	/// State change.
	/// </summary>
	/// <param name="isPause">If set to <c>true</c> is pause.</param>
	private void ChangeState (bool isPause)
	{
		Time.timeScale = isPause ? 0 : 1;
		_canvas.SetActive (isPause);
		SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause (isPause);
		if (isPause) {
			SingletonMonoBehaviour<BGMManager>.Instance.Pause();
		} else {
			SingletonMonoBehaviour<BGMManager>.Instance.Resume();
		}
	}
}
