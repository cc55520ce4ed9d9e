/*
 * Runs one stage of a bridge-building game as a scene singleton. Awake picks the character from
 * the saved selection. It derives the stage's platform count and background from the current
 * stage, fetches that many positions from the PlatformController and scatters flowers along them.
 * Each frame, Update turns a held press into a growing bridge on _platformList[idx], and the
 * release drops that bridge and blocks input until other components call back. SpawnPlatform,
 * MovePlayer, ShowHitEffect and ContinueGame then advance or restore the shared counters and
 * platform pair (idx, _platformCount, _positionIdx, _targetPlatform, _currentPlatform). Once every
 * platform is spent, the stage ends and CurrentStage moves on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class GameController : SingletonMonoBehaviour<GameController>
{
    /// <summary>
    /// Wrap bound for _flowerTypeIdx in AddFlower.
    /// </summary>
    private const int MAX_FLOWER = 80;

    [SerializeField] private GameObject _platform;
    [SerializeField] private GameObject _finalPlatform;
    [SerializeField] private GameObject[] _flower;
    [SerializeField] private Water _water;
    [SerializeField] private Player[] _player;
    [SerializeField] private GameObject[] _background;
    [SerializeField] private GameObject[] _hitEffect;
    [SerializeField] private GameObject _waterFx;
    [SerializeField] private GameObject _bonusLabel;

    [SerializeField] private TweenScale _tweenPerfectLbl;
    [SerializeField] private ParticleSystem[] _starFx;
    [SerializeField] private TweenAlpha _starBg;
    [SerializeField] private GameObject _sunShaft;

    [SerializeField] private LevelProgressBar _levelBar;

    [SerializeField] private UILabel _testCountLbl;

    /// <summary>
    /// Filled by InitNextPosition. It is read at _positionIdx for new platforms and at _flowerIdx
    /// for flowers, and its last entry places the final platform.
    /// </summary>
    private List<Vector3> _positionList = new List<Vector3>();
    /// <summary>
    /// Exposed through PlatformList. Update grows and drops the bridge of the entry at idx, and
    /// SpawnPlatform takes entry 0 as the first target.
    /// </summary>
    private List<Platform> _platformList = new List<Platform>();

    public GameObject _titleUI;

    /// <summary>
    /// Index in _platformList of the platform whose bridge the player controls. It goes up by one
    /// each time SpawnPlatform shows a bridge.
    /// </summary>
    private int idx;
    private int _backgroundIdx;

    private TweenAlpha _tweenBonus;
    private bool _isRight = true;
    private bool _canPlay = true;
    /// <summary>
    /// Set on press and cleared on release. While it is set, Update grows the bridge every frame.
    /// </summary>
    private bool _isTapDown;

    private GameObject _temp;

    /// <summary>
    /// The platform the player has to reach next. After the last regular platform it becomes
    /// _finalBlock.
    /// </summary>
    private Platform _targetPlatform;
    private Platform _currentPlatform;

    private int _bonus = 0;
    /// <summary>
    /// Count of SpawnPlatform calls that took the counting branch. It ends the stage once it
    /// reaches _maxPlatformNumber.
    /// </summary>
    private int _platformCount = 0;
    private int _positionIdx = 0;
    private int _maxPlatformNumber = 6;

    /// <summary>
    /// Next position index for a flower, stepped by 3. After InitFlower it holds the first index it
    /// did not use.
    /// </summary>
    private int _flowerIdx = 0;
    private int _flowerTypeIdx = 0;

    private Platform _finalBlock;

    /// <summary>
    /// Platform counts at which SpawnPlatform zooms the camera. At -1 they never match, because
    /// _platformCount is at least 1 when compared.
    /// </summary>
    private int _scaleIdx01 = -1;
    private int _scaleIdx02 = -1;
    private int _scaleIdx03 = -1;

    private bool _newBestScore = false;

    private int _playerIdx = 0;
    private GameStatus _status;

    public List<Vector3> PositionList { get { return _positionList; } set { _positionList = value; } }
    public List<Platform> PlatformList { get { return _platformList; } set { _platformList = value; } }

    public int BackgroundIndex { get { return _backgroundIdx; } set { _backgroundIdx = value; } }
    public bool IsRight { get { return _isRight; } set { _isRight = value; } }
    public bool CanPlay { get { return _canPlay; } set { _canPlay = value; } }
    public Platform TargetPlatform { get { return _targetPlatform; } }
    public Platform CurrentPlatform { get { return _currentPlatform; } set { _currentPlatform = value; } }

    public int Bonus
    {
        get { return _bonus; }
        // A bonus of 3 or more loops and plays every star particle system, fades in the star
        // background and hides the sun shaft. A bonus of 2 or less winds all of that back through
        // DisableStarFx.
        set
        {
            _bonus = value;

            if (_bonus > 2)
            {
                for (int idx = 0; idx < _starFx.Length; idx++)
                {
                    ParticleSystem.MainModule mainModel = _starFx[idx].main;
                    mainModel.loop = true;
                    _starFx[idx].Play();
                }

                _starBg.PlayForward();
                _sunShaft.SetActive(false);
            }
            else
            {
                DisableStarFx();
            }
        }
    }

    public int MaxPlatformNumber { get { return _maxPlatformNumber; } }

    public int Scale01 { get { return _scaleIdx01; } set { _scaleIdx01 = value; } }
    public int Scale02 { get { return _scaleIdx02; } set { _scaleIdx02 = value; } }
    public int Scale03 { get { return _scaleIdx03; } set { _scaleIdx03 = value; } }
    public bool NewBestScore { get { return _newBestScore; } set { _newBestScore = value; } }

    public GameStatus Status { get { return _status; } set { _status = value; } }

    /// <summary>
    /// The order matters: GetPlatformNumber sets the count that InitNextPosition uses, and
    /// InitFlower reads the positions that InitNextPosition adds.
    /// </summary>
    private void Awake()
    {
        ChangeCharacter();
        GetPlatformNumber();

        BackgroundIndex = UserData.CurrentStage;
        // Folds positive stages into 1..8. Stage 17 becomes 9 and then 1, while stage 16 stays 8.
        while (BackgroundIndex > 8)
        {
            BackgroundIndex -= 8;
        }

        InitNextPosition();
        InitFlower();

        UserData.WatchedVideo = false;
    }

    /// <summary>
    /// SelectedCharacter is 1-based. Exactly one player object stays active, and the camera and the
    /// water both follow it.
    /// </summary>
    public void ChangeCharacter()
    {
        for (int idx = 0; idx < _player.Length; idx++)
        {
            _player[idx].gameObject.SetActive(false);
        }

        _playerIdx = UserData.SelectedCharacter - 1;
        _player[_playerIdx].gameObject.SetActive(true);

        SingletonMonoBehaviour<CameraController>.Instance.SetTarget(_player[_playerIdx].transform);
        _water.SetTarget(_player[_playerIdx].transform);
    }

    /// <summary>
    /// Platforms per stage. Stages 1–5 are listed one by one, and later stages step up by range.
    /// For example, stage 37 falls under "&lt; 40" and gets 24, and any stage from 270 up gets 50.
    /// A stage of 0 or below lands in the "&lt; 15" branch and gets 20.
    /// </summary>
    private void GetPlatformNumber()
    {
        if (UserData.CurrentStage == 1)
        {
            _maxPlatformNumber = 6;
        }
        else if (UserData.CurrentStage == 2)
        {
            _maxPlatformNumber = 8;
        }
        else if (UserData.CurrentStage == 3)
        {
            _maxPlatformNumber = 10;
        }
        else if (UserData.CurrentStage == 4)
        {
            _maxPlatformNumber = 12;
        }
        else if (UserData.CurrentStage == 5)
        {
            _maxPlatformNumber = 15;
        }
        else if (UserData.CurrentStage < 15)
        {
            _maxPlatformNumber = 20;
        }
        else if (UserData.CurrentStage < 25)
        {
            _maxPlatformNumber = 22;
        }
        else if (UserData.CurrentStage < 40)
        {
            _maxPlatformNumber = 24;
        }
        else if (UserData.CurrentStage < 55)
        {
            _maxPlatformNumber = 26;
        }
        else if (UserData.CurrentStage < 70)
        {
            _maxPlatformNumber = 28;
        }
        else if (UserData.CurrentStage < 85)
        {
            _maxPlatformNumber = 30;
        }
        else if (UserData.CurrentStage < 100)
        {
            _maxPlatformNumber = 32;
        }
        else if (UserData.CurrentStage < 120)
        {
            _maxPlatformNumber = 34;
        }
        else if (UserData.CurrentStage < 140)
        {
            _maxPlatformNumber = 36;
        }
        else if (UserData.CurrentStage < 160)
        {
            _maxPlatformNumber = 38;
        }
        else if (UserData.CurrentStage < 180)
        {
            _maxPlatformNumber = 40;
        }
        else if (UserData.CurrentStage < 210)
        {
            _maxPlatformNumber = 42;
        }
        else if (UserData.CurrentStage < 240)
        {
            _maxPlatformNumber = 44;
        }
        else if (UserData.CurrentStage < 270)
        {
            _maxPlatformNumber = 48;
        }
        else
        {
            _maxPlatformNumber = 50;
        }
    }

    public void DisableStarFx()
    {
        // Turning loop off lets each star system finish its current cycle instead of restarting
        // it.
        _starBg.PlayReverse();

        for (int idx = 0; idx < _starFx.Length; idx++)
        {
            ParticleSystem.MainModule mainModel = _starFx[idx].main;
            mainModel.loop = false;
        }

        _sunShaft.SetActive(true);
    }

    /// <summary>
    /// Places a flower at every third position index. From stage 6 on it uses indices 0, 3, 6, 9
    /// and 12, and all of these exist because such stages have at least 20 positions. Earlier
    /// stages stop below MaxPlatformNumber, so stage 1 (6 platforms) uses 0 and 3. Background 1 or
    /// 5 picks prefab 0, 2 or 6 picks 1, 3 or 7 picks 2, and the rest (4, 8) pick 3.
    /// </summary>
    private void InitFlower()
    {
        if (UserData.CurrentStage > 5)
        {
            for (_flowerIdx = 0; _flowerIdx < 15; _flowerIdx += 3)
            {
                if (BackgroundIndex == 1 || BackgroundIndex == 5)
                {
                    _temp = Instantiate(_flower[0], transform);
                }
                else if (BackgroundIndex == 2 || BackgroundIndex == 6)
                {
                    _temp = Instantiate(_flower[1], transform);
                }
                else if (BackgroundIndex == 3 || BackgroundIndex == 7)
                {
                    _temp = Instantiate(_flower[2], transform);
                }
                else
                {
                    _temp = Instantiate(_flower[3], transform);
                }

                _temp.transform.localScale = Vector3.one;

                // Because the step is 3, the parity alternates (0, 3, 6, 9…). Even indices are
                // shifted 1–2 units along x and back 1 in z, and odd ones the other way round, so
                // the flowers sit beside a turning path.
                if (_flowerIdx % 2 == 0 || _flowerIdx == 0)
                {
                    _temp.transform.position = new Vector3(_positionList[_flowerIdx].x + Random.Range(1f, 2f), _temp.transform.position.y, _positionList[_flowerIdx].z - 1f);
                }
                else
                {
                    _temp.transform.position = new Vector3(_positionList[_flowerIdx].x - 1f, _temp.transform.position.y, _positionList[_flowerIdx].z + Random.Range(1f, 2f));
                }
            }

            _flowerTypeIdx = _flowerIdx;
        }
        else
        {
            for (_flowerIdx = 0; _flowerIdx < SingletonMonoBehaviour<GameController>.Instance.MaxPlatformNumber; _flowerIdx += 3)
            {
                if (BackgroundIndex == 1 || BackgroundIndex == 5)
                {
                    _temp = Instantiate(_flower[0], transform);
                }
                else if (BackgroundIndex == 2 || BackgroundIndex == 6)
                {
                    _temp = Instantiate(_flower[1], transform);
                }
                else if (BackgroundIndex == 3 || BackgroundIndex == 7)
                {
                    _temp = Instantiate(_flower[2], transform);
                }
                else
                {
                    _temp = Instantiate(_flower[3], transform);
                }

                _temp.transform.localScale = Vector3.one;

                if (_flowerIdx % 2 == 0 || _flowerIdx == 0)
                {
                    _temp.transform.position = new Vector3(_positionList[_flowerIdx].x + Random.Range(1f, 2f), _temp.transform.position.y, _positionList[_flowerIdx].z - 1f);
                }
                else
                {
                    _temp.transform.position = new Vector3(_positionList[_flowerIdx].x - 1f, _temp.transform.position.y, _positionList[_flowerIdx].z + Random.Range(1f, 2f));
                }
            }

            _flowerTypeIdx = _flowerIdx;
        }
    }

    /// <summary>
    /// Adds one flower at _flowerIdx, grows it to scale 1 over a second, and moves on by 3. For
    /// example, at stage 7 (20 platforms) InitFlower leaves 15. Calls then place flowers at 15 and
    /// 18, and the next call returns because 21 ≥ 20.
    /// </summary>
    public void AddFlower()
    {
        if (_flowerIdx >= _maxPlatformNumber)
        {
            return;
        }
        // When the index has run past the list, another full batch of positions is appended first.
        if (_flowerIdx > _positionList.Count)
        {
            InitNextPosition();
        }

        if (BackgroundIndex == 1 || BackgroundIndex == 5)
        {
            _temp = Instantiate(_flower[0], transform);
        }
        else if (BackgroundIndex == 2 || BackgroundIndex == 6)
        {
            _temp = Instantiate(_flower[1], transform);
        }
        else if (BackgroundIndex == 3 || BackgroundIndex == 7)
        {
            _temp = Instantiate(_flower[2], transform);
        }
        else
        {
            _temp = Instantiate(_flower[3], transform);
        }

        if (_flowerIdx % 2 == 0 || _flowerIdx == 0)
        {
            _temp.transform.position = new Vector3(_positionList[_flowerIdx].x + Random.Range(1f, 2f), _temp.transform.position.y, _positionList[_flowerIdx].z - 1f);
        }
        else
        {
            _temp.transform.position = new Vector3(_positionList[_flowerIdx].x - 1f, _temp.transform.position.y, _positionList[_flowerIdx].z + Random.Range(1f, 2f));
        }

        _temp.transform.DOScale(1f, 1f);

        _flowerIdx += 3;
        _flowerTypeIdx += 3;
        if (_flowerTypeIdx >= MAX_FLOWER)
        {
            _flowerTypeIdx -= MAX_FLOWER;
        }
    }

    /// <summary>
    /// Appends MaxPlatformNumber positions on each call and never clears the list. The count is
    /// read through the property, so GetPlatformNumber has to run first.
    /// </summary>
    public void InitNextPosition()
    {
        for (int idx = 0; idx < MaxPlatformNumber; idx++)
        {
            _positionList.Add(SingletonMonoBehaviour<PlatformController>.Instance.GetNextPosition());
        }
    }

    public bool IsLastPlatform()
    {
        return _platformCount >= _maxPlatformNumber;
    }

    /// <summary>
    /// Advances the stage by one platform. Calls 1 to max−1 each spawn a platform at the next
    /// position. The first of these takes PlatformList[0] as the start without a bridge and also
    /// creates the final block, while later ones show the bridge on the previous target and advance
    /// idx. Call number max spawns nothing: it bridges to the final block and makes it the target.
    /// The next call ends the stage. For max 6: calls 1–5 spawn, call 6 links to the final block,
    /// and call 7 finishes.
    /// </summary>
    public void SpawnPlatform()
    {
        if (_platformCount < _maxPlatformNumber)
        {
            _platformCount++;
            _testCountLbl.text = _platformCount.ToString();

            if (_platformCount == MaxPlatformNumber)
            {
                _targetPlatform.ShowBridge(IsRight);
                idx++;
                _currentPlatform = _targetPlatform;
                _targetPlatform = _finalBlock;
                return;
            }

            if (_platformCount == Scale01)
            {
                SingletonMonoBehaviour<CameraController>.Instance.Zoom(75);
            }
            else if (_platformCount == Scale02)
            {
                SingletonMonoBehaviour<CameraController>.Instance.Zoom(78);
            }
            else if (_platformCount == Scale03)
            {
                SingletonMonoBehaviour<CameraController>.Instance.Zoom(81);
            }

            if (_targetPlatform == null)
            {
                _targetPlatform = PlatformList[0];
            }
            else
            {
                _targetPlatform.ShowBridge(IsRight);
                idx++;
            }

            _temp = Instantiate(_platform);
            _temp.name += idx;
            _temp.transform.parent = _targetPlatform.transform.parent;
            Platform curPlatform = _temp.GetComponent<Platform>();

            _temp.transform.position = PositionList[_positionIdx];
            // The platform starts at y = -1, so the DOMove below raises it to 0.02 over half a
            // second.
            _temp.transform.position = new Vector3(_temp.transform.position.x, -1f, _temp.transform.position.z);
            _positionIdx++;

            curPlatform.SetScale(IsRight, _platformCount);
            _temp.transform.DOMove(new Vector3(_temp.transform.position.x, 0.02f, _temp.transform.position.z), 0.5f);

            _currentPlatform = _targetPlatform;
            _targetPlatform = curPlatform;

            if (_platformCount == 1)
            {
                _temp = Instantiate(_finalPlatform);
                _temp.transform.parent = _currentPlatform.transform.parent;
                Platform finalPlatform = _temp.GetComponent<Platform>();
                finalPlatform.IsFinal = true;
                // The final block sits on the last listed position and is turned -90° about y when
                // the list length is even.
                _temp.transform.position = _positionList[_positionList.Count - 1];
                if (PositionList.Count % 2 == 0)
                {
                    _temp.transform.eulerAngles = new Vector3(0, -90f, 0);
                }
                _finalBlock = finalPlatform;
            }
        }
        else
        {
            // Stage end: stars off, player light raised, input blocked, and the stage number
            // incremented after any report.
            Bonus = 0;
            _player[_playerIdx].PutUpLight();
            SingletonMonoBehaviour<GameController>.Instance.CanPlay = false;

            // Reports every stage below 20, then only multiples of 10 above 20. Stage 20 itself
            // matches neither test, while stage 30 does.
            if (UserData.CurrentStage < 20 || (UserData.CurrentStage > 20 && UserData.CurrentStage % 10 == 0))
            {
                SingletonMonoBehaviour<CommonNativeManager>.Instance.ReportClearStageNo(UserData.CurrentStage);
            }

            UserData.CurrentStage++;
        }
    }

    /// <summary>
    /// Swaps the current platform for a fresh one at the same place, with scale index 0 and its
    /// bridge facing the same way, and copies its colours. Insert followed by RemoveAt(i + 1) drops
    /// the old entry, which the insert shifted up by one. _currentPlatform must be in
    /// _platformList: IndexOf gives -1 otherwise, and Insert then throws.
    /// </summary>
    private void ResetFirstPlatform()
    {
        _currentPlatform.gameObject.SetActive(false);
        _temp = Instantiate(_platform);
        _temp.name = "ResetPlatform";
        _temp.transform.parent = _currentPlatform.transform.parent;
        Platform resetPlatform = _temp.GetComponent<Platform>();
        _temp.transform.position = _currentPlatform.transform.position;
        resetPlatform.SetScale(_currentPlatform.IsRight, 0);
        resetPlatform.ShowBridge(_currentPlatform.IsRight);

        int curPlatformIdx = _platformList.IndexOf(_currentPlatform);
        _platformList.Insert(curPlatformIdx, resetPlatform);
        _platformList.RemoveAt(curPlatformIdx + 1);

        resetPlatform._activeColor = _currentPlatform._activeColor;
        resetPlatform._originColor = _currentPlatform._originColor;
        resetPlatform.IsReset = true;
        _currentPlatform = resetPlatform;
    }

    private void Update()
    {
        // Touch and mouse are checked separately. Unity synthesises mouse events from touches by
        // default, but _isTapDown makes only the first release path fire FallDownBridge.
        if (Input.touchCount > 0 || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            // Presses over NGUI widgets are ignored, so buttons do not also grow a bridge.
            if (CanPlay && !UICamera.isOverUI)
            {
                if (Input.touchCount > 0)
                {
                    // The first accepted press before play starts begins the game and hides the
                    // title UI.
                    if (!SingletonMonoBehaviour<GameManager>.Instance.IsPlayingGame)
                    {
                        Status = GameStatus.Playing;
                        SingletonMonoBehaviour<GameManager>.Instance.Begin();
                        _titleUI.SetActive(false);
                    }

                    switch (Input.GetTouch(0).phase)
                    {
                        case TouchPhase.Began:

                            if (!_isTapDown)
                            {
                                _isTapDown = true;
                            }

                            break;
                        case TouchPhase.Ended:

                            if (_isTapDown)
                            {
                                _isTapDown = false;
                                // Input stays off until another component sets CanPlay again, for
                                // example ContinueGame.
                                CanPlay = false;
                                _platformList[idx].FallDownBridge(IsRight);
                            }

                            break;
                    }
                }

                if (Input.GetMouseButtonDown(0))
                {
                    if (!SingletonMonoBehaviour<GameManager>.Instance.IsPlayingGame)
                    {
                        Status = GameStatus.Playing;
                        SingletonMonoBehaviour<GameManager>.Instance.Begin();
                        _titleUI.SetActive(false);
                    }

                    if (!_isTapDown)
                    {
                        _isTapDown = true;
                    }
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    if (_isTapDown)
                    {
                        _isTapDown = false;
                        CanPlay = false;
                        _platformList[idx].FallDownBridge(IsRight);
                    }
                }
            }
        }

        // Runs outside the input check, so the bridge keeps growing on every frame between press
        // and release.
        if (_isTapDown)
        {
            _platformList[idx].ScaleUpBridge(IsRight);
        }
    }

    public void MovePlayer(bool isSuccess, float endPoint)
    {
        StartCoroutine(BeginMovement(isSuccess, endPoint));
    }

    /// <summary>
    /// On success it waits 0.35 s and moves the level bar, flagging completion once the platform
    /// count has reached the maximum. It then walks the player to the target's x and z at the
    /// player's own height. On failure the camera and the water stop following, and the player
    /// steps forward along x (when IsRight) or z by endPoint × 0.1 + 0.55. For example, endPoint 20
    /// gives 2.55 units. In both cases the current platform is deactivated last.
    /// </summary>
    private IEnumerator BeginMovement(bool isSuccess, float endPoint)
    {
        if (isSuccess)
        {
            yield return new WaitForSeconds(0.35f);

            if (_platformCount < _maxPlatformNumber)
            {
                _levelBar.UpdateValue(false);
            }
            else
            {
                _levelBar.UpdateValue(true);
            }

            _player[_playerIdx].MoveToNextPlatform(new Vector3(_targetPlatform.transform.position.x, _player[_playerIdx].transform.position.y, _targetPlatform.transform.position.z), false);
        }
        else
        {
            SingletonMonoBehaviour<CameraController>.Instance.Unfollow();
            _water.Unfollow();
            if (SingletonMonoBehaviour<GameController>.Instance.IsRight)
            {
                _player[_playerIdx].MoveToNextPlatform(new Vector3(_player[_playerIdx].transform.position.x + (endPoint * 0.1f / 1f) + 0.55f, _player[_playerIdx].transform.position.y, _player[_playerIdx].transform.position.z), true);
            }
            else
            {
                _player[_playerIdx].MoveToNextPlatform(new Vector3(_player[_playerIdx].transform.position.x, _player[_playerIdx].transform.position.y, _player[_playerIdx].transform.position.z + (endPoint * 0.1f / 1f) + 0.55f), true);
            }
        }

        CurrentPlatform.DeactiveBlock();
    }

    /// <summary>
    /// BackgroundIndex is 1-based while the arrays are 0-based. Only the chosen background is
    /// activated, and only active platforms are recoloured.
    /// </summary>
    public void ChangeBackground()
    {
        _background[BackgroundIndex - 1].SetActive(true);

        foreach (Platform curPlatform in PlatformList)
        {
            if (curPlatform.gameObject.activeSelf)
            {
                curPlatform.ChangePlatformColor(BackgroundIndex - 1);
            }
        }

        _water.FadeColor(BackgroundIndex - 1);
        _water.FadeFogColor(BackgroundIndex - 1);
    }

    public void ShowHitEffect()
    {
        // Picks the effect from the bonus: Bonus 1 gives 0, 2 gives 1, and 5 or more is clamped to
        // 3. A bonus of 0 or less also gives 0.
        int idx = 0;

        if (SingletonMonoBehaviour<GameController>.Instance.Bonus > 0)
        {
            idx = SingletonMonoBehaviour<GameController>.Instance.Bonus - 1;
        }
        else
        {
            idx = SingletonMonoBehaviour<GameController>.Instance.Bonus;
        }

        // 위치 잡는 이유 
        // 1. 2D 기준인 UI를 3D 기준인 Unity에서 쓰고 있다. 
        // 2. Effect가 2D에 대한 기준이 되어 있기 때문에 이를 3D로 옮겨 준다. 
        NGUIMath.OverlayPosition(_hitEffect[Mathf.Clamp(idx, 0, 3)].transform, TargetPlatform.CentralPoint.transform);
        // For Effect 
        _hitEffect[Mathf.Clamp(idx, 0, 3)].transform.position = new Vector3(_hitEffect[Mathf.Clamp(idx, 0, 3)].transform.position.x, _hitEffect[Mathf.Clamp(idx, 0, 3)].transform.position.y + 0.025f, _hitEffect[Mathf.Clamp(idx, 0, 3)].transform.position.z);
        _hitEffect[Mathf.Clamp(idx, 0, 3)].SetActive(true);
        _hitEffect[Mathf.Clamp(idx, 0, 3)].transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.35f);

        // Each call adds a new TweenAlpha that fades 1 → 0 after 0.15 s. HitEffect destroys it and
        // resets the scale when the object is disabled 0.75 s later.
        TweenAlpha hitEffectAlpha = _hitEffect[Mathf.Clamp(idx, 0, 3)].AddComponent<TweenAlpha>();
        hitEffectAlpha.delay = 0.15f;
        hitEffectAlpha.from = 1f;
        hitEffectAlpha.to = 0f;
        hitEffectAlpha.duration = 0.35f;
        hitEffectAlpha.PlayForward();
    }

    public void ShowWaterFx()
    {
        _waterFx.SetActive(true);
        // Keeps the effect's own height and takes the player's x and z.
        _waterFx.transform.position = new Vector3(_player[_playerIdx].transform.position.x, _waterFx.transform.position.y, _player[_playerIdx].transform.position.z);
    }

    public void ShowBonusLabel(bool perfect = true)
    {
        _bonusLabel.SetActive(true);

        if (perfect)
        {
            _tweenPerfectLbl.gameObject.SetActive(true);
            _tweenPerfectLbl.PlayForward();
            // Hides and rewinds the perfect label after twice its tween time. A non-perfect call
            // only shows the bonus label.
            Invoke("DisablePerfectLabel", _tweenPerfectLbl.duration * 2);
        }
    }

    private void DisablePerfectLabel()
    {
        _tweenPerfectLbl.ResetToBeginning();
        _tweenPerfectLbl.gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-enables input, restores the player and rebuilds the platform it stands on with a fresh
    /// bridge.
    /// </summary>
    public void ContinueGame()
    {
        CanPlay = true;
        _player[_playerIdx].Continue();
        ResetFirstPlatform();
    }
}
