/*
 * Moves the player figure between platforms. MoveToNextPlatform sets a target, and Update walks
 * toward it each frame. On arrival, Update either hands control back to GameController to spawn
 * the next platform or, on a fall, sinks the figure and schedules GameManager's game-end screen.
 * Continue restores the last safe spot, and PutUpLight runs the ending sequence that ends with the
 * clear screen.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Player : MonoBehaviour
{
	[SerializeField] GameObject _light;
	[SerializeField] GameObject _endingParticle;

	const float MOVE_SPEED = 4.55f;

    bool _canMove = false;
	Transform _myTransform;
	Vector3 _target;
	bool _willFall = false;
	bool _isRight = true;
	Animator _animator;
	Transform _player;

	float minX;

	Vector3 _resetPostion;
    Vector3 _resetRotation;

    void Start () {
		_myTransform = this.transform;
		_animator = GetComponentInChildren<Animator> ();
		_player = this.transform.GetChild (0);
        _resetRotation = _myTransform.localEulerAngles;
        _resetPostion = _myTransform.localPosition;
		// The idle turning cycle starts after 8 seconds.
		Invoke ("TurnAround", 8f);
	}

	void TurnAround ()
	{
        // Rescheduling before the _canMove check keeps the 8-second cycle alive during runs;
        // PutUpLight's CancelInvoke stops it.
        Invoke ("TurnAround", 8f);
        if (_canMove) return;
        if (_isRight == false) {
			_animator.SetTrigger ("TurnLeft");
		}else{
			_animator.SetTrigger ("TurnRight");
		}
	}

	void Update () {
		if (_canMove) {
			_myTransform.position += (_target - _myTransform.position).normalized * MOVE_SPEED * Time.deltaTime;
			_endingParticle.transform.position = _myTransform.position;

			// minX is half the target platform's base along the travel axis. MoveDown is called on
			// every frame the figure stays within it before stopping, unless this move is a fall.
			if (Mathf.Abs(Vector3.Distance(_myTransform.position, _target)) <= minX && _willFall == false) {
				GameController.Instance.TargetPlatform.MoveDown ();
			}

			if (Mathf.Abs(Vector3.Distance(_myTransform.position, _target)) <= 0.1f) {
				_canMove = false;
				_animator.SetTrigger ("Idle");
				if(!_willFall){
					_isRight = !_isRight;
					if(!GameController.Instance.IsLastPlatform()){
						if(_isRight){
							_myTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.25f);
							_resetRotation = Vector3.zero;
						}else{
							_myTransform.DOLocalRotate(new Vector3(0f, -90f, 0f), 0.25f);
							_resetRotation = new Vector3(0f, -90f, 0f);
						}
					}
					// Saves the landing spot (rotation was saved above) so that Continue can
					// return here after a later fall.
					_resetPostion = _myTransform.localPosition;
					GameController.Instance.CanPlay = true;
					GameController.Instance.IsRight = !GameController.Instance.IsRight;
					GameController.Instance.SpawnPlatform();
				}else {
					GameController.Instance.ShowWaterFx();
					// Sinks 20 units over 2 seconds. The game-end screen is scheduled 0.5 seconds
					// in, and Continue cancels it.
					TweenPosition.Begin (gameObject, 2f, new Vector3(_myTransform.localPosition.x, _myTransform.localPosition.y - 20f, _myTransform.localPosition.z));
					GameManager.Instance.Invoke ("ShowGameEnd", 0.5f);
				}
			}
		}
	}

	public void Continue ()
	{
        GameManager.Instance.CancelInvoke("ShowGameEnd");
        // Stops the DOTween tweens on this transform first, so they cannot move it after the
        // restore.
        _myTransform.DOKill ();
        _myTransform.localPosition = _resetPostion;
        _myTransform.localEulerAngles = _resetRotation;
    }

	public void MoveToNextPlatform (Vector3 postion, bool willFall = false)
	{
		_target = postion;
		_canMove = true;
		_willFall = willFall;
		_animator.SetTrigger ("Run");
		minX = 0f;
		if(GameController.Instance.IsRight) {
			// Example: a base with localScale.x of 1.2 gives minX 0.6.
			minX = GameController.Instance.TargetPlatform.Base.localScale.x / 2f;
		}else {
			minX = GameController.Instance.TargetPlatform.Base.localScale.z / 2f;
		}
		// Bonus is reset on a fall; a safe move vibrates when vibration is on.
		if(!_willFall) {
			if(UserData.Vibration) CustomVibrateManager.Instance.VibrateLightLong ();
		}else {
			GameController.Instance.Bonus = 0;
		}
	}

	public void PutUpLight ()
	{
		// Clears the TurnAround cycle and any other pending Invoke. ResetTrigger drops a queued
		// Idle so it cannot override Run.
		CancelInvoke ();
		_canMove = false;
		_animator.ResetTrigger ("Idle");
		_animator.SetTrigger ("Run");
		if(GameController.Instance.IsRight == false) {
			_myTransform.DOLocalMove(_myTransform.localPosition + Vector3.back * 0.75f, 0.75f);
			_myTransform.DOLocalRotate (new Vector3(0f, 90f, 0f), 0.25f);
		}else {
			_myTransform.DOLocalMove(_myTransform.localPosition + Vector3.left * 0.75f, 0.75f);
			_myTransform.DOLocalRotate (new Vector3(0f, -180f, 0f), 0.25f);
		}
		// LightUp fires as the 0.75-second step ends.
		Invoke ("LightUp", 0.75f);
	}

	void LightUp ()
	{
		_animator.SetTrigger ("PutUpLight");
		StartCoroutine (ShowParticle ());
	}

	IEnumerator ShowParticle ()
	{
		yield return new WaitForSeconds (0.25f);
		_light.SetActive (false);
		_endingParticle.transform.position = this.transform.position;
		_endingParticle.SetActive (true);
		// The clear screen appears 1.25 seconds after LightUp.
		GameManager.Instance.Invoke ("ShowGameClear", 1f);
	}
}
