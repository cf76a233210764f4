/*
 * Swaps an Image's sprite to an alternate one and back on a timed loop driven by a coroutine.
 * DOTween colour tweens to white act as timers: their OnComplete callbacks set the alternate
 * sprite after one duration and restore the sprite captured in Awake after two. StartAnimation
 * allows one coroutine at a time, StopAnimation halts it, and StopRepeating lets a running loop
 * finish its current cycle and then stop.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class UIImageSpriteAnimator : MonoBehaviour
{
    private Image _image;
    private Sprite _sourceSprite;

    [SerializeField] private Sprite _animationSprite;
    [SerializeField] private bool _animateOnStart;
    private bool _animating;
    private Coroutine _animationCoroutine;

    [SerializeField] private Ease _ease = Ease.OutCubic;
    [Range(0.5f, 20.0f)] [SerializeField] private float _startDelay = 0.5f;
    [SerializeField] private float _duration = 0.2f;
    [SerializeField] private float _nextAnimationDelay = 1.0f;
    [SerializeField] private bool _repeat = true;

    /// SCRIPT

    private void Awake()
    {
        _image = GetComponent<Image>();
        _sourceSprite = _image.sprite;
    }

    private void Start()
    {
        if (_animateOnStart)
        {
            StartAnimation();
        }
    }

    [Button("Start Animation")]
    [DisableInEditorMode]
    public void StartAnimation()
    {
        if (_animating)
        {
            return;
        }

        _animationCoroutine = StartCoroutine(Animation());
        _animating = true;
    }
    [Button("Stop Animation")]
    [DisableInEditorMode]
    public void StopAnimation()
    {
        if (_animationCoroutine == null)
        {
            return;
        }

        StopCoroutine(_animationCoroutine);
        _animating = false;
    }
    /// <summary>
    /// Only the while condition reads this, so the cycle already under way completes before the
    /// loop ends.
    /// </summary>
    public void StopRepeating() { _repeat = false; }

    /// <summary>
    /// OnComplete targets; the tweens are not tied to the coroutine, so these still fire if it is
    /// stopped mid-cycle.
    /// </summary>
    private void AnimationSprite() { _image.sprite = _animationSprite; }
    private void SourceSprite() { _image.sprite = _sourceSprite; }
    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);

        if (!_repeat)
        {
            // Tweening to white also forces the image colour to white; the sprite swap itself
            // happens in OnComplete at _duration.
            _image.DOColor(Color.white, _duration)
                .SetEase(_ease)
                .OnComplete(AnimationSprite);

            // Delay plus duration puts the original sprite back at twice the duration, 0.4 s with
            // the default 0.2.
            _image.DOColor(Color.white, _duration)
                .SetEase(_ease)
                .OnComplete(SourceSprite)
                .SetDelay(_duration);

            yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
        }

        while (_repeat)
        {
            _image.DOColor(Color.white, _duration)
                .SetEase(_ease)
                .OnComplete(AnimationSprite);

            _image.DOColor(Color.white, _duration)
                .SetEase(_ease)
                .OnComplete(SourceSprite)
                .SetDelay(_duration);

            // The next swap begins after both tweens and the gap, 0.4 + 1.0 = 1.4 s with defaults.
            yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
        }

        StopAnimation();
    }
}
