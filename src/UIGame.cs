/*
 * Game screen that starts a round when shown and ends it when hidden. It pushes and pops Game on
 * UIController's stack and keeps the ad banner up only while the screen is shown.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIGame : MonoBehaviour
{
    private UIController _uiController;
    private UITutorial _uiTutorial;
    private UIAnimator _uiAnimator;

    private WorldController _worldController;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiTutorial = FindObjectOfType<UITutorial>();
        _uiAnimator = GetComponent<UIAnimator>();

        _worldController = FindObjectOfType<WorldController>();
    }

    private void Start()
    {

    }

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground) { _uiAnimator.DisplayBackgroundAnimation(); }

        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Game);

        _worldController.StartGame();
        GameController.Instance.IncrementGamePlayCounter();
        _uiTutorial.DisplayTutorial();

        // The counter is incremented just above, so 1 marks the first counted play, logged as
        // GamePlay; later plays log GamePlayMultiple.
        if (GameController.Instance.GamePlayCounter == 1)
        {
            UnityAnalyticsController.Instance.TriggerEvent("GamePlay");
        }
        else
        {
            UnityAnalyticsController.Instance.TriggerEvent("GamePlayMultiple");
        }

        AdController.Instance.DisplayBanner(); 
    }

    public void Hide(bool hideUIBackground)
    {
        // With false the background is reparented instead of animating out.
        if (hideUIBackground) { _uiAnimator.HideBackgroundAnimation(); }
        else { _uiController.SetUIBackgroundToPreviousUI(); }

        _uiAnimator.HideAnimation();
        _uiController.PopUI();

        AdController.Instance.HideBanner(); 
    }
}
