/*
 * Coin counter label that animates toward a new total. UpdateCoin adds a delta to the target,
 * saves the target at once and starts UpdateCoinValue. UpdateCoinValue then moves the shown count
 * by a fixed step every 0.05 s until it reaches the target.
 */
using UnityEngine;

/// <summary>裏設定画面のコイン数を扱うクラス</summary>
public class TotalCoin : MonoBehaviour
{
	private UILabel _label;
	private int _currentCoin;
	private int _targetCoin;
	private int _step;

	private void Start()
	{
		_label = GetComponentInChildren<UILabel>();
		_currentCoin = UserData.GetTotalCoin();
		_targetCoin = _currentCoin;
		_label.text = _currentCoin.ToString();
	}

	public void UpdateCoin(int value)
	{
	    _targetCoin += value;

	    if(Mathf.Abs(value) > 10)
	    {
	        // The step is a tenth of the delta, using integer division: a delta of -25 gives a
	        // step of 2, and deltas of 10 or less use a step of 1.
	        _step = Mathf.Abs(value) / 10;
	    }
	    else
	    {
	        _step = 1;
	    }

	    UserData.SetTotalCoin(_targetCoin);

		Invoke("UpdateCoinValue", 0.1f);
	}

	private void UpdateCoinValue()
	{
		if(_targetCoin > _currentCoin)
		{
			_currentCoin += _step;

			if(_currentCoin > _targetCoin)
			{
				_currentCoin = _targetCoin;
			}
			else
			{
				Invoke("UpdateCoinValue", 0.05f);
			}
		}
		else
		{
			// An equal target also lands here: the subtraction drops below it, then the value is
			// clamped back, which ends the loop.
			_currentCoin -= _step;

			if(_currentCoin < _targetCoin)
			{
				_currentCoin = _targetCoin;
			}
			else
			{
				Invoke("UpdateCoinValue", 0.05f);
			}
		}

		_label.text = _currentCoin.ToString();
	}
}
