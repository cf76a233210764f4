/*
 * Persistent singleton for app-wide settings and helpers: frame-rate and multi-touch setup, play
 * and game-over counters, pausing through Time.timeScale, optional vibration, a one-at-a-time
 * camera shake, opening the store page for rating, and a check that publishing fields are filled.
 * Awake keeps the first instance across scene loads and destroys later duplicates. Start applies
 * the frame-rate and touch settings once. Several methods need the SaveGameController,
 * AudioController and UnityAnalyticsController singletons to be present.
 */
using Sirenix.OdinInspector;
using DG.Tweening;
using UnityEngine;

[DisallowMultipleComponent]
public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public enum TargetFrameRateType { Uncapped, ThirtyFramesPerSecond, SixtyFramesPerSecond }

    [TitleGroup("General Game Info")]
    [SerializeField]
    private TargetFrameRateType _targetFrameRate = TargetFrameRateType.SixtyFramesPerSecond;

    [SerializeField]
    private bool _multiTouchEnabled = true;


    /// <summary>
    /// Nothing in this class saves or resets either counter; they only count up through the
    /// Increment methods.
    /// </summary>
    [SerializeField]
    [ReadOnly]
    private int _gamePlayCounter;

    public int GamePlayCounter { get => _gamePlayCounter; private set => _gamePlayCounter = value; }

    [SerializeField]
    [ReadOnly]
    private int _gameOverCounter;

    public int GameOverCounter { get => _gameOverCounter; private set => _gameOverCounter = value; }


    [TitleGroup("Universal Windows Platform Info")]
    [SerializeField]
    private string _uwpMicrosoftAdBannerAdUnitId;

    public string UWPMicrosoftAdBannerAdUnitId { get => _uwpMicrosoftAdBannerAdUnitId; private set => _uwpMicrosoftAdBannerAdUnitId = value; }

    [SerializeField]
    private string _uwpMicrosoftAdBannerApplicationId;

    public string UWPMicrosoftAdBannerApplicationId { get => _uwpMicrosoftAdBannerApplicationId; private set => _uwpMicrosoftAdBannerApplicationId = value; }


    [TitleGroup("Store Page Info")]
    [SerializeField]
    private Sprite _defaultIconRoundedSprite;

    public Sprite DefaultIconRoundedSprite { get => _defaultIconRoundedSprite; private set => _defaultIconRoundedSprite = value; }

    [SerializeField]
    private string _androidURL;

    [SerializeField]
    private string _iOSURL;

    public string AndroidURL { get => _androidURL; private set => _androidURL = value; }
    public string IOSURL { get => _iOSURL; private set => _iOSURL = value; }

    private bool _shakingCamera;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // Passing the component keeps its whole GameObject, which must be a root object for
            // Unity to honour this.
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Uncapped changes nothing and keeps the engine defaults. For 30 fps, vSyncCount 2 waits
        // two vertical blanks per frame, which gives 30 fps on a 60 Hz display; where vSync is
        // honoured, Unity then ignores targetFrameRate. For 60 fps, vSync is turned off so
        // targetFrameRate governs.
        if (_targetFrameRate == TargetFrameRateType.ThirtyFramesPerSecond)
        {
            Application.targetFrameRate = 30;
            QualitySettings.vSyncCount = 2;
        }
        else if (_targetFrameRate == TargetFrameRateType.SixtyFramesPerSecond)
        {
            Application.targetFrameRate = 60;
            QualitySettings.vSyncCount = 0;
        }

        Input.multiTouchEnabled = _multiTouchEnabled;
    }

    public void IncrementGamePlayCounter()
    {
        _gamePlayCounter++;
    }

    public void IncrementGameOverCounter()
    {
        _gameOverCounter++;
    }

    public void PauseGame()
    {
        // With timeScale at 0, anything on scaled time stops, including DOTween tweens on their
        // default update type such as the camera shake.
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
    }

    public void Vibrate()
    {
        if (SaveGameController.Instance.SaveGameData.VibrateEnabled)
            Handheld.Vibrate();
    }

    public void ShakeCamera(float duration, float strength, int vibrato, float randomness)
    {
        // While a shake is running, further requests are dropped rather than queued. DoneShaking
        // clears the flag when the tween completes.
        if (_shakingCamera)
            return;

        _shakingCamera = true; 

        Camera.main.DOShakePosition(duration, strength, vibrato, randomness).OnComplete(DoneShaking);
    }

    public void RateGame()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        UnityAnalyticsController.Instance.TriggerEvent("UIButtonRateGame");

        // The Windows editor, Android and the UWP players all open AndroidURL. iOS appends
        // "&action=write-review", so IOSURL needs an existing query string for the result to be
        // well formed. Other platforms open nothing.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(AndroidURL);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(IOSURL + "&action=write-review");
        }
        else if (Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            Application.OpenURL(AndroidURL);
        }
    }

    /// <summary>
    /// This reports only whether a network route is reachable, not that a request will succeed.
    /// </summary>
    public bool CheckInternetAvailability()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
            return true;
        else
            return false;
    }

    public void SetDefaultIcon(Sprite defaultIconSprite)
    {
        _defaultIconRoundedSprite = defaultIconSprite;
    }

    /// <summary>
    /// Logs one error for each empty field and then returns normally. All five checks run even when
    /// earlier ones fail.
    /// </summary>
    public void CheckGameControllerBeforePublish()
    {
        if (_defaultIconRoundedSprite == null)
        {
            Debug.LogError("Build Error - Default Icon Rounded not setup properly (_Art/DefaultIcon/DefaultIconRounded.png file path required).\nWill fail publish build.");
        }
        if(_uwpMicrosoftAdBannerAdUnitId.IsNullOrEmpty())
        {
            Debug.LogError("Build Error - UWP Microsoft Advertising Banner Ad Unit ID not setup properly.\nWill fail UWP publish build.");
        }
        if (_uwpMicrosoftAdBannerApplicationId.IsNullOrEmpty())
        {
            Debug.LogError("Build Error - UWP Microsoft Advertising Banner Application ID not setup properly.\nWill fail UWP publish build.");
        }
        if (_androidURL.IsNullOrEmpty())
        {
            Debug.LogError("Build Error - Android store page URL not setup properly.\nWill fail android publish build.");
        }
        if (_iOSURL.IsNullOrEmpty())
        {
            Debug.LogError("Build Error - iOS store page URL not setup properly.\nWill fail iOS publish build.");
        }
    }

    /// <summary>
    /// The n0 format adds group separators and no decimals in the current culture; for example,
    /// 1234567 becomes "1,234,567" under en-US.
    /// </summary>
    public string NumberToStringCommaNumber(int number)
    {
        //"{0:n1}" -> to force trailing zeros
        //"{0:n}" -> to get rid of trailing zeros
        return string.Format("{0:n0}", number);
    }

    private void DoneShaking()
    {
        _shakingCamera = false;
    }

}
