/*
 * Flashes an Image's colour to a target and back in a coroutine-timed DOTween loop. Awake stores
 * the original colour, StartAnimation starts one coroutine at a time and StopAnimation halts it.
 * Each cycle tweens to _animationColor, then back to the source colour after a delay of one
 * duration, then waits for both plus a gap. StopRepeating clears _repeat, so a running loop exits
 * after its current wait and calls StopAnimation.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class UIImageColorAnimator : MonoBehaviour
{
    private Image _image;

    /// <summary>
    /// Read in Awake; every cycle tweens back to it, so a colour set on the image later is undone
    /// by the next flash.
    /// </summary>
    private Color _sourceColor;

    [SerializeField] private bool _animateOnStart;
    private bool _animating;
    private Coroutine _animationCoroutine;

    [SerializeField] private Color _animationColor = ColorExtension.Red;
    [SerializeField] private Ease _ease = Ease.OutCubic;
    [Range(0.5f, 20.0f)] [SerializeField] private float _startDelay = 0.5f;
    [SerializeField] private float _duration = 0.2f;
    [SerializeField] private float _nextAnimationDelay = 1.0f;
    [SerializeField] private bool _repeat = true;

    /// SCRIPT

    private void Awake()
    {
        _image = GetComponent<Image>();
        _sourceColor = _image.color;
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
        // Keeps a second coroutine from running alongside the first.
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
    /// The while loop sees this only at its next check, so the current flash and wait finish first;
    /// a later StartAnimation then plays a single flash.
    /// </summary>
    public void StopRepeating() { _repeat = false; }
    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);

        if (!_repeat)
        {
            _image.DOColor(_animationColor, _duration)
                .SetEase(_ease);

            _image.DOColor(_sourceColor, _duration)
                .SetEase(_ease)
                .SetDelay(_duration);

            yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
        }

        while (_repeat)
        {
            _image.DOColor(_animationColor, _duration)
                .SetEase(_ease);

            _image.DOColor(_sourceColor, _duration)
                .SetEase(_ease)
                .SetDelay(_duration);

            // With defaults, 0.2 * 2 + 1.0 = 1.4 s between cycle starts.
            yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
        }

        // Reached once _repeat is false; clearing _animating here lets StartAnimation run again.
        StopAnimation();
    }

}
