using UnityEngine;
using System.Collections;
using System.IO;

public class ShareManager : SingletonMonoBehaviour<ShareManager> {
	private SharePlugin _sharePlugin;

	// 初期化
	protected override void Init() {
		base.Init();
		_sharePlugin = gameObject.AddComponent<SharePlugin>();
		_sharePlugin.Init();
	}

	// ツイート画面を開く
	public void Tweet(ShareLocation location) {
		var dict = UnityProjectSetting.Entity.ShareFormatDict;
        // Capture is requested with a path relative to the persistent data folder, and the built
        // path points there. The file is written at the end of the frame, so an earlier capture is
        // deleted first and the share waits for the new file.
        string path = Application.persistentDataPath + "/Screenshot.png"; // 保存先とファイル名
        File.Delete(path);
        ScreenCapture.CaptureScreenshot("/Screenshot.png"); //撮影する

        var text = dict[location];
		// Result shares use the Clear or Miss text, formatted with the stage number as {0}.
		if (location == ShareLocation.Result) {
			var missString = dict[ShareLocation.Miss];
			if (CacheData.Entity.IsClear) {
				missString = dict[ShareLocation.Clear];
			}
			text = string.Format(missString, CacheData.Entity.StageNo);
		}
		text = text + "\n" + UnityProjectSetting.Entity.Tag;
		text = text + "\n" + UnityProjectSetting.Entity.StoreURL;
		StartCoroutine(TweetWhenCaptured(text, path));
	}

	// 撮影したファイルができてからツイートする
	private IEnumerator TweetWhenCaptured(string text, string path) {
		while (!File.Exists(path)) {
			yield return null;
		}
		_sharePlugin.Tweet(text, path);
	}
}
