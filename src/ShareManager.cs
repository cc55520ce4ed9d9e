using UnityEngine;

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
        // path points there. The file is written at the end of the frame, so it may not exist yet
        // when the path is shared.
        ScreenCapture.CaptureScreenshot("/Screenshot.png"); //撮影する
        string path = Application.persistentDataPath + "/Screenshot.png"; // 保存先とファイル名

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
		_sharePlugin.Tweet(text, path);
	}
}
