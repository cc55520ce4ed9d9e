/*
 * Tweets with the Title share location on Japanese systems and with the Result location on every
 * other system language.
 */
using UnityEngine;

/// <summary>
/// ツイートボタン
/// </summary>
public class TweetButtonAssistant : ButtonAssistant 
{
	protected override void OnClick ()
	{
		base.OnClick ();
		if (Application.systemLanguage != SystemLanguage.Japanese) {
			SingletonMonoBehaviour<ShareManager>.Instance.Tweet(ShareLocation.Result);
		} else {
			SingletonMonoBehaviour<ShareManager>.Instance.Tweet(ShareLocation.Title);
		}
	}
}
