/*
 * Main menu screen that pushes itself onto the UI stack, logs an analytics event and shows
 * marketing panels, which Hide removes again.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIMainMenu : MonoBehaviour
{
    UIController _uiController;
    UIAnimator _uiAnimator;
    WorldController _worldController;

    void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
        _worldController = FindObjectOfType<WorldController>();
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
        _uiController.PushUI(UIController.UIType.MainMenu);

        UnityAnalyticsController.Instance.TriggerEvent("UIMainMenu");

        // Clears the world only once the play counter is above zero, so a visit at zero leaves it
        // as it is.
        if (GameController.Instance.GamePlayCounter > 0)
        {
            _worldController.ClearGame();
        }

        UIMarketingController.Instance.DisplayCrossPromotion();
        UIMarketingController.Instance.DisplayRemoveAds();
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

        UIMarketingController.Instance.HideCrossPromotion();
        UIMarketingController.Instance.HideRemoveAds();
    }
}
