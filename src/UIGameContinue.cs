/*
 * Offers the player a timed choice to continue a lost run, and falls through to the game-over
 * screen whenever continuing is not possible. Display checks internet access, the platform, a
 * one-use continue flag and, on mobile, a loaded reward video. It then pauses the game and starts
 * a real-time countdown that Update drains into a progress bar. Yes records the choice and either
 * continues at once in the editor or shows a reward video. Hide then goes to game over unless Yes
 * was chosen. GameContinue spends the single continue until GameContinueReset enables it again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;


[DisallowMultipleComponent]
public class UIGameContinue : MonoBehaviour
{
    UIController _uiController;
    UIAnimator _uiAnimator;
    WorldController _worldController;

    [SerializeField] Image _progressBarImage;
    [SerializeField] GameObject _noButtonGameObject;
    /// <summary>
    /// Stops a second delay coroutine from starting; it stays true after the button appears and
    /// only HideNoButton clears it.
    /// </summary>
    bool _displayingNoButton;
    Coroutine _noButtonDelayCoroutine;

    [SerializeField][Range(0f, 10f)] float _maxTime = 5f;
    [SerializeField] bool _countUp;
    [ReadOnly][SerializeField] bool _timerEnabled;
    [ReadOnly][SerializeField] float _timer;
    [ReadOnly][Range(0f, 1f)][SerializeField] float _amount;

    [ReadOnly][SerializeField] bool _gameContinueEnabled = true;
    /// <summary>
    /// Set by Yes and read by Hide to skip game over; Hide clears it so the next offer starts
    /// unset.
    /// </summary>
    bool _selectedYes;

    void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
        _worldController = FindObjectOfType<WorldController>();
    }

    void Start()
    {

    }

    void Update()
    {
        if (!_timerEnabled)
        {
            return;
        }

        // Unscaled time, so the countdown keeps running while PauseGame has the game paused.
        // The timer stops at zero, so even a long frame reaches the thresholds below that close the
        // screen.
        _timer = Mathf.Max(_timer - Time.unscaledDeltaTime, 0f);
        if (_timer >= 0f)
        {
            if (_countUp)
            {
                // With a 5 s maximum and 2.5 s left, the bar reads 0.5; it rises from 0 to 1 as
                // time runs out.
                _amount = 1f - _timer / _maxTime;
                SetProgressBarAmount(_amount);
                // Hides just short of full.
                if (_amount >= 0.992f)
                {
                    // With a 5 s maximum, 0.992 is reached 0.04 s before the timer ends.
                    _uiController.UIHide();
                }
            }
            else
            {
                // Counting down, the bar drains from 1 to 0, and 0.008 mirrors the count-up
                // threshold.
                _amount = _timer / _maxTime;
                SetProgressBarAmount(_amount);
                if (_amount <= 0.008f)
                {
                    _uiController.UIHide();
                }
            }
        }
    }

    public void Display(bool displayUIBackground)
    {
        // Each failed check below sends the player to game over without pushing this screen or
        // pausing the game.
        if (!GameController.Instance.CheckInternetAvailability())
        {
            _uiController.UIGameOver();
            return;
        }

        if (Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            _uiController.UIGameOver();
            return;
        }

        if (!_gameContinueEnabled)
        {
            _uiController.UIGameOver();
            return;
        }

        // Only the two mobile platforms need a loaded reward video; other platforms skip this
        // check.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!AdController.Instance.IsRewardBasedVideoAdLoaded())
            {
                _uiController.UIGameOver();
                return;
            }
        }

        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.GameContinue);

        // The countdown restarts from the full time on every display.
        _timer = _maxTime;
        _timerEnabled = true;

        GameController.Instance.PauseGame();

        // The no button starts hidden and appears after a short real-time delay.
        _noButtonGameObject.SetActive(false);
        DisplayNoButtonOnDelay();
    }

    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground)
        {
            _uiAnimator.HideBackgroundAnimation();
        }
        else
        {
            _uiController.SetUIBackgroundToPreviousUI();
        }
        _uiAnimator.HideAnimation();
        _uiController.PopUI();

        GameController.Instance.ResumeGame();

        HideNoButton();

        _timerEnabled = false;
        if (!_selectedYes)
        {
            _uiController.UIGameOver();
        }
        _selectedYes = false;
    }

    public void GameContinue()
    {
        // Only one continue is allowed until GameContinueReset sets this back; until then Display
        // goes straight to game over.
        _gameContinueEnabled = false;
        _worldController.GameContinue(false);
    }

    public void GameContinueReset()
    {
        _gameContinueEnabled = true;
    }

    public void Yes()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);
        // Stops the countdown so it cannot hide the screen while the continue or ad is under way.
        _timerEnabled = false;

        // In the Windows editor no ad is shown and the continue happens at once.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            _selectedYes = true;
            _uiController.UIHide();
            GameContinue();
        }
        else
        {
            _selectedYes = true;
            AdController.Instance.DisplayRewardBasedVideo(AdController.RewardBasedVideoAdType.GameContinue);
        }
    }

    public void SetProgressBarAmount(float amount)
    {
        _progressBarImage.fillAmount = amount;
    }

    public void DisplayNoButtonOnDelay()
    {
        if (_displayingNoButton)
        {
            return;
        }

        _noButtonDelayCoroutine = StartCoroutine(NoButtonDisplay());
        _displayingNoButton = true;
    }

    public void HideNoButton()
    {
        // Returns when no delay was ever started and leaves the button as it is.
        if (_noButtonDelayCoroutine == null)
        {
            return;
        }

        StopCoroutine(_noButtonDelayCoroutine);
        _displayingNoButton = false;
        _noButtonGameObject.SetActive(false);
    }

    IEnumerator NoButtonDisplay()
    {
        // The wait uses real time, so it runs out even while the game is paused.
        yield return new WaitForSecondsRealtime(0.7f);
        _noButtonGameObject.SetActive(true);
    }
}
