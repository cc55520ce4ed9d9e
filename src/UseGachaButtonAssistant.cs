/*
 * Gacha button that spends Define.GACHA_COST coins and plays a DOTween sequence: handle turn,
 * machine sprite flicker, a small ball, a growing big ball that splits open, then a random
 * character model with an aura. If the drawn character's status was 0, it becomes 1. Reset puts
 * every object and tween back to the state recorded in Start, but only after the sequence has
 * finished. The button hides itself whenever the saved coin total falls below the cost.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>ガチャガチャボタンの制御を行うクラス</summary>
public class UseGachaButtonAssistant : ButtonAssistant
{
	public UISprite					_gachaMachine;
	public TweenRotation			_handle;
	public TweenPosition			_smallBall;
	public GameObject				_bigBall;
	public TweenScale				_bigBallScaleTween;
	public TweenPosition			_bigBallPositionTween;
	public TweenPosition			_moveLeft;
	public TweenPosition			_moveRight;
	public TweenAlpha				_fadeLeft;
	public TweenAlpha				_fadeRight;
	public GameObject				_aura;
	public GameObject[]				_model;
	public TotalCoin				_coin;

	private TweenScale				_scale;

	/// <summary>
	/// Recorded in Start so that Reset can undo the tweens' movement and scaling.
	/// </summary>
	private Vector3					_smallBallPosition;
	private Vector3					_bigBallPosition;
	private Vector3					_bigBallScale;

	private Vector3					_leftPosition;
	private Vector3					_rightPosition;

	/// <summary>
	/// Set true only by the sequence's last callback, so Reset can't undo an animation that is
	/// still running.
	/// </summary>
	private bool					_canReset;

	/// <summary>
	/// Index of the model on display, kept so that Reset hides the same one.
	/// </summary>
	private int						random;

	private void Start()
	{
		_scale = GetComponent<TweenScale>();
		CheckMinimumCoin();

		_smallBallPosition = _smallBall.gameObject.transform.position;
		_bigBallPosition = _bigBall.gameObject.transform.position;
		_bigBallScale = _bigBall.gameObject.transform.localScale;

		_leftPosition = _moveLeft.gameObject.transform.position;
		_rightPosition = _moveRight.gameObject.transform.position;
	}

	private void CheckMinimumCoin()
	{
		if(UserData.GetTotalCoin() < Define.GACHA_COST)
		{
			gameObject.SetActive(false);
		}
	}

	protected override void OnClick()
	{
		base.OnClick();

		// Disabling the button and its pulsing scale tween blocks a second draw until Reset.
		_button.isEnabled = false;
		_scale.enabled = false;

		var sequence = DOTween.Sequence();

		sequence.AppendCallback(() =>
			{
				// Deducts through TotalCoin, which saves the new total, so the next check sees the
				// reduced coins and may hide the button.
				_coin.UpdateCoin(-Define.GACHA_COST);
				CheckMinimumCoin();
				_handle.PlayForward();
				
            });
		sequence.AppendInterval(_handle.duration + 0.15f);
		sequence.AppendCallback(() =>
			{
				// Cycles machine frames 1, 2 and 3 three times, 0.1 s apart.
				_gachaMachine.spriteName = "gacha_machine_1";
			});
		sequence.AppendInterval(0.1f);
		sequence.AppendCallback(() =>
			{
				_gachaMachine.spriteName = "gacha_machine_2";
			});
		sequence.AppendInterval(0.1f);
		sequence.AppendCallback(() =>
			{
				_gachaMachine.spriteName = "gacha_machine_3";
			});
		sequence.AppendInterval(0.1f);
		sequence.AppendCallback(() =>
			{
				_gachaMachine.spriteName = "gacha_machine_1";
			});
		sequence.AppendInterval(0.1f);
		sequence.AppendCallback(() =>
			{
				_gachaMachine.spriteName = "gacha_machine_2";
			});
		sequence.AppendInterval(0.1f);
		sequence.AppendCallback(() =>
			{
				_gachaMachine.spriteName = "gacha_machine_3";
			});
		sequence.AppendInterval(0.1f);
		sequence.AppendCallback(() =>
			{
				_gachaMachine.spriteName = "gacha_machine_1";
			});
		sequence.AppendInterval(0.1f);
		sequence.AppendCallback(() =>
			{
				_gachaMachine.spriteName = "gacha_machine_2";
			});
		sequence.AppendInterval(0.1f);
		sequence.AppendCallback(() =>
			{
				_gachaMachine.spriteName = "gacha_machine_3";
			});
		sequence.AppendInterval(0.25f);
		sequence.AppendCallback(() =>
			{
				_smallBall.gameObject.SetActive(true);
				_smallBall.PlayForward();
			});
		sequence.AppendInterval(_smallBall.duration);
		sequence.AppendCallback(() =>
			{
				_smallBall.gameObject.SetActive(false);
			});
		// No interval comes before this callback, so the big ball appears in the same step that
		// hides the small ball.
		sequence.AppendCallback(() =>
			{
				_bigBall.SetActive(true);
				_bigBallScaleTween.PlayForward();
				_bigBallPositionTween.PlayForward();
			});
		sequence.AppendInterval(0.5f);
		sequence.AppendCallback(() =>
			{
				_moveLeft.PlayForward();
				_moveRight.PlayForward();
				_fadeLeft.PlayForward();
				_fadeRight.PlayForward();
			});
		sequence.AppendInterval(0.15f);
		sequence.AppendCallback(() =>
			{
				_aura.SetActive(true);
				// The int Range excludes 8, so only indices 1 to 7 are drawn. _model therefore
				// needs at least 8 entries, element 0 is never shown, and only statuses 2 to 8 are
				// affected, all within the range SkinButtonAssistant checks.
				random = Random.Range(1, 8);
				_model[random].SetActive(true);

				// Only an unowned character (status 0) is set to 1; any other status is left
				// unchanged.
				if(UserData.GetCharacterStatus(random+1) == 0)
				{
					UserData.SetCharacterStatus(random+1, 1);
				}
			});
		sequence.AppendInterval(1);
		sequence.AppendCallback(() =>
			{
				// After a one-second hold, the scale pulse resumes and Reset becomes allowed.
				_scale.enabled = true;
				_canReset = true;
			});
	}

	public void Reset()
	{
		if(_canReset)
		{
			_canReset = false;
			_aura.SetActive(false);

			_model[random].SetActive(false);

			_button.isEnabled = true;
			_smallBall.gameObject.SetActive(false);
			_bigBall.gameObject.SetActive(false);
			_smallBall.gameObject.transform.position = _smallBallPosition;
			_bigBall.gameObject.transform.position = _bigBallPosition;
			_bigBall.gameObject.transform.localScale = _bigBallScale;
			_bigBallScaleTween.ResetToBeginning();
			_bigBallPositionTween.ResetToBeginning();
			_moveLeft.gameObject.transform.position = _leftPosition;
			_moveRight.gameObject.transform.position = _rightPosition;
			_handle.ResetToBeginning();
			_smallBall.ResetToBeginning();
			_moveLeft.ResetToBeginning();
			_moveRight.ResetToBeginning();
			_fadeLeft.ResetToBeginning();
			_fadeRight.ResetToBeginning();
		}
	}
}
