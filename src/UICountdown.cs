/*
 * Pauses play for a short on-screen count before gameplay resumes. Display pushes Countdown,
 * pauses the game and starts a realtime timer that writes each remaining second. The timer then
 * calls UIController.UIHide, whose Countdown branch calls Hide(false) to pop the stack and resume.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using TMPro;
using System.Collections;

[DisallowMultipleComponent]
public class UICountdown : MonoBehaviour
{
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    [SerializeField, ShowIf("_countdownEnabled", true)] private TextMeshProUGUI _countdownText;
    [SerializeField, ShowIf("_countdownEnabled", true)] private int _seconds;

    /// <summary>
    /// Master switch: CountdownAnywhere checks only this, while CountdownGamePlay also needs
    /// _countdownEnabledOnGameplay.
    /// </summary>
    [SerializeField] private bool _countdownEnabled = true;
    [SerializeField, ShowIf("_countdownEnabled", true)] private bool _countdownEnabledOnGameplay = true;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();        
    }

    private void Start()
    {
                      
    }

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground) { _uiAnimator.DisplayBackgroundAnimation(); }

        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Countdown);

        GameController.Instance.PauseGame();
        StartCoroutine(CountdownTimer());
    }

    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground) { _uiAnimator.HideBackgroundAnimation(); }
        else { _uiController.SetUIBackgroundToPreviousUI(); }

        _uiAnimator.HideAnimation();
        _uiController.PopUI();

        GameController.Instance.ResumeGame();
    }

    public void CountdownGamePlay()
    {
        if (!_countdownEnabled || !_countdownEnabledOnGameplay) { return; }

        _uiController.UICountdown();
    }

    public void CountdownAnywhere()
    {
        if (!_countdownEnabled) { return; }

        _uiController.UICountdown();
    }

    IEnumerator CountdownTimer()
    {
        // WaitForSecondsRealtime keeps ticking while the game is paused. With _seconds at 3 the
        // text shows 3, 2, 1 for a second each; at 0 or below the loop is skipped and UIHide runs
        // at once.
        for (int i = _seconds; i > 0; i--)
        {
            _countdownText.text = i.ToString();
            yield return new WaitForSecondsRealtime(1f);
        }

        _uiController.UIHide();
    }
}
