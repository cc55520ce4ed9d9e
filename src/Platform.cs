/*
 * Builds and runs one stepping platform in a Unity game, using DOTween for colour and movement.
 * Start registers the platform with the GameController singleton, keeps only the five newest
 * platforms active, and either starts the first platform or fades a new one in from a stage-tinted
 * colour. SetScale then picks a random width band from the current stage and score, stretches the
 * base along the axis of travel, and resizes the centre marker and the BoxCollider to match. The
 * colour methods share the scratch material arrays and the _currentColor/_fadeColor/_originColor
 * fields, so ActiveBlock and DeactiveBlock fade between the colour they record and the active
 * colour. MoveDown plays a one-time dip and rebound and lights the block.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class Platform : MonoBehaviour
{
    /// <summary>
    /// One anchor per side. Whichever anchor is active decides IsRight, and the bridge methods
    /// below pass their calls on to the anchor for the side they are given.
    /// </summary>
    [SerializeField] private Anchor _anchorRight;
    [SerializeField] private Anchor _anchorLeft;
    /// <summary>
    /// Start expects this renderer to have at least three material slots (0 and 1 for the sides, 2
    /// for the top). Its BoxCollider is cached and resized by SetColliderScale, and SetScale sets
    /// its local X or Z.
    /// </summary>
    [SerializeField] private Transform _base;
    /// <summary>
    /// SetScale scales this marker to a quarter of the base's width, and the colour methods keep
    /// its material slot 0 in step with base slot 0.
    /// </summary>
    [SerializeField] private Collider _centralPoint;

    /// <summary>
    /// ChangeLadderColor reads the first five entries of whichever array it uses. Each of those
    /// renderers needs at least two material slots.
    /// </summary>
    [SerializeField] private GameObject[] _ladderLeft;
    [SerializeField] private GameObject[] _ladderRight;

    /// <summary>
    /// Pairs chosen by background index 1 to 4. ChangeLadderColor puts element 1 in slot 0 and
    /// element 0 in slot 1, so each array needs at least two entries.
    /// </summary>
    [SerializeField] private Material[] _blue;
    [SerializeField] private Material[] _green;
    [SerializeField] private Material[] _purple;
    [SerializeField] private Material[] _pink;

    /// <summary>
    /// Pairs for background index 5 to 7. Any other background index falls through to the _pink2
    /// pair.
    /// </summary>
    [SerializeField] private Material[] _blue2;
    [SerializeField] private Material[] _green2;
    [SerializeField] private Material[] _purple2;
    [SerializeField] private Material[] _pink2;
    /// <summary>
    /// Scratch buffers. Several methods refill them from a renderer before use, so nothing carries
    /// over between calls.
    /// </summary>
    private Material[] m_Material;
    private Material[] m_MaterialBlock;
    private Material[] m_MaterialCentral;


    /// <summary>
    /// Colours for ChangePlatformColor indexes 0 to 3, in the order blue, green, purple, pink.
    /// </summary>
    [SerializeField] private Color _targetBlue;
    [SerializeField] private Color _targetGreen;
    [SerializeField] private Color _targetPurle;
    [SerializeField] private Color _targetPink;

    /// <summary>
    /// Colours for ChangePlatformColor indexes 4 to 6. Any other index uses _targetPink2.
    /// </summary>
    [SerializeField] private Color _targetBlue2;
    [SerializeField] private Color _targetGreen2;
    [SerializeField] private Color _targetPurle2;
    [SerializeField] private Color _targetPink2;

    /// <summary>
    /// Set once in Start from the background index. InitColor paints this colour at once, and
    /// ActiveBlock fades towards it.
    /// </summary>
    public Color _activeColor;
    /// <summary>
    /// The colour DeactiveBlock fades back to. InitColor and ActiveBlock overwrite it with whatever
    /// base slot 0 shows when they run.
    /// </summary>
    public Color _originColor;

    private bool _isReset;
    private bool _isRight;
    private bool _isFinal;
    /// <summary>
    /// One-shot latch for MoveDown. Nothing in this class clears it, so only the first call has any
    /// effect.
    /// </summary>
    private bool _moveDown;

    /// <summary>
    /// The band chosen by the previous SetScale call. Both start at 0, which no band uses, so the
    /// first call never rerolls.
    /// </summary>
    private float scaleMinOld;
    private float scaleMaxOld;

    /// <summary>
    /// Band bounds written by GetRandomScale. SetScale picks the actual scale uniformly between
    /// them.
    /// </summary>
    private float scaleMin;
    private float scaleMax;

    public bool IsReset { get { return _isReset; } set { _isReset = value; } }
    public Collider CentralPoint { get { return _centralPoint; } }
    public Transform Base { get { return _base; } }
    public Anchor LeftAnchor { get { return _anchorLeft; } }
    public Anchor RightAnchor { get { return _anchorRight; } }
    /// <summary>
    /// Derived only from the left anchor being inactive. A platform where neither anchor has been
    /// shown also reports true.
    /// </summary>
    public bool IsRight { get { if (_anchorLeft.gameObject.activeSelf) { return false; } else { return true; } } }
    public bool IsFinal { get { return _isFinal; } set { _isFinal = value; } }

    private Color _currentColor;
    private Color _fadeColor;
    private Color _color;
    /// <summary>
    /// Seconds between LerpColor steps. It is also the base for the step size: 0.02 / 0.5 = 0.04
    /// per step, so a fade takes about 25 steps, or roughly half a second.
    /// </summary>
    private float smoothness = 0.02f;
    private Transform _transform;
    private BoxCollider _mainCollider;
    /// <summary>
    /// Only a copy of UserData.CurrentStage, refreshed on every GetRandomScale call.
    /// </summary>
    private int _currentStage = 1;
    private TweenRotation _tweenRotation;
    private TweenPosition _tweenPosition;
    /// <summary>
    /// Captured in Start for final platforms, so MoveDown can undo the idle tweens before it dips.
    /// </summary>
    private Vector3 _originPos;
    private Quaternion _originRot;
    /// <summary>
    /// The prefab's own colours, captured in Start as the targets the fade-in tween returns to.
    /// </summary>
    private Color _up;
    private Color _down;
    private Color _top;
    private Color _central;


    void Start()
    {
        // Cached here, but SetColliderScale also fills these lazily because SetScale can run
        // before Start.
        _transform = transform;
        if (_base)
        {
            _mainCollider = _base.GetComponent<BoxCollider>();
        }

        // Background indexes 1, 2, 3, 7 and 8 take the inspector pink. Every other index takes the
        // fixed RGB below.
        if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex == 1 || SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex == 2 ||
           SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex == 3 || SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex == 7 ||
           SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex == 8)
        {
            _activeColor = _targetPink;
        }
        else
        {
            _activeColor = new Color(88f / 255f, 196f / 255f, 218f / 255f);
        }

        // Checked before this platform is added. The background therefore changes when the second
        // platform starts, because the list then holds exactly one entry.
        if(SingletonMonoBehaviour<GameController>.Instance.PlatformList.Count == 1)
        {
            SingletonMonoBehaviour<GameController>.Instance.ChangeBackground();
        }

        // A platform named "ResetPlatform", and any final platform, stays out of the list. Such
        // platforms never count towards the five-platform window or the first-platform case below.
        if (!gameObject.name.Equals("ResetPlatform") && !IsFinal)
        {
            SingletonMonoBehaviour<GameController>.Instance.PlatformList.Add(this);

        }

        // With the window at five, each new entry turns off the entry six places from the end.
        // When the count reaches 6, index 0 goes off; at 7, index 1 goes off; and so on.
        if (SingletonMonoBehaviour<GameController>.Instance.PlatformList.Count > 5)
        {
            SingletonMonoBehaviour<GameController>.Instance.PlatformList[(SingletonMonoBehaviour<GameController>.Instance.PlatformList.Count - 6)].gameObject.SetActive(false);
        }

        // Count is 1 only when this is the first registered platform. It opens the bridge on the
        // controller's current side, asks for the next platform, and becomes the current one.
        // IsFinal and IsReset are read only in Start, so they must be set before Start runs.
        if (SingletonMonoBehaviour<GameController>.Instance.PlatformList.Count == 1 && !IsFinal)
        {
            ShowBridge(SingletonMonoBehaviour<GameController>.Instance.IsRight);
            SingletonMonoBehaviour<GameController>.Instance.SpawnPlatform();
            SingletonMonoBehaviour<GameController>.Instance.CurrentPlatform = this;
        }
        else
        {
            if (!IsFinal)
            {
                if (!IsReset)
                {
                    // Renderer.materials gives this renderer its own copies, so the tints below do
                    // not change other platforms. Slots 0 to 2 must exist.
                    Material[] materials = _base.GetComponent<MeshRenderer>().materials;
                    _down = materials[0].color;
                    _up = materials[1].color;
                    _top = materials[2].color;

                    // Stages 1 to 7 each have a tint, and any other stage gets grey sides with a
                    // white top. Slot 1 always copies slot 0.
                    switch (UserData.CurrentStage)
                    {
                        case 1:
                            materials[0].color = new Color(154f / 255f, 202f / 255f, 1f);
                            materials[1].color = materials[0].color;
                            materials[2].color = new Color(186f / 255f, 219f / 255f, 1f);
                            break;
                        case 2:
                            materials[0].color = new Color(158f / 255f, 1f, 211f / 255f);
                            materials[1].color = materials[0].color;
                            materials[2].color = new Color(165f / 255f, 1f, 214f / 255f);
                            break;
                        case 3:
                            materials[0].color = new Color(152f / 255f, 165f / 255f, 1f);
                            materials[1].color = materials[0].color;
                            materials[2].color = new Color(165f / 255f, 176f / 255f, 1f);
                            break;
                        case 4:
                            materials[0].color = new Color(1f, 180f / 255f, 209f / 255f);
                            materials[1].color = materials[0].color;
                            materials[2].color = new Color(1f, 174f / 255f, 206f / 255f);
                            break;
                        case 5:
                            materials[0].color = new Color(251f / 255f, 188f / 255f, 157f / 255f);
                            materials[1].color = materials[0].color;
                            materials[2].color = new Color(1f, 1f, 1f);
                            break;
                        case 6:
                            materials[0].color = new Color(1f, 184f / 255f, 141f / 255f);
                            materials[1].color = materials[0].color;
                            materials[2].color = new Color(1f, 1f, 1f);
                            break;
                        case 7:
                            materials[0].color = new Color(168f / 255f, 253f / 255f, 253f / 255f);
                            materials[1].color = materials[0].color;
                            materials[2].color = new Color(1f, 1f, 1f);
                            break;
                        default:
                            materials[0].color = new Color(182f / 255f, 182f / 255f, 182f / 255f);
                            materials[1].color = materials[0].color;
                            materials[2].color = new Color(1f, 1f, 1f);
                            break;
                    }

                    // The centre marker gets a matching, stronger tint for the same stage, with
                    // grey for any stage outside 1 to 7.
                    Material centralMaterial = _centralPoint.GetComponent<MeshRenderer>().material;
                    _central = centralMaterial.color;
                    switch (UserData.CurrentStage)
                    {
                        case 1:
                            centralMaterial.color = new Color(118f / 255f, 184f / 255f, 1f);
                            break;
                        case 2:
                            centralMaterial.color = new Color(114f / 255f, 1f, 191f / 255f);
                            break;
                        case 3:
                            centralMaterial.color = new Color(139f / 255f, 153f / 255f, 1f);
                            break;
                        case 4:
                            centralMaterial.color = new Color(1f, 159f / 255f, 196f / 255f);
                            break;
                        case 5:
                            centralMaterial.color = new Color(1f, 173f / 255f, 133f / 255f);
                            break;
                        case 6:
                            centralMaterial.color = new Color(1f, 156f / 255f, 96f / 255f);
                            break;
                        case 7:
                            centralMaterial.color = new Color(154f / 255f, 1f, 1f);
                            break;
                        default:
                            centralMaterial.color = new Color(163f / 255f, 163f / 255f, 163f / 255f);
                            break;
                    }

                    // Each material tweens from its stage tint back to the prefab colour captured
                    // above over 0.5 s, which fades the new platform in.
                    materials[0].DOColor(_down, 0.5f);
                    materials[1].DOColor(_up, 0.5f);
                    materials[2].DOColor(_top, 0.5f);
                    centralMaterial.DOColor(_central, 0.5f);
                }
                else
                {
                    // A reset platform skips the tint and fades straight to _activeColor.
                    ActiveBlock();
                }
            }
        }

        if (IsFinal)
        {
            _tweenPosition = GetComponent<TweenPosition>();
            _tweenPosition.from = transform.position;
            // The target mirrors the height through zero. For example, a platform at y = 2 gets
            // from y = 2 and to y = -2, with x and z kept.
            _tweenPosition.to = new Vector3(transform.position.x, transform.position.y * -1, transform.position.z);
            _tweenPosition.enabled = true;

            _tweenRotation = GetComponentInChildren<TweenRotation>();
            _tweenRotation.enabled = true;

            // Recorded after the tweens are enabled; MoveDown restores exactly these values.
            _originPos = _tweenPosition.transform.position;
            _originRot = _tweenRotation.transform.rotation;
        }
    }

    /// <summary>
    /// Picks a width band for the next platform from the stage bracket and the score. There are
    /// four bands: 1.25–1.5, 1.0–1.25, 0.75–1.0 and 0.5–0.75. Higher stages and scores move more
    /// weight to the narrow bands.
    /// </summary>
    private void GetRandomScale(int score)
    {
        _currentStage = UserData.CurrentStage;
        // An integer from 0 to 99 (the upper bound is excluded). Each threshold test below
        // therefore reads as a cumulative percentage.
        int randPercentage = UnityEngine.Random.Range(0, 100);
        switch (_currentStage)
        {
            // Stages 1 to 5. At score 0 to 4 the bands split 70/25/5, from wide to narrow. For
            // example, a roll of 80 gives 1.0–1.25.
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                // Score thresholds are inclusive. A score of 4 still uses the easiest split.
                if (score <= 4)
                {
                    if (randPercentage < 70)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 95)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                }
                else if (score <= 8)
                {
                    if (randPercentage < 30)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 70)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                }
                else if (score <= 12)
                {
                    if (randPercentage < 25)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 65)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                }
                else
                {
                    if (randPercentage < 20)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 60)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                }
                break;
            // Stages 6 to 13 never offer the 0.5–0.75 band. The widest band falls from 30% to 20%
            // as the score rises past 5 and 12.
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
                if (score <= 5)
                {
                    if (randPercentage < 30)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 70)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                }
                else if (score <= 12)
                {
                    if (randPercentage < 25)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 65)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                }
                else
                {
                    if (randPercentage < 20)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 60)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                }
                break;
            // From stage 14 on, the 0.5–0.75 band appears, but in this bracket only above score
            // 16, at 5%.
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
                if (score <= 6)
                {
                    if (randPercentage < 25)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 65)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                }
                else if (score <= 16)
                {
                    if (randPercentage < 20)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 60)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                }
                else
                {
                    if (randPercentage < 20)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 55)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 95)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                break;
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
            case 35:
            case 36:
            case 37:
            case 38:
            case 39:
            case 40:
                // For example, stage 30 with score 9 takes the middle split. Rolls 0–19 give
                // 1.25–1.5, 20–54 give 1.0–1.25, 55–89 give 0.75–1.0, and 90–99 give 0.5–0.75.
                if (score <= 5)
                {
                    if (randPercentage < 20)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 60)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                }
                else if (score <= 11)
                {
                    if (randPercentage < 20)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 55)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 90)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                else
                {
                    if (randPercentage < 15)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 45)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 80)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                break;
            case 41:
            case 42:
            case 43:
            case 44:
            case 45:
            case 46:
            case 47:
            case 48:
            case 49:
            case 50:
            case 51:
            case 52:
            case 53:
            case 54:
            case 55:
            case 56:
            case 57:
            case 58:
            case 59:
            case 60:
                if (score <= 7)
                {
                    if (randPercentage < 20)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 55)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 90)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                else if (score <= 15)
                {
                    if (randPercentage < 15)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 45)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 80)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                else
                {
                    if (randPercentage < 15)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 40)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 75)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                break;
            case 61:
            case 62:
            case 63:
            case 64:
            case 65:
            case 66:
            case 67:
            case 68:
            case 69:
            case 70:
            case 71:
            case 72:
            case 73:
            case 74:
            case 75:
            case 76:
            case 77:
            case 78:
            case 79:
            case 80:
                if (score <= 10)
                {
                    if (randPercentage < 20)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 45)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 75)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                else
                {
                    if (randPercentage < 15)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 40)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 70)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                break;
            case 81:
            case 82:
            case 83:
            case 84:
            case 85:
            case 86:
            case 87:
            case 88:
            case 89:
            case 90:
            case 91:
            case 92:
            case 93:
            case 94:
            case 95:
            case 96:
            case 97:
            case 98:
            case 99:
            case 100:
                if (score <= 4)
                {
                    if (randPercentage < 20)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 45)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 75)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                else if (score <= 16)
                {
                    if (randPercentage < 15)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 40)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 70)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                else
                {
                    if (randPercentage < 15)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 35)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 70)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                break;
            case 101:
            case 102:
            case 103:
            case 104:
            case 105:
            case 106:
            case 107:
            case 108:
            case 109:
            case 110:
            case 111:
            case 112:
            case 113:
            case 114:
            case 115:
            case 116:
            case 117:
            case 118:
            case 119:
            case 120:
                if (score <= 5)
                {
                    if (randPercentage < 20)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 45)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 75)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                else if (score <= 20)
                {
                    if (randPercentage < 15)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 40)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 70)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                else
                {
                    if (randPercentage < 15)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 35)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 70)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                break;
            case 121:
            case 122:
            case 123:
            case 124:
            case 125:
            case 126:
            case 127:
            case 128:
            case 129:
            case 130:
            case 131:
            case 132:
            case 133:
            case 134:
            case 135:
            case 136:
            case 137:
            case 138:
            case 139:
            case 140:
                if (score <= 8)
                {
                    if (randPercentage < 15)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 40)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 70)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                else if (score <= 32)
                {
                    if (randPercentage < 15)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 35)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 70)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                else
                {
                    if (randPercentage < 15)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 35)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 70)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                break;
            // Stages above 140, and any stage of 0 or below, land here with the hardest splits.
            default:
                if (score <= 8)
                {
                    if (randPercentage < 15)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 35)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 70)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                else if (score <= 32)
                {
                    if (randPercentage < 10)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 30)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 70)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                else
                {
                    if (randPercentage < 10)
                    {
                        scaleMin = 1.25f;
                        scaleMax = 1.50f;
                    }
                    else if (randPercentage < 25)
                    {
                        scaleMin = 1.0f;
                        scaleMax = 1.25f;
                    }
                    else if (randPercentage < 65)
                    {
                        scaleMin = 0.75f;
                        scaleMax = 1f;
                    }
                    else
                    {
                        scaleMin = 0.5f;
                        scaleMax = 0.75f;
                    }
                }
                break;
        }

    }

    /// <summary>
    /// Scales the base along the axis the player crosses: X when the platform lies to the right, Z
    /// otherwise. The scale is drawn inside a band that differs from the previous call's band.
    /// </summary>
    public void SetScale(bool isRight, int score)
    {
        GetRandomScale(score);
        // Rerolls until the band changes. Every branch offers at least three bands with a nonzero
        // chance, so a different band can always come up.
        while (scaleMin == scaleMinOld && scaleMax == scaleMaxOld)
        {
            GetRandomScale(score);
        }
        scaleMinOld = scaleMin;
        scaleMaxOld = scaleMax;

        if (isRight)
        {
            _base.localScale = new Vector3(UnityEngine.Random.Range(scaleMin, scaleMax), _base.localScale.y, _base.localScale.z);
            // The centre marker becomes a square a quarter of the new width on both X and Z. For
            // example, a base scale of 1.3 gives 0.325.
            _centralPoint.gameObject.transform.localScale = new Vector3(_base.localScale.x * 0.25f, _centralPoint.gameObject.transform.localScale.y, _base.localScale.x * 0.25f);
        }
        else
        {
            // Same rule for the Z axis. The marker still uses its X and Z, so it stays square.
            _base.localScale = new Vector3(_base.localScale.x, _base.localScale.y, (UnityEngine.Random.Range(scaleMin, scaleMax)));
            _centralPoint.gameObject.transform.localScale = new Vector3(_base.localScale.z * 0.25f, _centralPoint.gameObject.transform.localScale.y, _base.localScale.z * 0.25f);
        }
        // The collider must be resized after the scale is set, because the padding depends on the
        // current scale.
        SetColliderScale();
    }

    /// <summary>
    /// Pads the base collider on X and Z by 0.25 divided by the platform root's X scale, and keeps
    /// its Y size. For example, a root X scale of 1 gives a size of 1.25, and 0.5 gives 1.5.
    /// </summary>
    void SetColliderScale()
    {
        // Filled here as well as in Start, because a caller can reach this through SetScale right
        // after instantiating, before Start has run.
        if (!_transform)
        {
            _transform = transform;
        }
        if (!_mainCollider)
        {
            _mainCollider = _base.GetComponent<BoxCollider>();
        }

        float xScale = _transform.localScale.x;
        float zScale = _transform.localScale.z;

        _mainCollider.size = new Vector3(1f + 0.25f / xScale, _mainCollider.size.y, 1f + 0.25f / xScale);
    }

    /// <summary>
    /// Valid only after Start or SetColliderScale has cached the collider.
    /// </summary>
    public Vector3 GetColliderSize()
    {
        return _mainCollider.size;
    }

    /// <summary>
    /// Only activates the anchor for the given side and never turns the other one off. IsRight
    /// reads the result.
    /// </summary>
    public void ShowBridge(bool isRight)
    {
        if (isRight)
        {
            _anchorRight.gameObject.SetActive(true);
        }
        else
        {
            _anchorLeft.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Passes the call to the bridge held by the chosen anchor.
    /// </summary>
    public void ScaleUpBridge(bool isRight)
    {
        if (isRight)
        {
            _anchorRight.MyBridge.ScaleUp();
        }
        else
        {
            _anchorLeft.MyBridge.ScaleUp();
        }
    }

    /// <summary>
    /// Passes the fall to the chosen anchor.
    /// </summary>
    public void FallDownBridge(bool isRight)
    {
        if (isRight)
        {
            _anchorRight.FallDown();
        }
        else
        {
            _anchorLeft.FallDown();
        }
    }

    /// <summary>
    /// Swaps the two material slots on five ladder pieces to the pair for the current background.
    /// It works on the left ladder if the left anchor is active, otherwise on the right ladder.
    /// </summary>
    public void ChangeLadderColor()
    {
        if (_anchorLeft.gameObject.activeSelf)
        {
            for (int i = 0; i < 5; i++)
            {
                // Assigning the edited array back to sharedMaterials is what makes the renderer
                // use the swapped pair. The material assets themselves are not edited.
                m_Material = _ladderLeft[i].GetComponent<Renderer>().sharedMaterials;
                // Background index 1 maps to _blue, 2 to _green, 3 to _purple, 4 to _pink, and 5
                // to 7 to the second set. Any other value, including 8, uses _pink2.
                if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 0)
                {
                    m_Material[0] = _blue[1];
                    m_Material[1] = _blue[0];
                }
                else if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 1)
                {
                    m_Material[0] = _green[1];
                    m_Material[1] = _green[0];
                }
                else if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 2)
                {
                    m_Material[0] = _purple[1];
                    m_Material[1] = _purple[0];
                }
                else if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 3)
                {
                    m_Material[0] = _pink[1];
                    m_Material[1] = _pink[0];
                }
                else if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 4)
                {
                    m_Material[0] = _blue2[1];
                    m_Material[1] = _blue2[0];
                }
                else if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 5)
                {
                    m_Material[0] = _green2[1];
                    m_Material[1] = _green2[0];
                }
                else if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 6)
                {
                    m_Material[0] = _purple2[1];
                    m_Material[1] = _purple2[0];
                }
                else
                {
                    m_Material[0] = _pink2[1];
                    m_Material[1] = _pink2[0];
                }
                _ladderLeft[i].GetComponent<Renderer>().sharedMaterials = m_Material;
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                m_Material = _ladderRight[i].GetComponent<Renderer>().sharedMaterials;
                if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 0)
                {
                    m_Material[0] = _blue[1];
                    m_Material[1] = _blue[0];
                }
                else if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 1)
                {
                    m_Material[0] = _green[1];
                    m_Material[1] = _green[0];
                }
                else if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 2)
                {
                    m_Material[0] = _purple[1];
                    m_Material[1] = _purple[0];
                }
                else if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 3)
                {
                    m_Material[0] = _pink[1];
                    m_Material[1] = _pink[0];
                }
                else if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 4)
                {
                    m_Material[0] = _blue2[1];
                    m_Material[1] = _blue2[0];
                }
                else if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 5)
                {
                    m_Material[0] = _green2[1];
                    m_Material[1] = _green2[0];
                }
                else if (SingletonMonoBehaviour<GameController>.Instance.BackgroundIndex - 1 == 6)
                {
                    m_Material[0] = _purple2[1];
                    m_Material[1] = _purple2[0];
                }
                else
                {
                    m_Material[0] = _pink2[1];
                    m_Material[1] = _pink2[0];
                }
                _ladderRight[i].GetComponent<Renderer>().sharedMaterials = m_Material;
            }
        }
    }
    /// <summary>
    /// Sets side slots 0 and 1 to the target colour for idx (0 to 6, with any other value picking
    /// _targetPink2) and copies it to the centre marker. It then calls InitColor.
    /// </summary>
    public void ChangePlatformColor(int idx)
    {
        // These are the shared assets, so changing their colour changes every renderer that shares
        // them, not only this platform.
        m_MaterialBlock = _base.GetComponent<Renderer>().sharedMaterials;
        m_MaterialCentral = _centralPoint.GetComponent<Renderer>().sharedMaterials;
        if (idx == 0)
        {
            m_MaterialBlock[0].color = _targetBlue;
            m_MaterialBlock[1].color = _targetBlue;
        }
        else if (idx == 1)
        {
            m_MaterialBlock[0].color = _targetGreen;
            m_MaterialBlock[1].color = _targetGreen;
        }
        else if (idx == 2)
        {
            m_MaterialBlock[0].color = _targetPurle;
            m_MaterialBlock[1].color = _targetPurle;
        }
        else if (idx == 3)
        {
            m_MaterialBlock[0].color = _targetPink;
            m_MaterialBlock[1].color = _targetPink;
        }
        else if (idx == 4)
        {
            m_MaterialBlock[0].color = _targetBlue2;
            m_MaterialBlock[1].color = _targetBlue2;
        }
        else if (idx == 5)
        {
            m_MaterialBlock[0].color = _targetGreen2;
            m_MaterialBlock[1].color = _targetGreen2;
        }
        else if (idx == 6)
        {
            m_MaterialBlock[0].color = _targetPurle2;
            m_MaterialBlock[1].color = _targetPurle2;
        }
        else
        {
            m_MaterialBlock[0].color = _targetPink2;
            m_MaterialBlock[1].color = _targetPink2;
        }
        // The centre marker follows base slot 0, so the platform reads as one colour.
        m_MaterialCentral[0].color = m_MaterialBlock[0].color;
        _base.GetComponent<Renderer>().sharedMaterials = m_MaterialBlock;
        _centralPoint.GetComponent<Renderer>().sharedMaterials = m_MaterialCentral;
        // Ends with this platform painted in _activeColor on its own material copies, with
        // _originColor taken from slot 0 just before.
        InitColor();
    }

    /// <summary>
    /// Fades the base sides and centre marker from _currentColor towards _fadeColor in steps of
    /// about 0.04, spaced 0.02 s apart. ActiveBlock and DeactiveBlock set both colours before
    /// starting this coroutine.
    /// </summary>
    private IEnumerator LerpColor()
    {
        m_MaterialBlock = _base.GetComponent<Renderer>().materials;
        m_MaterialCentral = _centralPoint.GetComponent<Renderer>().materials;

        float progress = 0;
        float increment = smoothness / 0.5f; //The amount of change to apply.

        while (progress < 1)
        {
            // Sampled before progress advances, so the first step shows _currentColor exactly.
            _color = Color.Lerp(_currentColor, _fadeColor, progress);

            progress += increment;


            m_MaterialBlock[0].color = _color;
            m_MaterialBlock[1].color = _color;
            m_MaterialCentral[0].color = _color;

            _base.GetComponent<Renderer>().materials = m_MaterialBlock;
            _centralPoint.GetComponent<Renderer>().materials = m_MaterialCentral;

            // WaitForSeconds uses scaled time, so the fade pauses while Time.timeScale is 0.
            yield return new WaitForSeconds(smoothness);
        }

    }

    /// <summary>
    /// Paints the active colour at once, without a fade. It first stores the current slot-0 colour
    /// as the colour DeactiveBlock returns to.
    /// </summary>
    public void InitColor()
    {
        m_MaterialBlock = _base.GetComponent<Renderer>().materials;
        m_MaterialCentral = _centralPoint.GetComponent<Renderer>().materials;
        _originColor = m_MaterialBlock[0].color;
        m_MaterialBlock[0].color = _activeColor;
        m_MaterialBlock[1].color = _activeColor;
        m_MaterialCentral[0].color = _activeColor;
        _base.GetComponent<Renderer>().materials = m_MaterialBlock;
        _centralPoint.GetComponent<Renderer>().materials = m_MaterialCentral;
    }

    /// <summary>
    /// Records the current slot-0 colour as both the fade start and the colour to restore, then
    /// fades to _activeColor.
    /// </summary>
    public void ActiveBlock()
    {
        m_MaterialBlock = _base.GetComponent<Renderer>().materials;
        // Overwritten on every call. Calling this twice before DeactiveBlock makes the restore
        // colour whatever the first fade had reached.
        _originColor = _currentColor = m_MaterialBlock[0].color;
        _fadeColor = _activeColor;

        // Started by name, so renaming LerpColor breaks this call without any compile error.
        StartCoroutine("LerpColor");
    }

    /// <summary>
    /// Fades from whatever colour slot 0 shows now back to _originColor. It does not update
    /// _originColor.
    /// </summary>
    public void DeactiveBlock()
    {
        m_MaterialBlock = _base.GetComponent<Renderer>().materials;
        _currentColor = m_MaterialBlock[0].color;
        _fadeColor = _originColor;

        StartCoroutine("LerpColor");
    }

    /// <summary>
    /// Plays a 0.3 s dip and rebound once. Non-final platforms also light up; final platforms first
    /// stop their idle tweens and snap back to their recorded pose.
    /// </summary>
    public void MoveDown()
    {
        if(_moveDown)
        {
            return;
        }
        // Final platforms must have run Start, which fills _tweenPosition, _tweenRotation and the
        // recorded pose.
        if (IsFinal)
        {
            _tweenPosition.enabled = false;
            _tweenRotation.enabled = false;
            _tweenPosition.transform.position = _originPos;
            _tweenRotation.transform.rotation = _originRot;
        }

        _moveDown = true;
        // Moves to local Y -0.1 in 0.15 s, then to 0.02 in 0.15 s. Both targets are absolute local
        // heights, not offsets from the current height.
        Sequence seq = DOTween.Sequence();
        seq.Append(_transform.DOLocalMoveY(-0.1f, 0.15f, false));
        seq.Append(_transform.DOLocalMoveY(0.02f, 0.15f, false));

        // Final platforms keep their colour. All others fade to _activeColor through ActiveBlock.
        if (!IsFinal)
        {
            ActiveBlock();
        }
    }
}
