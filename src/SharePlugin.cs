/*
 * Starts the native Twitter share, with or without an image depending on whether a path is given.
 */
using UnityEngine;

public class SharePlugin : NativePlugin {

	// 初期設定
	public void Init() {
		Init(null, string.Empty);
	}

	// ツイートする
	public void Tweet(string text, string path) {
		DoTweet(text, path);
	}

	private void DoTweet(string text, string path) {
		// An empty path sends only the text. ShareManager always passes its screenshot path, so it
		// reaches the image branch.
		if (path.Length == 0) {
			SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("launchTwitterWithMessage", text);
		} else {
			SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("launchTwitterWithImage", text, path);
		}
	}
}
