/*
 * Message dialog that shows one of several fixed notices. Each public notice method stores its
 * type and texts through Setup and then asks UIController to show the dialog, and Display reads
 * the stored type. A hack notice disables the OK button and removes the background's button
 * listeners, so the dialog cannot be dismissed through either of them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class UIInfo : MonoBehaviour
{
    UIController _uiController;
    UIAnimator _uiAnimator;

    [SerializeField] TextMeshProUGUI _titleText;
    [SerializeField] TextMeshProUGUI _contentText;

    [SerializeField] Button _okButton;
    /// <summary>
    /// Setup sets this before the dialog is shown, and Display relies on that order to apply the
    /// hack lockout.
    /// </summary>
    InfoType _info;

    enum InfoType { Hacked, FailedInternetConnection, SentFeedback, FailedCoinPurchase, FailedToLoadRewardBasedVideoAd };

    void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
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
        _uiController.PushUI(UIController.UIType.Info);

        // Only the hack notice locks the dialog; for other notices this method leaves the OK
        // button and the background listeners unchanged.
        if (_info == InfoType.Hacked)
        {
            _okButton.interactable = false;
            _uiController.RemoveUIBackgroundButtonListeners();
        }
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
    }

    public void Hacked()
    {
        var info = InfoType.Hacked;
        var titleText = "Hacked";
        var contentText = "Hack detected! Change save file back to original data!";
        Setup(info, titleText, contentText);

        _uiController.UIInfo();
    }

    public void FailedInternetConnection()
    {
        var info = InfoType.FailedInternetConnection;
        var titleText = "Internet Failed";
        var contentText = "Not connected to the internet!";
        Setup(info, titleText, contentText);

        _uiController.UIInfo();
    }

    public void SentFeedback()
    {
        var info = InfoType.SentFeedback;
        var titleText = "Feedback";
        var contentText = "Successfully sent. Thank you for your feedback!";
        Setup(info, titleText, contentText);

        _uiController.UIInfo();
    }

    public void FailedCoinPurchase()
    {
        var info = InfoType.FailedCoinPurchase;
        var titleText = "Purchase";
        var contentText = "The purchase failed, not enough coins!";
        Setup(info, titleText, contentText);

        _uiController.UIInfo();
    }

    public void FailedToLoadRewardBasedVideoAd()
    {
        var info = InfoType.FailedToLoadRewardBasedVideoAd;
        var titleText = "Failed to Load Video Ad";
        var contentText = "Sorry, there are no reward ads available at the moment. Please try again later!";
        Setup(info, titleText, contentText);

        _uiController.UIInfo();
    }

    void Setup(InfoType info, string titleText, string contentText)
    {
        // Overwrites any earlier notice, so the most recent call decides the type, title and text.
        _info = info;
        _titleText.text = titleText;
        _contentText.text = contentText;
    }
}
