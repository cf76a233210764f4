/*
 * Pulses a transform's local x and y scale out to a target and back with DOTween, timed by a
 * coroutine. Awake records the starting scale, StartAnimation launches the coroutine unless one is
 * already flagged as running, and StopAnimation halts it and clears the flag. Each cycle queues a
 * grow tween and a shrink tween delayed by one duration, then waits for both plus a gap before the
 * next cycle.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System.Collections;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Transform))]
public class TransformScaleAnimator : MonoBehaviour
{
    /// <summary>
    /// This field hides the inherited transform property and is only filled in Awake, so within
    /// this class it reads null before Awake runs.
    /// </summary>
    private Transform transform;

    /// <summary>
    /// Captured in Awake; every shrink tween returns here, and z is always kept from it, since the
    /// target only has x and y.
    /// </summary>
    private Vector3 _sourceScale;

    [SerializeField] private bool _animateOnStart;
    private bool _animating;
    private Coroutine _animationCoroutine;

    [SerializeField] private Vector2 _animationScale = new Vector2(1.0f, 1.0f);
    [SerializeField] private Ease _ease = Ease.OutSine;
    [Range(0.5f, 20.0f)] [SerializeField] private float _startDelay = 0.5f;
    [SerializeField] private float _duration = 0.2f;
    [SerializeField] private float _nextAnimationDelay = 1.0f;
    [SerializeField] private bool _repeat = true;

    /// SCRIPT

    private void Awake()
    {
        transform = base.transform;
        _sourceScale = transform.localScale;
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
        // Without this flag a second call would start a parallel coroutine whose tweens fight over
        // the same scale.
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

        // Stopping the coroutine does not kill tweens it already started, so a grow or shrink in
        // progress still plays out.
        StopCoroutine(_animationCoroutine);
        _animating = false;
    }
    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);

        // With _repeat false this plays exactly one pulse, skips the while loop and reaches
        // StopAnimation.
        if (!_repeat)
        {
            transform.DOScale(new Vector3(_animationScale.x, _animationScale.y, _sourceScale.z), _duration)
                .SetEase(_ease);

            // Delayed by _duration so it starts when the grow ends: with the default 0.2, grow
            // runs 0–0.2 s and shrink 0.2–0.4 s.
            transform.DOScale(new Vector3(_sourceScale.x, _sourceScale.y, _sourceScale.z), _duration)
                .SetEase(_ease)
                .SetDelay(_duration);

            yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
        }

        while (_repeat)
        {
            transform.DOScale(new Vector3(_animationScale.x, _animationScale.y, _sourceScale.z), _duration)
                .SetEase(_ease);

            transform.DOScale(new Vector3(_sourceScale.x, _sourceScale.y, _sourceScale.z), _duration)
                .SetEase(_ease)
                .SetDelay(_duration);

            // Waits for both tweens plus the gap, 0.2 * 2 + 1.0 = 1.4 s per cycle with defaults.
            yield return new WaitForSeconds((_duration * 2.0f) + _nextAnimationDelay);
        }

        StopAnimation();
    }
}
