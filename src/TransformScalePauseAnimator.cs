/*
 * Loops a transform's x and y scale up to a target and back without end, starting in Start. The
 * DOTween sequence runs on unscaled time, so it keeps going while Time.timeScale is zero.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
public class TransformScalePauseAnimator : MonoBehaviour
{
    private Transform transform;

    private Vector3 _sourceScale;

    [DisableInPlayMode]
    [SerializeField] private Vector2 _animationScale = new Vector2(1.2f, 1.2f);
    [DisableInPlayMode]
    [SerializeField] private Ease _ease = Ease.Linear;
    [DisableInPlayMode]
    [SerializeField] private float _duration = 0.5f;

    /// SCRIPT

    private void Awake()
    {
        transform = base.transform;
        _sourceScale = transform.localScale;
    }

    private void Start()
    {
        Sequence sequence = DOTween.Sequence();

        // Append returns the sequence, so the chained SetEase and SetUpdate apply to the whole
        // sequence rather than to this one tween.
        sequence.Append(transform.DOScale(new Vector3(_animationScale.x, _animationScale.y, _sourceScale.z), _duration))
        .SetEase(_ease)
        .SetUpdate(true);

        sequence.Append(transform.DOScale(_sourceScale, _duration))
        .SetEase(_ease)
        .SetUpdate(true);

        // A loop count of -1 restarts the sequence forever; nothing in this class kills it.
        sequence.SetLoops(-1);
    }
}
