using UnityEngine;
using System.Collections;

public class LevelProgressBar : MonoBehaviour {

	private UIProgressBar _bar;
	private int _maxCount;
	private float _step;
	private float _z;
	private float smoothness = 0.02f;
	private float increment;

	void Start () {
		_bar = GetComponent<UIProgressBar>();
		_maxCount = GameController.Instance.MaxPlatformNumber;
		// Percent per platform, e.g. 20 platforms give 5.
		_step = 100f/ _maxCount;
		increment = smoothness/2;
	}

	public void UpdateValue( bool lastOne = false){
		if (!lastOne){
			// Dividing by 100 maps the step to the bar's 0..1 range, so 5 becomes 0.05. The step is
			// added to the last target, which the shown value may not have reached yet.
			_z = Mathf.Max(_z, _bar.value) + _step/ 100;
		} else{
			_z = 1;
		}	

		StartCoroutine(Increase());
	}


	private IEnumerator Increase(){
		// Clamped so the bar never passes _z. A later call moves the shared _z for running loops
		// too.
		while (_bar.value < _z){
				float newVal = _bar.value + increment;
				if (newVal > _z){
						newVal = _z;
				}
				_bar.value = newVal;
				yield return new WaitForSeconds(smoothness);
		}
		}

}
