using UnityEngine;
using static SceneKit;

/// <summary>
/// The Gacha scene (build index 2): the machine with its handle, the small ball that drops, the big
/// ball that grows and splits into two halves, the aura and the 8 character models, the coin count,
/// the draw button and the back button.
/// </summary>
public static class GachaScene
{
    public static void Build()
    {
        GameObject panel = Obj("GachaPanel");
        panel.AddComponent<GachaController>();
        Transform root = panel.transform;

        UISprite machine = Sprite("GachaMachine", root, new Vector3(0, 100, 0), "gacha_machine_1").GetComponent<UISprite>();

        TweenRotation handle = Tween<TweenRotation>(Sprite("GachaHandle", root, new Vector3(0, -20, 0), "gacha_handle"), 0.5f);
        handle.to = new Vector3(0, 0, -360);

        TweenPosition smallBall = Move(Sprite("SmallBall", root, new Vector3(0, -120, 0), "gacha_ball_small", false), 0.3f, new Vector3(0, -260, 0));

        GameObject bigBall = Sprite("BigBall", root, new Vector3(0, -260, 0), "gacha_ball_big", false);
        bigBall.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        TweenScale bigBallScale = Tween<TweenScale>(bigBall, 0.4f);
        bigBallScale.from = bigBall.transform.localScale;
        bigBallScale.to = Vector3.one;
        TweenPosition bigBallPosition = Move(bigBall, 0.4f, new Vector3(0, 60, 0));

        GameObject aura = Sprite("Aura", root, new Vector3(0, 60, 0), "gacha_aura", false);
        GameObject[] models = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            models[i] = Mesh("GachaCharacter" + (i + 1), root, new Vector3(0, 60, -100), new Vector3(150, 150, 150), Material(new Color((i + 1) / 8f, 0.6f, 1 - (i + 1) / 8f)));
            models[i].SetActive(false);
        }

        GameObject coin = Sprite("Coin", root, new Vector3(200, 520, 0), "coin");
        TotalCoin totalCoin = coin.AddComponent<TotalCoin>();
        Label("CoinLabel", coin.transform).transform.localPosition = new Vector3(60, 0, 0);

        UseGachaButtonAssistant draw = Button<UseGachaButtonAssistant>("UseGachaButton", root, "gacha_button");
        draw.transform.localPosition = new Vector3(0, -420, 0);
        // The button's idle pulse; the draw stops it and the end of the show starts it again.
        Pulse(draw.gameObject);
        draw._gachaMachine = machine;
        draw._handle = handle;
        draw._smallBall = smallBall;
        draw._bigBall = bigBall;
        draw._bigBallScaleTween = bigBallScale;
        draw._bigBallPositionTween = bigBallPosition;
        draw._moveLeft = Half("BallLeft", bigBall.transform, -1, out draw._fadeLeft);
        draw._moveRight = Half("BallRight", bigBall.transform, 1, out draw._fadeRight);
        draw._aura = aura;
        draw._model = models;
        draw._coin = totalCoin;

        // A tap on the shown result calls Reset, as the scene's button event does in the editor.
        EventDelegate.Add(Button<UIButton>("ResultButton", aura.transform).onClick, draw.Reset);

        Button<CollectionBackButtonAssistant>("BackButton", root, "btn_back").transform.localPosition = new Vector3(-240, -520, 0);
    }

    /// <summary>A half of the big ball that moves out to one side and fades.</summary>
    private static TweenPosition Half(string name, Transform ball, int side, out TweenAlpha fade)
    {
        GameObject half = Sprite(name, ball, new Vector3(50 * side, 0, 0), side < 0 ? "gacha_ball_left" : "gacha_ball_right");
        TweenPosition move = Move(half, 0.3f, new Vector3(300 * side, 0, 0));
        fade = Tween<TweenAlpha>(half, 0.3f);
        fade.from = 1;
        fade.to = 0;
        return move;
    }
}
