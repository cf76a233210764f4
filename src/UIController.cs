/*
 * Drives screen changes for the menu system: the public UI methods check which screen is active
 * and call the matching panels' Display and Hide, and those panels report back through PushUI and
 * PopUI, so the top of _uiStack always matches _activeUI. Awake caches each panel found in the
 * scene and seeds the stack with Display, the state before any real screen is shown. Start then
 * opens the configured first screen. Escape routes through UIBackground and UIHide as a back
 * action. SetUIBackgroundToPreviousUI moves a shared background object under the screen that a
 * hide uncovers.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using System.Collections.Generic;

[DisallowMultipleComponent]
public class UIController : MonoBehaviour
{
    /// <summary>
    /// When set, Awake makes the canvas clip its children with a RectMask2D, adding one if missing
    /// or enabling the existing one.
    /// </summary>
    [SerializeField] private bool _enableRectMask;

    private UIViewCoin _uiViewCoin;
    private Canvas _uiCanvas;
    /// <summary>
    /// Shared backdrop: SetUIBackgroundToPreviousUI reparents it and
    /// RemoveUIBackgroundButtonListeners disables its Button.
    /// </summary>
    [SerializeField] private GameObject _uiBackgroundGO;
    /// <summary>
    /// Mirrors the top of _uiStack; PushUI and PopUI both rewrite it, and every display and hide
    /// method branches on it.
    /// </summary>
    [SerializeField, ReadOnly] private UIType _activeUI;
    /// <summary>
    /// Set only by PushUI, to the screen active before the push; PopUI leaves it alone, so after
    /// pushing X over Y it is Y and stays Y once X is popped.
    /// </summary>
    [SerializeField, ReadOnly] private UIType _previousUI;
    [SerializeField, ReadOnly] private UIType _previouslyUsedUI;
    [SerializeField] private FirstUIType _firstUI;

    [SerializeField] private bool _hideAllExceptFirstUIOnLaunch;
    /// <summary>
    /// Navigation history with Display at the bottom; PopUI peeks after popping, so popping the
    /// last entry would throw InvalidOperationException from Peek.
    /// </summary>
    Stack<UIType> _uiStack = new Stack<UIType>();

    private UIGame _uiGame;
    private UIMainMenu _uiMainMenu;
    private UIOptions _uiOptions;
    private UICredits _uiCredits;
    private UIShop _uiShop;
    private UIIAPShop _uiIapShop;
    private UIPause _uiPause;
    private UIGameContinue _uiGameContinue;
    private UIGameOver _uiGameOver;
    private UITutorial _uiTutorial;
    private UICountdown _uiCountdown;
    private UIRateGame _uiRateGame;
    private UIConfirm _uiConfirm;
    private UIInfo _uiInfo;

    public Canvas UICanvas
    {
        get { return this._uiCanvas; }
        private set { this._uiCanvas = value; }
    }

    public GameObject UIBackgroundGO
    {
        get { return this._uiBackgroundGO; }
        private set { this._uiBackgroundGO = value; }
    }

    public Stack<UIType> UIStack
    {
        get { return this._uiStack; }
        private set { this._uiStack = value; }
    }

    public UIType ActiveUI
    {
        get { return this._activeUI; }
        private set { this._activeUI = value; }
    }

    public UIType PreviousUI
    {
        get { return this._previousUI; }
        private set { this._previousUI = value; }
    }

    public UIType PreviouslyUsedUI
    {
        get { return this._previouslyUsedUI; }
        private set { this._previouslyUsedUI = value; }
    }

    private void Awake()
    {
        // Hiding runs before the caching below because HideAllUIExceptFirstUI looks up its panels
        // itself.
        HideAllUIExceptFirstUIOnLaunch();

        _uiCanvas = GetComponentInChildren<Canvas>();
        // The main camera is needed when the canvas renders in Screen Space - Camera or World
        // Space mode.
        _uiCanvas.worldCamera = Camera.main;
        _uiGame = FindObjectOfType<UIGame>();
        _uiMainMenu = FindObjectOfType<UIMainMenu>();
        _uiOptions = FindObjectOfType<UIOptions>();
        _uiCredits = FindObjectOfType<UICredits>();
        _uiShop = FindObjectOfType<UIShop>();
        _uiIapShop = FindObjectOfType<UIIAPShop>();
        _uiViewCoin = FindObjectOfType<UIViewCoin>();
        _uiPause = FindObjectOfType<UIPause>();
        _uiGameContinue = FindObjectOfType<UIGameContinue>();
        _uiGameOver = FindObjectOfType<UIGameOver>();
        _uiTutorial = FindObjectOfType<UITutorial>();
        _uiCountdown = FindObjectOfType<UICountdown>();
        _uiRateGame = FindObjectOfType<UIRateGame>();
        _uiConfirm = FindObjectOfType<UIConfirm>();
        _uiInfo = FindObjectOfType<UIInfo>();

        if (_enableRectMask)
        {
            if (_uiCanvas.GetComponent<RectMask2D>() == null)
            {
                _uiCanvas.gameObject.AddComponent<RectMask2D>();
            }
            else
            {
                _uiCanvas.GetComponent<RectMask2D>().enabled = true;
            }
        }

        // Base entry; UIGame, UIMainMenu and UIInfo treat an active Display as "nothing shown
        // yet".
        PushUI(UIType.Display);
    }

    private void Start()
    {
        // Start runs after every Awake in the scene, so the cached panels are ready to receive
        // calls.
        if (SaveGameController.Instance.Hacked)
        {
            _uiInfo.Hacked();
        }

        UnityAnalyticsController.Instance.TriggerEvent("GameLaunch");

        // With _firstUI set to Game, UIGame sees Display active and calls _uiGame.Display(false),
        // which pushes Game, leaving the stack as Display, Game.
        switch (_firstUI)
        {
            case FirstUIType.MainMenu:
                UIMainMenu();
                break;
            case FirstUIType.Game:
                UIGame();
                break;
        }
    }

    private void Update()
    {
        // Escape acts as back, except on iPhone players and while the save is flagged Hacked.
        if (Input.GetKeyDown(KeyCode.Escape))
        {                       
            if (Application.platform == RuntimePlatform.IPhonePlayer) { return; }

            if (SaveGameController.Instance.Hacked) { return; }

            UIBackground();
        }
    }    

    #region Hide All UI

    /// <summary>
    /// Odin inspector button, disabled during play mode; at runtime Awake reaches this through
    /// HideAllUIExceptFirstUIOnLaunch.
    /// </summary>
    [DisableInPlayMode]
    [Button("Hide All UI Except First UI", ButtonSizes.Small)]
    public void HideAllUIExceptFirstUI()
    {
        // Every UIAnimator goes to its hidden position first, then only the first screen's
        // animator moves back to its display position.
        HideAllUI();

        switch(_firstUI)
        {
            case FirstUIType.MainMenu:
                UIMainMenu uiMainMenu = FindObjectOfType<UIMainMenu>();
                UIAnimator uiAnimatorMainMenu = uiMainMenu.GetComponent<UIAnimator>();
                uiAnimatorMainMenu.SetDisplayPosition();
                break;
            case FirstUIType.Game:
                UIGame uiGame = FindObjectOfType<UIGame>();
                UIAnimator uiAnimatorGame = uiGame.GetComponent<UIAnimator>();
                uiAnimatorGame.SetDisplayPosition();
                break;
        }
    }

    public void HideAllUIExceptFirstUIOnLaunch()
    {
        if (!_hideAllExceptFirstUIOnLaunch) { return; }

        HideAllUIExceptFirstUI();
    }

    public void SetCanvasScalerReferenceResolution(int width, int height)
    {
        // ScaleWithScreenSize scales against the reference size; a match of 0.5 weighs width and
        // height equally, so a screen twice as wide as the reference and equally tall scales by
        // about 1.41.
        CanvasScaler canvasScaler = GetComponentInChildren<CanvasScaler>();
        canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        canvasScaler.referenceResolution = new Vector2(width, height);
        canvasScaler.matchWidthOrHeight = 0.5f;
    }

    [DisableInPlayMode]
    [Button("Hide All UI", ButtonSizes.Small)]
    private void HideAllUI()
    {
        // FindObjectsOfType covers every active UIAnimator at call time, not just the cached
        // panels.
        UIAnimator[] uiAnimators = FindObjectsOfType<UIAnimator>();
        for (int i = 0; i < uiAnimators.Length; i++)
        {
            uiAnimators[i].SetHidePosition();
        }
    }

    #endregion

    #region UI Stack

    /// <summary>
    /// The outgoing screen is saved in _previousUI before the push, so SetUIBackgroundToPreviousUI
    /// can later reattach the background beneath it.
    /// </summary>
    public void PushUI(UIType activeUI)
    {
        _previousUI = _activeUI;
        _uiStack.Push(activeUI);
        _activeUI = activeUI;
    }

    /// <summary>
    /// Example: popping Display, Game, Countdown leaves Display, Game, with _activeUI Game and
    /// _previouslyUsedUI Countdown; _previousUI is not changed.
    /// </summary>
    public void PopUI()
    {
        _previouslyUsedUI = _activeUI;
        _uiStack.Pop();
        _activeUI = _uiStack.Peek();
    }

    #endregion    

    #region UI Display

    /// <summary>
    /// Starts a round from whichever screen is active: the outgoing screen's Hide runs first, then
    /// _uiGame.Display pushes Game. Overlays (GameContinue, GameOver) are hidden with true and
    /// MainMenu with false.
    /// </summary>
    public void UIGame()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);
        // Each round may offer its continue once.
        _uiGameContinue.GameContinueReset();

        if (_activeUI == UIType.Display) { _uiGame.Display(false); }
        else if (_activeUI == UIType.MainMenu) { _uiMainMenu.Hide(false); _uiGame.Display(false); }
        else if (_activeUI == UIType.GameContinue) { _uiGameContinue.Hide(true); _uiGame.Display(false); }
        else if (_activeUI == UIType.GameOver) { _uiGameOver.Hide(true); _uiGame.Display(false); }              
        else { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    /// <summary>
    /// From Pause or GameOver, two levels are unwound, first the overlay and then the game screen,
    /// before the menu is shown and the coin text is refreshed with 0.5.
    /// </summary>
    public void UIMainMenu()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        // Info is left out of the final check, so calling this while Info is active changes
        // nothing and logs nothing.
        if (_activeUI == UIType.Display) { _uiMainMenu.Display(false); }
        else if (_activeUI == UIType.Options) { _uiOptions.Hide(false); _uiMainMenu.Display(false); }
        else if (_activeUI == UIType.Pause) { _uiPause.Hide(true); _uiGame.Hide(false); _uiMainMenu.Display(false); _uiViewCoin.UpdateCoinText(0.5f); }
        else if (_activeUI == UIType.GameOver) { _uiGameOver.Hide(true); _uiGame.Hide(false); _uiMainMenu.Display(false); _uiViewCoin.UpdateCoinText(0.5f); }        
        else if (_activeUI != UIType.Info) { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    public void UIOptions()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        // Options, like Credits and Shop below, opens only from MainMenu: the menu is hidden with
        // false and the new screen is displayed with false.
        if (_activeUI == UIType.MainMenu) { _uiMainMenu.Hide(false); _uiOptions.Display(false); }        
        else { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    public void UICredits()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        if (_activeUI == UIType.MainMenu) { _uiMainMenu.Hide(false); _uiCredits.Display(false); }        
        else { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    public void UIShop()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        if (_activeUI == UIType.MainMenu) { _uiMainMenu.Hide(false); _uiShop.Display(false); }        
        else { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    public void UIIAPShop()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        if (_activeUI == UIType.Shop) { _uiShop.Hide(false); _uiIapShop.Display(false); }
        else { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    [HideInEditorMode]
    [Button("Display UI Pause", ButtonSizes.Small)]
    public void UIPause()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        // Pause, GameContinue and GameOver open only over Game and pass true to bring their own
        // background animation, while Game stays on the stack beneath them.
        if (_activeUI == UIType.Game) { _uiPause.Display(true); }
        else { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    [HideInEditorMode]
    [Button("Display UI Game Continue", ButtonSizes.Small)]
    public void UIGameContinue()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        if (_activeUI == UIType.Game) { _uiGameContinue.Display(true); }
        else { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    [HideInEditorMode]
    [Button("Display UI Game Over", ButtonSizes.Small)]
    public void UIGameOver()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        if (_activeUI == UIType.Game) { _uiGameOver.Display(true); }
        else { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    public void UITutorial()
    {
        // Tutorial and Countdown play no click sound here.
        if (_activeUI == UIType.Game) { _uiTutorial.Display(true); }
        else { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    public void UICountdown()
    {
        if (_activeUI == UIType.Game) { _uiCountdown.Display(false); }
        else { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    public void UIRateGame()
    {
        if (_activeUI == UIType.MainMenu) { _uiRateGame.Display(true); }
        else if (_activeUI == UIType.Credits) { _uiRateGame.Display(true); }
        else if (_activeUI == UIType.GameOver) { _uiRateGame.Display(true); }
        else { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    public void UIConfirm()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        if (_activeUI == UIType.Game) { _uiConfirm.Display(true); }
        else if (_activeUI == UIType.MainMenu) { _uiConfirm.Display(true); }
        else if (_activeUI == UIType.Options) { _uiConfirm.Display(true); }
        else if (_activeUI == UIType.Credits) { _uiConfirm.Display(true); }
        else if (_activeUI == UIType.Shop) { _uiConfirm.Display(true); }
        else { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    public void UIInfo()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        // Info opens over most screens. Over Confirm it does nothing silently, and over Pause,
        // GameContinue, Tutorial, Countdown, RateGame or Info it only logs.
        if (_activeUI == UIType.Display) { _uiInfo.Display(true); }
        else if (_activeUI == UIType.Game) { _uiInfo.Display(true); }
        else if (_activeUI == UIType.MainMenu) { _uiInfo.Display(true); }
        else if (_activeUI == UIType.Options) { _uiInfo.Display(true); }
        else if (_activeUI == UIType.Credits) { _uiInfo.Display(true); }
        else if (_activeUI == UIType.Shop) { _uiInfo.Display(true); }
        else if (_activeUI == UIType.IAPShop) { _uiInfo.Display(true); }
        else if (_activeUI == UIType.GameOver) { _uiInfo.Display(true); }
        else if (_activeUI != UIType.Confirm) { Debug.Log("The display for this UI is not implemented yet..."); }
    }

    #endregion

    #region UI Hide

    /// <summary>
    /// Escape's back action: Pause, GameContinue, GameOver, Tutorial, Countdown and RateGame ignore
    /// it and stay open; any other screen goes on to UIHide.
    /// </summary>
    public void UIBackground()
    {
        if (_activeUI == UIType.Pause || _activeUI == UIType.GameContinue || _activeUI == UIType.GameOver
            || _activeUI == UIType.Tutorial || _activeUI == UIType.Countdown || _activeUI == UIType.RateGame) {
            return;
        }

        UIHide();
    }

    /// <summary>
    /// Maps the active screen to its back step. Game opens Pause instead of leaving, and MainMenu
    /// hands off to the confirm panel's quit. Submenus return to MainMenu, and IAPShop returns to
    /// Shop. Pause closes and asks for a gameplay countdown, which does nothing if countdowns are
    /// off. GameOver starts a new round through UIGame.
    /// </summary>
    public void UIHide()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        // For RateGame, Confirm and Info the hide depends on _previousUI. If the screen beneath is
        // Pause, GameOver, Tutorial or one of the other two dialogs, all of which this controller
        // displays with true, the panel hides with false. Otherwise it hides with true.
        if (_activeUI == UIType.Game) { _uiPause.Display(true); }
        else if (_activeUI == UIType.MainMenu) { _uiConfirm.QuitApplication(); }
        else if (_activeUI == UIType.Options) { _uiOptions.Hide(false); _uiMainMenu.Display(false); }
        else if (_activeUI == UIType.Credits) { _uiCredits.Hide(false); _uiMainMenu.Display(false); }
        else if (_activeUI == UIType.Shop) { _uiShop.Hide(false); _uiMainMenu.Display(false); }
        else if (_activeUI == UIType.IAPShop) { _uiIapShop.Hide(false); _uiShop.Display(false); }
        else if (_activeUI == UIType.Pause) { _uiPause.Hide(true); _uiCountdown.CountdownGamePlay(); }
        else if (_activeUI == UIType.GameContinue) { _uiGameContinue.Hide(true); }
        else if (_activeUI == UIType.GameOver) { UIGame(); }
        else if (_activeUI == UIType.Tutorial) { _uiTutorial.Hide(true); }
        else if (_activeUI == UIType.Countdown) { _uiCountdown.Hide(false); }
        else if (_activeUI == UIType.RateGame) { if (_previousUI == UIType.Pause || _previousUI == UIType.GameOver || _previousUI == UIType.Tutorial || _previousUI == UIType.Confirm || _previousUI == UIType.Info) {_uiRateGame.Hide(false); } else { _uiRateGame.Hide(true); } }
        else if (_activeUI == UIType.Confirm) { if (_previousUI == UIType.Pause || _previousUI == UIType.GameOver || _previousUI == UIType.Tutorial || _previousUI == UIType.RateGame || _previousUI == UIType.Info) { _uiConfirm.Hide(false); } else { _uiConfirm.Hide(true); } }
        else if (_activeUI == UIType.Info) { if (_previousUI == UIType.Pause || _previousUI == UIType.GameOver || _previousUI == UIType.Tutorial || _previousUI == UIType.RateGame || _previousUI == UIType.Confirm) { _uiInfo.Hide(false); } else { _uiInfo.Hide(true); } }
        else { Debug.Log("The hide for this UI is not implemented yet..."); }
    }

    #endregion

    #region UI Background

    /// <summary>
    /// Disables the Button component so the background stops reacting to clicks; its listeners stay
    /// registered.
    /// </summary>
    public void RemoveUIBackgroundButtonListeners()
    {
        _uiBackgroundGO.GetComponent<Button>().enabled = false;
    }

    /// <summary>
    /// Shown panels call this from Hide(false). Example: after Game is pushed over Display and
    /// Countdown over Game, _previousUI is Game, so the background moves under the game panel.
    /// </summary>
    public void SetUIBackgroundToPreviousUI()
    {
        // Display has no panel, so the background stays where it is.
        if (_previousUI == UIType.Display) { return; }

        Transform uiBackgroundParent = null;

        if (_previousUI == UIType.Game) { uiBackgroundParent = _uiGame.transform; }
        else if (_previousUI == UIType.MainMenu) { uiBackgroundParent = _uiMainMenu.transform; }
        else if (_previousUI == UIType.Options) { uiBackgroundParent = _uiOptions.transform; }
        else if (_previousUI == UIType.Credits) { uiBackgroundParent = _uiCredits.transform; }
        else if (_previousUI == UIType.Shop) { uiBackgroundParent = _uiShop.transform; }
        else if (_previousUI == UIType.IAPShop) { uiBackgroundParent = _uiIapShop.transform; }
        else if (_previousUI == UIType.Pause) { uiBackgroundParent = _uiPause.transform; }
        else if (_previousUI == UIType.GameContinue) { uiBackgroundParent = _uiGameContinue.transform; }
        else if (_previousUI == UIType.GameOver) { uiBackgroundParent = _uiGameOver.transform; }
        else if (_previousUI == UIType.Tutorial) { uiBackgroundParent = _uiTutorial.transform; }
        else if (_previousUI == UIType.Countdown) { uiBackgroundParent = _uiCountdown.transform; }
        else if (_previousUI == UIType.RateGame) { uiBackgroundParent = _uiRateGame.transform; }
        else if (_previousUI == UIType.Confirm) { uiBackgroundParent = _uiConfirm.transform; }
        else if (_previousUI == UIType.Info) { uiBackgroundParent = _uiInfo.transform; }
        else { Debug.Log("The UI background previous UI is not implemented yet..."); }

        _uiBackgroundGO.transform.SetParent(uiBackgroundParent);
        // The first child is drawn first in a UI hierarchy, which puts the background behind the
        // panel's own contents.
        _uiBackgroundGO.transform.SetAsFirstSibling();
    }

    #endregion

    /// <summary>
    /// Screen identifiers kept on _uiStack; Display is the base entry and has no panel of its own.
    /// </summary>
    public enum UIType
    {
        Display,
        Game,
        MainMenu,
        Options,
        Credits,
        Shop,
        IAPShop,
        Pause,
        GameContinue,
        GameOver,
        Tutorial,
        Countdown,
        RateGame,
        Confirm,
        Info
    }

    /// <summary>
    /// Inspector choice of opening screen, read by Start and HideAllUIExceptFirstUI.
    /// </summary>
    enum FirstUIType
    {
        MainMenu,
        Game
    }
}
