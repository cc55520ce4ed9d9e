/*
 * Shows the current stage number in this object's label through a format string, or the previous
 * stage when marked as an ending.
 */
using UnityEngine;

public class LevelLabel : MonoBehaviour {
	
	private UILabel _lbl;	
	[SerializeField] private string _format = "LEVEL {0}"; 
	[SerializeField] private bool _isEnding; 

	private void Start () {
		_lbl = GetComponent<UILabel>();
		if (!_isEnding) {
			_lbl.text = string.Format(_format, UserData.CurrentStage);	
		} else{
			_lbl.text = string.Format(_format, UserData.CurrentStage-1);	
		}
	}

}
