/*
 * Plays a short DOTween rise, slight enlarge and fade on a TextMeshPro label, then gives its game
 * object back to the shared text pool. StartAnimationAndPool stores the chosen style and starts
 * the coroutine that reads it; StopAnimation cancels that coroutine.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(TextMeshProUGUI))]
public class UITextMiscAnimateAndPool : MonoBehaviour
{
    #region Enum
    public enum AnimationType { PositionToUp, PositionToRandomUp }
    #endregion

    #region Private Fields
    private RectTransform _rectTransform;
    private TextMeshProUGUI _text;
    private AnimationType _animation;
    private Coroutine _coroutine;
    #endregion

    #region Mono Behaviour Methods

    /// <summary>
    /// Cached here because the coroutine tweens both components on every run.
    /// </summary>
    private void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        _text = GetComponent<TextMeshProUGUI>();
    }

    private void Start()
    {

    }
    #endregion

    #region Public Methods
    public void StartAnimationAndPool(AnimationType animationType)
    {
        _animation = animationType;
        _coroutine = StartCoroutine(AnimateAndPool());
    }

    public void StopAnimation()
    {
        if (_coroutine == null)
            return;
        // The object is then not returned to the pool, and tweens already started keep running.
        StopCoroutine(_coroutine);
    }
    #endregion

    #region Private Methods
    private IEnumerator AnimateAndPool()
    {
        float waitTillComplete = 1f;
        if (_animation == AnimationType.PositionToUp)
        {
            // Moves 30 units up from where it is, e.g. y 50 to 80, keeping x.
            _rectTransform.DOAnchorPos3D(new Vector2(_rectTransform.anchoredPosition3D.x, _rectTransform.anchoredPosition3D.y + 30f), 1f);
            _rectTransform.DOScale(1.1f, 1f);
            _text.DOFade(0f, 1f);
            waitTillComplete = 1f;
        }
        else if (_animation == AnimationType.PositionToRandomUp)
        {
            // The target is absolute: x is random in -30..30 and y is fixed at 30.
            _rectTransform.DOAnchorPos3D(new Vector3(Random.Range(-30f, 30f), 30f), 0.5f);
            _rectTransform.DOScale(1.1f, 0.5f);
            _text.DOFade(0f, 0.5f);
            waitTillComplete = 0.5f;
        }

        // Waits out the tween length so the object goes back to the pool only after the fade ends.
        yield return new WaitForSeconds(waitTillComplete);
        PoolController.Instance.ReturnPooledObject(PoolController.PoolType.Text, gameObject);
    }
    #endregion
}
