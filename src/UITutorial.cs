/*
 * Shows a tutorial that pauses play and runs a jump animation, then starts the gameplay countdown
 * once it closes. DisplayTutorial decides whether to show it. If the tutorial is disabled, or
 * FirstLaunch finds the counter past 1 or the saved flag off, it goes straight to the countdown;
 * otherwise it asks UIController to open the tutorial. Display pushes the entry, pauses play and
 * starts the animation coroutine. Hide pops the entry, resumes play, stops the coroutine and
 * starts the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

[DisallowMultipleComponent]
public class UITutorial : MonoBehaviour 
{
    enum DisplayType
    {
        FirstLaunch,
        Always
    }

    // Scripts
    UIController _uiController;
    UICountdown _uiCountdown;
    UIAnimator _uiAnimator;

    TutorialJumpAnimator _tutorialJumpAnimator;
    /// <summary>
    /// Handle kept so Hide can stop the animation; it is null when no animation has been started or
    /// after Hide stops it.
    /// </summary>
    Coroutine _jumpAnimationCoroutine;

    [SerializeField]
    bool _tutorialEnabled = true;

    /// <summary>
    /// Shown in the inspector only while the tutorial is enabled.
    /// </summary>
    [ShowIf("_tutorialEnabled", true), SerializeField]
    DisplayType _displayType;
    
    void Awake()
    {
        // Find components
        _uiController = FindObjectOfType<UIController>();
        _uiCountdown = FindObjectOfType<UICountdown>();
        _uiAnimator = GetComponent<UIAnimator>();

        _tutorialJumpAnimator = GameObject.FindObjectOfType<TutorialJumpAnimator>();
    }

    void Start()
    {
   
    }

    /// <summary>
    /// ALWAYS USE UIController to show UI! DO NOT CALL THIS FUNCTION DIRECTLY!
    /// </summary>
    public void Display(bool displayUIBackground)
    {
        if(displayUIBackground)
            _uiAnimator.DisplayBackgroundAnimation(); 

        _uiAnimator.DisplayAnimation(); 

        _uiController.PushUI(UIController.UIType.Tutorial);  

        // Pause game
        GameController.Instance.PauseGame();

        // Start jump animation
        _jumpAnimationCoroutine = StartCoroutine(_tutorialJumpAnimator.PlayAnimation());
    
        UnityAnalyticsController.Instance.TriggerEvent("UITutorial");
    }

    public void Hide(bool hideUIBackground)
    {
        if(hideUIBackground)
            _uiAnimator.HideBackgroundAnimation(); 
        else
            _uiController.SetUIBackgroundToPreviousUI();

        _uiAnimator.HideAnimation(); 

        _uiController.PopUI(); 

        // Resume game
        GameController.Instance.ResumeGame();

        // Countdown game
        if(_jumpAnimationCoroutine != null)
        {
            StopCoroutine(_jumpAnimationCoroutine);
            _jumpAnimationCoroutine = null;
        }
        _uiCountdown.CountdownGamePlay();
    }
     
    public void DisplayTutorial()
    {
        if(_tutorialEnabled == false)
        {
            _uiCountdown.CountdownGamePlay();
            return;
        }

        if(_displayType == DisplayType.FirstLaunch)
        {
            // FirstLaunch shows the tutorial only while GamePlayCounter is 0 or 1 and the saved
            // TutorialEnabled flag is set. Example: a counter of 2 goes straight to the countdown.
            if(GameController.Instance.GamePlayCounter <= 1 && SaveGameController.Instance.SaveGameData.TutorialEnabled)
            {
                _uiController.UITutorial();
            }
            else
            {
                _uiCountdown.CountdownGamePlay();
            }
        }
        else if(_displayType == DisplayType.Always)
        {
            // Always ignores both the play counter and the saved flag.
            _uiController.UITutorial();
        }
    }
}
