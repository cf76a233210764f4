/*
 * Credits screen: Display and Hide work with UIController's stack and background handling, and two
 * button handlers log an analytics event, play the click sound and open external pages.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UICredits : MonoBehaviour
{
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();        
    }

    private void Start()
    {
        
    }

    /// <summary>
    /// Pushes Credits so UIController's back and rate-game routing see it as active, and logs an
    /// analytics event on every visit.
    /// </summary>
    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground) { _uiAnimator.DisplayBackgroundAnimation(); }

        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Credits);

        UnityAnalyticsController.Instance.TriggerEvent("UICredits");
    }

    public void Hide(bool hideUIBackground)
    {
        // With false the shared background is reparented under the screen in _previousUI instead
        // of animating out.
        if (hideUIBackground) { _uiAnimator.HideBackgroundAnimation(); }
        else { _uiController.SetUIBackgroundToPreviousUI(); }

        _uiAnimator.HideAnimation();
        _uiController.PopUI();
    }

    #region UI Button Actions

    public void IxdetroGames()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        UnityAnalyticsController.Instance.TriggerEvent("UIButtonIxdetroGamesStore");

        // The Windows editor and Windows Store players open the same page as Android, iPhone opens
        // its own, and any other platform opens nothing.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/us/developer/sample-studio/id0000000000?mt=8");
        }
        else if (Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
        }
    }

    public void IxdetroGamesFacebook()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        UnityAnalyticsController.Instance.TriggerEvent("UIButtonIxdetroGamesFacebook"); 

        Application.OpenURL("https://www.facebook.com/pg/Sample-Studio-000000000000000/about/");
    }

    #endregion
}
