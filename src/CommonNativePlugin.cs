/*
 * Holds the shared Android object, created by the inherited Init from the class name given here,
 * and sends analytics events, the web page and the review prompt as Java method calls.
 */
using UnityEngine;

public class CommonNativePlugin : NativePlugin {
	private const string ANDROID_CLASS_NAME = "CommonPlugin";
	public AndroidJavaObject AndroidPlugin {
        get { 
			return _androidPlugin; 
		}
    }
	
	// 初期設定
	public void Init() {
		// Unlike the other plugins, this one passes a real class name. Its AndroidPlugin property
		// is the object that CommonNativeManager hands out to everyone.
		Init(null, ANDROID_CLASS_NAME);
	}

	// - アプリストアへの遷移クロスプロモーション
	public void ShowAppStoreInApp(int id) {
	}

	// Flurryにイベント送信
	public void ReportToFlurry(string key) {
		// Goes back through the manager's property, which returns this same plugin's object.
		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportToFlurry", key);
	}

	// URLを表示
    public void ShowCommonWeb() {
	    // Japanese system language selects the JPN page; every other language selects the USA
	    // page.
	    if (Application.systemLanguage == SystemLanguage.Japanese) {
	         SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showCommonWebJPN");
	    } else {
	        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showCommonWebUSA");
	    }
	}

	// レビューポップアップを表示する
    public void ShowReviewPopUp() {
		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showReviewPopup");
    }

}
