/*
 * Enables or disables every other MonoBehaviour under this object, depending on whether both the
 * last play's result and the project's game type fall within the serialized flag masks. The result
 * comes from CacheData. A play that wasn't cleared is GameOver. A play cleared at or past the
 * configured stage count, or in a Mini game, is AllClear. Any other cleared play is Clear.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class ResultUISwitcher : MonoBehaviour
{

    [SerializeField, EnumFlags]
    ResultType _targetResultType;

    [SerializeField, EnumFlags]
    GameType _targetGameType;

    void Start()
    {
        UpdateState();
    }

    void UpdateState()
    {
        var playerResultType = ResultType.GameOver;

        if (CacheData.Entity.IsClear)
        {
            // 設定のステージ数まで到達している OR ミニゲーム
            if (CacheData.Entity.StageNo >= UnityProjectSetting.Entity.StageNum || UnityProjectSetting.Entity.GameType == GameType.Mini)
            {
                playerResultType = ResultType.AllClear;
            }
            else
            {
                playerResultType = ResultType.Clear;
            }
        }

        var isActive = _targetResultType.HasFlag(playerResultType) && _targetGameType.HasFlag(UnityProjectSetting.Entity.GameType);

        // GetComponentsInChildren also returns this object's own components; skipping this one
        // keeps the switcher itself enabled.
        foreach (var component in this.GetComponentsInChildren<MonoBehaviour>())
        {
            if (component != this)
            {
                component.enabled = isActive;
            }
        }
    }

    [Flags]
    enum ResultType
    {
        GameOver = 1 << 0,
        AllClear = 1 << 1,
        Clear    = 1 << 2
    }
}
