using UnityEngine;

/// <summary>
/// 再開ボタン
/// </summary>
public class ResumeButtonAssistant : ButtonAssistant 
{
	[SerializeField]GameObject _canvas;
	
	// ポーズ画面を非表示にする
	protected override void OnClick ()
	{
		base.OnClick ();
		// Time scale becomes exactly 1, whatever it held before the pause. The pause screen in
		// _canvas is hidden.
		ChangeState(false);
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
