/*
 * Draws a ripple on a button press: a circle image jumps to the touch point, scales from 0 to 1
 * and fades from opaque to transparent over half a second. Every tween uses unscaled time, so the
 * effect also plays while the game is paused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(Button))]
public class UIButtonAndroidNativeAnimation : MonoBehaviour, IPointerDownHandler
{
    private float _animationDuration = 0.5f;

    Button _button;

    [SerializeField] private Color _pressedColor;
    [SerializeField] private Image _circleImage;
    private RectTransform _circleRectTransform;

    /// SCRIPT

    private void Awake()
    {
        _button = GetComponent<Button>();
        _circleRectTransform = _circleImage.GetComponent<RectTransform>();
    }

    private void Start()
    {
        // Zero-duration tweens act as immediate sets, hiding the circle at the anchor origin
        // before any press.
        _circleRectTransform.DOAnchorPos(Vector2.zero, 0f, false).SetUpdate(true);
        _circleRectTransform.DOScale(0, 0f).SetUpdate(true);
        _circleImage.color = _pressedColor;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Non-interactable buttons show no ripple.
        if (!_button.interactable)
        {
            return;
        }

        // Converts the press position into the button's local space, relative to its pivot, and
        // the circle is moved there.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_button.GetComponent<RectTransform>(), eventData.position, null, out Vector2 localPoint);

        _circleRectTransform.DOAnchorPos(localPoint, 0f, false)
            .SetUpdate(true);
        _circleRectTransform.DOScale(0, 0f)
            .SetUpdate(true);
        // Alpha is reset to 1 with RGB kept, so each press restarts from fully opaque even if an
        // earlier fade is still running.
        _circleImage.DOColor(new Color(_circleImage.color.r, _circleImage.color.g, _circleImage.color.b, 1.0f), 0f)
            .SetUpdate(true);

        _circleRectTransform.DOScale(1.0f, _animationDuration)
            .SetUpdate(true);
        _circleImage.DOColor(new Color(_circleImage.color.r, _circleImage.color.g, _circleImage.color.b, 0.0f), _animationDuration)
        .SetUpdate(true);
    }
}
