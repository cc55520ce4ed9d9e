/*
 * Cycles a sprite through numbered frames. Every _delay seconds UpdateFrame advances the index and
 * formats _formatName with it, wrapping back to 1 after _number. With 3 frames the names use 1, 2,
 * 3, 1 and so on.
 */
using UnityEngine;

public class CustomSpriteAnimation : MonoBehaviour
{
    [SerializeField]
    private string _formatName;

    private UISprite _sprite;
    private int _idx = 0;

    [SerializeField]
    private int _number = 3;

    [SerializeField]
    private float _delay = 0.1f;

    // Use this for initialization
    private void Start()
    {
        _sprite = GetComponent<UISprite>();
        InvokeRepeating("UpdateFrame", _delay, _delay);
    }

    private void UpdateFrame()
    {
        _idx++;

        if (_idx > _number)
        {
            _idx = 1;
        }

        _sprite.spriteName = string.Format(_formatName, _idx);
    }
}
