/// 
/// TagやLayerを記憶しておくソース
/// 

public static class SortingLayerName
{
    public const string DEFAULT = "Default";
}

/// <summary>
/// These are layer indices as used by GameObject.layer, and each LayerMaskNo entry below is built
/// from one of them, so changing a number here also moves its mask.
/// </summary>
public static class LayerNo
{
    public const int DEFAULT = 0;
    public const int TRANSPARENT_FX = 1;
    public const int IGNORE_RAYCAST = 2;
    public const int WATER = 4;
    public const int UI = 5;
    public const int BACK = 8;
    public const int EFFECT = 9;
    public const int GAME_PLAY = 10;
    public const int PLAYER = 11;
    public const int UITOP = 12;
    public const int GOAL = 13;
}

/// <summary>
/// These are single-bit masks for physics and camera queries: 1 shifted left by the layer index, so
/// GAME_PLAY is 1 &lt;&lt; 10 = 1024. OR them together to test several layers.
/// </summary>
public static class LayerMaskNo
{
    public const int DEFAULT = 1 << LayerNo.DEFAULT;
    public const int TRANSPARENT_FX = 1 << LayerNo.TRANSPARENT_FX;
    public const int IGNORE_RAYCAST = 1 << LayerNo.IGNORE_RAYCAST;
    public const int WATER = 1 << LayerNo.WATER;
    public const int UI = 1 << LayerNo.UI;
    public const int BACK = 1 << LayerNo.BACK;
    public const int EFFECT = 1 << LayerNo.EFFECT;
    public const int GAME_PLAY = 1 << LayerNo.GAME_PLAY;
    public const int PLAYER = 1 << LayerNo.PLAYER;
    public const int UITOP = 1 << LayerNo.UITOP;
    public const int GOAL = 1 << LayerNo.GOAL;
}
