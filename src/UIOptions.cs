/*
 * Options screen that keeps the audio, vibration and tutorial settings in step with the save data.
 * Start applies the saved values to the audio controller and to the controls. The slider and
 * toggle handlers then write changes into the save data, which is written to disk only when Hide
 * runs. Resetting the game and restoring purchases are handed to other controllers.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class UIOptions : MonoBehaviour
{
    UIController _uiController;
    UIConfirm _uiConfirm;
    UIViewCoin _uiViewCoin;
    UIViewScore _uiViewScore;
    UIAnimator _uiAnimator;

    [SerializeField] Slider _backgroundMusicSlider;
    [SerializeField] Slider _soundEffectsSlider;
    [SerializeField] Toggle _vibrateToggle;
    [SerializeField] Toggle _tutorialToggle;

    void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiConfirm = FindObjectOfType<UIConfirm>();
        _uiViewCoin = FindObjectOfType<UIViewCoin>();
        _uiViewScore = FindObjectOfType<UIViewScore>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    void Start()
    {
        UpdateGameUI();
    }

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Options);

        UnityAnalyticsController.Instance.TriggerEvent("UIOptions");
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

        SaveGameController.Instance.SaveGame();
    }

    /// <summary>
    /// Applies the volume at once but does not save it; the value is kept when Hide saves the game.
    /// </summary>
    public void SetBackgroundMusicVolume(float volume)
    {
        AudioController.Instance.SetBackgroundMusicVolume(volume);
        SaveGameController.Instance.SaveGameData.BackgroundMusicVolume = volume;
    }

    public void SetSoundEffectsVolume(float volume)
    {
        AudioController.Instance.SetSoundEffectsVolume(volume);
        SaveGameController.Instance.SaveGameData.SoundEffectsVolume = volume;
    }

    public void SwitchVibrate()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);
        // Copies the toggle's new state into the save data, and SetupVibrate writes the same value
        // back, so the toggle itself does not change.
        SaveGameController.Instance.SaveGameData.VibrateEnabled = _vibrateToggle.isOn;
        SetupVibrate();
    }

    public void SwitchTutorial()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);
        SaveGameController.Instance.SaveGameData.TutorialEnabled = _tutorialToggle.isOn;
        SetupTutorial();
    }

    public void ConfirmResetGame()
    {
        // Passes the reset to the confirm dialog rather than resetting here.
        _uiConfirm.ResetGame();
    }

    public void RestoreIAP()
    {
        IAPController.Instance.RestorePurchases();
    }

    /// <summary>
    /// Called from Start and public, so it can reapply every saved setting and refresh the coin and
    /// score displays at any time.
    /// </summary>
    public void UpdateGameUI()
    {
        SetupBackgroundMusic();
        SetupSoundEffects();
        SetupVibrate();
        SetupTutorial();
        _uiViewCoin.UpdateCoinText(0f);
        _uiViewScore.UpdateScoreText(0f);
    }

    void SetupBackgroundMusic()
    {
        AudioController.Instance.SetBackgroundMusicVolume(SaveGameController.Instance.SaveGameData.BackgroundMusicVolume);
        _backgroundMusicSlider.value = SaveGameController.Instance.SaveGameData.BackgroundMusicVolume;
    }

    void SetupSoundEffects()
    {
        AudioController.Instance.SetSoundEffectsVolume(SaveGameController.Instance.SaveGameData.SoundEffectsVolume);
        _soundEffectsSlider.value = SaveGameController.Instance.SaveGameData.SoundEffectsVolume;
    }

    void SetupVibrate()
    {
        _vibrateToggle.isOn = SaveGameController.Instance.SaveGameData.VibrateEnabled;
    }

    void SetupTutorial()
    {
        _tutorialToggle.isOn = SaveGameController.Instance.SaveGameData.TutorialEnabled;
    }


    public void GodMode()
    {

    }
}
