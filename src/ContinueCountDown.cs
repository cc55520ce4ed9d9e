/*
 * Runs a continue countdown shown as a filling sprite. Start ticks UpdateValue every _step seconds
 * and reveals the skip button after 0.8 seconds. The countdown ends when the fill reaches 1, or
 * when ShowEnding is called once the skip button is visible. Either way the score is reset, a
 * splash ad is requested past stage 3, and the Game scene is loaded. StopCountDown halts all
 * ticking and the parent's scale tween.
 */
using UnityEngine;
using DG.Tweening;

public class ContinueCountDown : MonoBehaviour
{
    [SerializeField]
    private float _duration = 5.0f;

    [SerializeField]
    private float _step = 0.1f;

    private float _value = 0;

    private UISprite _sprite;
    public GameObject[] _continue;
    public GameObject _continueEnding;
    public GameObject _skipBtn;
    // Use this for initialization
    void Start()
    {
        _sprite = GetComponent<UISprite>();
        InvokeRepeating("UpdateValue", _step, _step);

        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.8f).AppendCallback(() =>
        {
            _skipBtn.SetActive(true);
        });
    }

    private void UpdateValue()
    {
        // Each tick adds _step / _duration. With the defaults that is 0.1 / 5 = 0.02 per tick, so
        // the fill completes after 50 ticks, about 5 seconds.
        _value += (_step / _duration);

        if (_value >= 1.0f)
        {
            _value = 1.0f;
            _sprite.fillAmount = _value;

            //Go to next scene
            if (UserData.CurrentStage > 3)
            {
                SingletonMonoBehaviour<AdManager>.Instance.ShowSplashAdIfNeeded(SceneNo.GAME);
            }
            UserData.CurrentScore = 0;
            SingletonMonoBehaviour<SceneNavigator>.Instance.LoadScene("Game");
        }
        else
        {
            _sprite.fillAmount = _value;
        }
    }

    public void ShowEnding()
    {
        // Skipping is ignored until the 0.8 s sequence has shown the button.
        if(!_skipBtn.activeSelf)
        {
            return;
        }

        // Stopping the tick first keeps UpdateValue from loading the scene a second time.
        CancelInvoke("UpdateValue");

        UserData.CurrentScore = 0;

        if (UserData.CurrentStage > 3)
        {
            SingletonMonoBehaviour<AdManager>.Instance.ShowSplashAdIfNeeded(SceneNo.GAME);
        }
        SingletonMonoBehaviour<SceneNavigator>.Instance.LoadScene("Game");
    }

    public void StopCountDown()
    {
        CancelInvoke();
        GetComponentInParent<TweenScale>().enabled = false;
    }
}
