using System;
using UnityEngine;

/// <summary>
/// ゲームステータス
/// </summary>
public enum GameStatus
{
    /// <summary>タイトル</summary>
    Title,

    /// <summary>ゲーム中</summary>
    Playing,

    /// <summary>待機中</summary>
    Waiting,

    /// <summary>終了後</summary>
    Ending,

    /// <summary>Daily reward video playing</summary>
    Reward,
}

/// <summary>
/// ゲームタイプ
/// </summary>
[Flags]
public enum GameType
{
    /// <summary>ミニゲーム形式</summary>
    Mini = 1,

    /// <summary>モード選択</summary>
    ModeSelect = 2,

    /// <summary>レベル</summary>
    LevelSelect = 4,
}

/// <summary>
/// ポイントの場所
/// </summary>
public enum ShareLocation
{
    /// <summary>シェアはタイトルから送る</summary>
    Title,

    /// <summary>リザルトから送る</summary>
    Result,

    /// <summary>クリアから送る</summary>
    Clear,

    /// <summary>ミスから送る</summary>
    Miss,
}
