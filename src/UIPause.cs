/*
 * Pause screen that stops the game while it is shown, resumes it on Hide, and can be switched off
 * entirely.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIPause : MonoBehaviour
{
    UIController _uiController;
    UIAnimator _uiAnimator;

    [SerializeField] bool _pauseEnabled = true;
    public bool PauseEnabled { get => _pauseEnabled; private set => _pauseEnabled = value; }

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
        // With pause disabled through SetPause or the inspector, Display does nothing: no push, no
        // pause and no ad request.
        if (!_pauseEnabled)
        {
            return;
        }

        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Pause);

        GameController.Instance.PauseGame();

        // Uses the pause to check the connection and request ads.
        AdController.Instance.CheckInternetConnectionAndRequest();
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
    }

    public void SetPause(bool state)
    {
        _pauseEnabled = state;
    }
}
