/*
 * Shows the end-of-run screen and does the bookkeeping for a finished run. Display records a new
 * high score, formats the score and high score, counts the game over for analytics and steps down
 * the ad delay counter. It then shows either the rate-game prompt or an interstitial and a banner,
 * and pauses the game. Hide pops the screen, resumes the game and removes the banner.
 */
using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class UIGameOver : MonoBehaviour
{
    WorldController _worldController;
    UIController _uiController;
    UIRateGame _uiRateGame;
    UIAnimator _uiAnimator;

    [SerializeField] TextMeshProUGUI _scoreText;
    [SerializeField] TextMeshProUGUI _highScoreText;

    void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiRateGame = FindObjectOfType<UIRateGame>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    void Start()
    {

    }

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.GameOver);

        // The high score changes and is saved only when the run beat it; a tie leaves it as it is.
        if (SaveGameController.Instance.SaveGameData.Score > SaveGameController.Instance.SaveGameData.HighScore)
        {
            SaveGameController.Instance.SaveGameData.HighScore = SaveGameController.Instance.SaveGameData.Score;
            SaveGameController.Instance.SaveGame();
        }
        SetScoreText();
        SetHighScoreText();

        GameController.Instance.IncrementGameOverCounter();

        FairnessController.Instance.AdjustFairness();

        // The counter was just incremented, so a value of 1 marks the first game over it has
        // counted.
        if (GameController.Instance.GameOverCounter == 1)
        {
            UnityAnalyticsController.Instance.TriggerEvent("GameOver");
        }
        else
        {
            UnityAnalyticsController.Instance.TriggerEvent("GameOverMultiple");
        }

        // Counts down toward zero but never below it, and saves after each step.
        if (SaveGameController.Instance.SaveGameData.AdDelayCounter > 0)
        {
            SaveGameController.Instance.SaveGameData.AdDelayCounter = SaveGameController.Instance.SaveGameData.AdDelayCounter - 1;
            SaveGameController.Instance.SaveGame();
        }

        AdController.Instance.CheckInternetConnectionAndRequest();

        // When the rate prompt can show, it takes the place of the interstitial; iOS uses its own
        // prompt path.
        if (_uiRateGame.CanDisplay())
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _uiRateGame.UIRateGameDisplayIOS();
            }
            else
            {
                _uiController.UIRateGame();
            }
        }
        else
        {
            AdController.Instance.HideBanner();
            AdController.Instance.DisplayInterstitial();
        }

        if (!_uiRateGame.CanDisplay())
        {
            AdController.Instance.DisplayBanner();
        }

        GameController.Instance.PauseGame();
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

        AdController.Instance.HideBanner();
    }

    public void SetScoreText()
    {
        int timeSeconds = SaveGameController.Instance.SaveGameData.Score;
        // The score is read as seconds, so 125 gives "Time: 02:05".
        _scoreText.text = string.Format("Time: {0:00}:{1:00}", timeSeconds / 60, timeSeconds % 60);
    }

    public void SetHighScoreText()
    {
        _highScoreText.text = "High Score: " + GameController.Instance.NumberToStringCommaNumber(SaveGameController.Instance.SaveGameData.HighScore);
    }
}
