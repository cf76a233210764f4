/*
 * Slides or scales a UI panel on and off screen with DOTween, and moves a shared dim background
 * behind it. Awake caches the UIController's background object and this object's first child as
 * the panel. DisplayAnimation and HideAnimation run the entry and exit chosen in the inspector.
 * The background methods reparent and fade that shared object. The two inspector buttons place the
 * panel in edit mode only.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Sirenix.OdinInspector;

[DisallowMultipleComponent]
public class UIAnimator : MonoBehaviour
{
    /// <summary>
    /// Found in Awake, which fails with a null reference if no UIController exists in the scene.
    /// </summary>
    private UIController _uiController;

    private enum DisplayAnimationType
    {
        TopToCenter,
        RightToCenter,
        BottomToCenter,
        LeftToCenter,
        ScaleSmallToNormalAtCenter,
        ScaleBigToNormalAtCenter
    }
    [SerializeField]
    private DisplayAnimationType _displayAnimation = DisplayAnimationType.TopToCenter;
    
    private enum HideAnimationType
    {
        CenterToTop,
        CenterToRight,
        CenterToBottom,
        CenterToLeft,
        ScaleNormalToSmallAtCenter,
        ScaleNormalToBigAtCenter
    }
    [SerializeField]
    private HideAnimationType _hideAnimation = HideAnimationType.CenterToTop;

    private RectTransform _backgroundRectTransform;
    private RectTransform _uiRectTransform;
    private Image _backgroundImage;
    private Button _backgroundButton;

    [SerializeField]
    private Ease _displayEase = Ease.OutBack;
    [SerializeField]
    private Ease _hideEase = Ease.OutBack;
    /// <summary>
    /// The Range attributes only limit the inspector slider, so display time stays between 0 and
    /// 0.14 seconds and hide time between 0 and 0.09.
    /// </summary>
    [Range(0f, 0.14f)]
    [SerializeField]
    private float _displayDuration = 0.14f;
    [Range(0f, 0.09f)]
    [SerializeField]
    private float _hideDuration = 0.09f;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();

        _backgroundRectTransform = _uiController.UIBackgroundGO.GetComponent<RectTransform>();
        _backgroundImage = _backgroundRectTransform.GetComponent<Image>();
        _backgroundButton = _backgroundRectTransform.GetComponent<Button>();

        // The panel is cached here because the background is later reparented under this object as
        // its first sibling, and after that GetChild(0) would return the background.
        _uiRectTransform = transform.GetChild(0).GetComponent<RectTransform>();
    }

    private void Start()
    {

    }

    public void DisplayAnimation()
    {
        // Scale is reset first so a panel last hidden by a scale-out reappears at full size before
        // a slide.
        _uiRectTransform.localScale = Vector3Extension.one;

        if (_displayAnimation == DisplayAnimationType.TopToCenter)
        {
            // A zero-duration tween places the panel 1000 units above its anchor, then the second
            // tween brings it to the anchor over _displayDuration. SetUpdate(true) makes both run
            // independently of Time.timeScale, so they still play while the game is paused. The
            // other slide cases follow the same pattern from the right, bottom and left.
            _uiRectTransform.DOAnchorPos3D(new Vector2(0, 1000), 0f).SetEase(_hideEase).SetUpdate(true);
            _uiRectTransform.DOAnchorPos3D(new Vector2(0, 0), _displayDuration).SetEase(_displayEase).SetUpdate(true);
        }
        else if (_displayAnimation == DisplayAnimationType.RightToCenter)
        {
            _uiRectTransform.DOAnchorPos3D(new Vector2(1000, 0), 0f).SetEase(_hideEase).SetUpdate(true);
            _uiRectTransform.DOAnchorPos3D(new Vector2(0, 0), _displayDuration).SetEase(_displayEase).SetUpdate(true);
        }
        else if (_displayAnimation == DisplayAnimationType.BottomToCenter)
        {
            _uiRectTransform.DOAnchorPos3D(new Vector2(0, -1000), 0f).SetEase(_hideEase).SetUpdate(true);
            _uiRectTransform.DOAnchorPos3D(new Vector2(0, 0), _displayDuration).SetEase(_displayEase).SetUpdate(true);
        }
        else if (_displayAnimation == DisplayAnimationType.LeftToCenter)
        {
            _uiRectTransform.DOAnchorPos3D(new Vector2(-1000, 0), 0f).SetEase(_hideEase).SetUpdate(true);
            _uiRectTransform.DOAnchorPos3D(new Vector2(0, 0), _displayDuration).SetEase(_displayEase).SetUpdate(true);
        }
        else if (_displayAnimation == DisplayAnimationType.ScaleSmallToNormalAtCenter)
        {
            // Scale entries first snap the panel to the anchor and then grow it from zero. The
            // other scale entry shrinks it from double width and height instead, keeping z at 1.
            _uiRectTransform.anchoredPosition3D = new Vector2(0, 0);
            _uiRectTransform.localScale = Vector3Extension.zero;
            // The entry uses _hideEase here, not _displayEase.
            _uiRectTransform.DOScale(Vector3Extension.one, _displayDuration).SetEase(_hideEase).SetUpdate(true);
        }
        else if (_displayAnimation == DisplayAnimationType.ScaleBigToNormalAtCenter)
        {
            _uiRectTransform.anchoredPosition3D = new Vector2(0, 0);
            _uiRectTransform.localScale = new Vector3(2, 2, 1);
            _uiRectTransform.DOScale(Vector3Extension.one, _displayDuration).SetEase(_hideEase).SetUpdate(true);
        }
    }

    public void HideAnimation()
    {
        // Each slide exit moves the panel 1000 units off its anchor in one direction. No position
        // is reset first, so the panel starts from wherever it currently sits.
        if (_hideAnimation == HideAnimationType.CenterToTop)
        {
            _uiRectTransform.DOAnchorPos3D(new Vector2(0, 1000), _hideDuration).SetEase(_hideEase).SetUpdate(true);
        }
        else if (_hideAnimation == HideAnimationType.CenterToRight)
        {
            _uiRectTransform.DOAnchorPos3D(new Vector2(1000, 0), _hideDuration).SetEase(_hideEase).SetUpdate(true);
        }
        else if (_hideAnimation == HideAnimationType.CenterToBottom)
        {
            _uiRectTransform.DOAnchorPos3D(new Vector2(0, -1000), _hideDuration).SetEase(_hideEase).SetUpdate(true);
        }
        else if (_hideAnimation == HideAnimationType.CenterToLeft)
        {
            _uiRectTransform.DOAnchorPos3D(new Vector2(-1000, 0), _hideDuration).SetEase(_hideEase).SetUpdate(true);
        }
        else if (_hideAnimation == HideAnimationType.ScaleNormalToSmallAtCenter)
        {
            _uiRectTransform.DOScale(Vector3Extension.zero, _hideDuration).SetEase(_hideEase).SetUpdate(true);
        }
        else if (_hideAnimation == HideAnimationType.ScaleNormalToBigAtCenter)
        {
            // The panel grows to double size over _hideDuration. A zero-duration tween delayed by
            // the same time then collapses it to zero, so it vanishes as soon as the growth ends.
            _uiRectTransform.DOScale(new Vector3(2, 2, 1), _hideDuration).SetEase(_hideEase).SetUpdate(true);
            _uiRectTransform.DOScale(Vector3Extension.zero, 0f).SetEase(_hideEase).SetDelay(_hideDuration).SetUpdate(true);
        }
    }

    public void DisplayBackgroundAnimation()
    {
        // Making the background the first sibling of this object draws it before the panel, so it
        // sits behind the panel and above earlier UI.
        _backgroundRectTransform.SetParent(transform);
        _backgroundRectTransform.SetAsFirstSibling();
        _backgroundButton.interactable = true;
        _backgroundRectTransform.anchoredPosition = new Vector2(0, 0);
        // The image alpha fades linearly to 0.8 over 0.1 seconds in unscaled time.
        _backgroundImage.DOFade(0.8f, 0.1f).SetEase(Ease.Linear).SetUpdate(true);
    }

    public void HideBackgroundAnimation()
    {
        _backgroundButton.interactable = false;
        // No fade back is started. The background only stops taking clicks and is moved 1000 units
        // below its anchor.
        _backgroundRectTransform.anchoredPosition = new Vector2(0, -1000);
    }

    /// <summary>
    /// DisableInPlayMode limits this button to edit mode. Each method re-reads child 0 itself
    /// because Awake has not run in the editor.
    /// </summary>
    [DisableInPlayMode]
    [Button("Set Display Position", ButtonSizes.Small)]
    public void SetDisplayPosition()
    {
        _uiRectTransform = transform.GetChild(0).GetComponent<RectTransform>();

        _uiRectTransform.anchoredPosition3D = new Vector2(0, 0);
    }

    [DisableInPlayMode]
    [Button("Set Hide Position", ButtonSizes.Small)]
    public void SetHidePosition()
    {
        _uiRectTransform = transform.GetChild(0).GetComponent<RectTransform>();

        _uiRectTransform.anchoredPosition = new Vector2(0, -1000);
    }
}
