/*
 * Drives one yes/no confirmation dialog whose title, text and action are switched per request.
 * QuitApplication, ResetGame and RewardBasedVideoAdItem each call Setup to store the action and
 * texts, then ask UIController to show the dialog. Display and Hide pair UIAnimator animations
 * with pushing and popping the controller's UI stack. Yes runs whichever action Setup stored last.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

[DisallowMultipleComponent]
public class UIConfirm : MonoBehaviour
{
    private UIController _uiController;
    private UIOptions _uiOptions;
    private UIAnimator _uiAnimator;

    [SerializeField]
    private TextMeshProUGUI _titleText = default;
    [SerializeField]
    private TextMeshProUGUI _contentText = default;

    public enum ConfirmType
    {
        QuitApplication,
        ResetGame,
        RewardBasedVideoAdItem
    }
    /// <summary>
    /// Without an earlier Setup call this keeps the enum's zero value, QuitApplication, so Yes
    /// would act as a quit.
    /// </summary>
    private ConfirmType _confirm = default;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiOptions = FindObjectOfType<UIOptions>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {

    }

    public void Display(bool displayUIBackground)
    {
        // When the background is kept, the dialog simply appears over the background already in
        // place.
        if (displayUIBackground == true) _uiAnimator.DisplayBackgroundAnimation();
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Confirm);
    }

    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground == true) _uiAnimator.HideBackgroundAnimation();
        else _uiController.SetUIBackgroundToPreviousUI();
        _uiAnimator.HideAnimation();
        _uiController.PopUI();
    }

    public void Yes()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);
        if (_confirm == ConfirmType.QuitApplication)
        {
            // Only the Windows editor is excluded, so on that platform the quit branch does
            // nothing.
            if (Application.platform != RuntimePlatform.WindowsEditor) Application.Quit();
        }
        else if (_confirm == ConfirmType.ResetGame)
        {
            // The save data is reset only after the two UIHide calls. It is then saved, and the
            // options UI is refreshed last so it shows the reset values.
            _uiController.UIHide();
            _uiController.UIHide();
            SaveGameController.Instance.SaveGameData.ResetGame();
            SaveGameController.Instance.SaveGame();
            _uiOptions.UpdateGameUI();
        }
        else if (_confirm == ConfirmType.RewardBasedVideoAdItem)
        {
            // The dialog is hidden before the rewarded video is requested from AdController.
            _uiController.UIHide();
            AdController.Instance.DisplayRewardBasedVideo(AdController.RewardBasedVideoAdType.Item);
        }
    }

    public void QuitApplication()
    {
        ConfirmType confirmType = ConfirmType.QuitApplication;
        string titleText = "Exit Game";
        string contentText = "Would you like to <#FF5765FF>exit the game</color>?";
        Setup(confirmType, titleText, contentText);
        _uiController.UIConfirm();
    }

    public void ResetGame()
    {
        ConfirmType confirmType = ConfirmType.ResetGame;
        string titleText = "Reset Game";
        string contentText = "Are you sure you want to <#FF5765FF>reset the game</color>?";
        Setup(confirmType, titleText, contentText);
        _uiController.UIConfirm();
    }

    public void RewardBasedVideoAdItem()
    {
        // In the Windows editor the method returns early, so no dialog opens and no state changes.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("Reward based video ad does not work in Unity Editor. It will work on a mobile device.");
            return;
        }

        ConfirmType confirmType = ConfirmType.RewardBasedVideoAdItem;
        string titleText = "Reward Video Ad";
        string contentText = "Watch whole video to get <#EBFF57FF>50 coins</color>?";
        Setup(confirmType, titleText, contentText);
        _uiController.UIConfirm();
    }

    private void Setup(ConfirmType confirm, string titleText, string contentText)
    {
        // Yes branches on this stored value, so Setup must run before the dialog is shown.
        _confirm = confirm;

        _titleText.text = titleText;
        _contentText.text = contentText;
    }
}
