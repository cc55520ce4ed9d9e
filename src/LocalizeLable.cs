/*
 * Sets the label from the system language: Japanese leaves its text as is, Chinese uses the
 * Chinese text if set, and everything else gets the English text.
 */
using UnityEngine;

public class LocalizeLable : MonoBehaviour {

	[SerializeField] private string _englishText;
	[SerializeField] private string _chineseText;
	private UILabel _label;

	private void Start(){
		_label = GetComponent<UILabel>();		
		if (Application.systemLanguage == SystemLanguage.Japanese){
			return;
		} else{
			if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese){
				if (!_chineseText.IsNullOrEmpty()){
					// Turns literal backslash-n pairs typed into the field into real line breaks.
					_chineseText = _chineseText.Replace("\\n", "\n");
					_label.text = _chineseText;
					return;
				}
			} 
			_englishText = _englishText.Replace("\\n", "\n");
			_label.text = _englishText;
		}
	}

}
