/*
 * On Start, sets the attached label to "Best " followed by the saved high score.
 */
using UnityEngine;

/// <summary>タイトル画面対する制御を行うクラス</summary>
public class TitleRecordLabel : MonoBehaviour
{
    void Start()
    {
        GetComponent<UILabel>().text = "Best " + UserData.HighScore + string.Empty;
    }
}
