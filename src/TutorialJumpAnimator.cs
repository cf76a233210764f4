/*
 * Loops a jump demonstration on UI images: the player tweens to one marker, the enemy disappears
 * as the player tweens to a second, then both reset and the cycle restarts. Tweens and waits run
 * on unscaled time, so it keeps playing while Time.timeScale is zero; this class never starts the
 * coroutine itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[DisallowMultipleComponent]
public class TutorialJumpAnimator : MonoBehaviour
{
    #region Fields ////
    [SerializeField] private Image _playerImage = null;
    [SerializeField] private GameObject _enemyImage = null;
    [SerializeField] private Transform _movement1 = null;
    [SerializeField] private Transform _movement2 = null;

    private Vector2 _originalPosition = Vector2.zero;
    #endregion ////

    private void Awake()
    {
        
    }

    // Use this for initialization
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public IEnumerator PlayAnimation()
    {
        Vector3 originalPosition = _playerImage.transform.localPosition;

        _playerImage.transform.DOLocalMove(_movement1.localPosition, 0.6f).SetUpdate(true);

        float pauseEndTime = Time.realtimeSinceStartup + 1.0f;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }

        _enemyImage.SetActive(false);
        _playerImage.transform.DOLocalMove(_movement2.localPosition, 0.6f).SetUpdate(true);

        pauseEndTime = Time.realtimeSinceStartup + 2.0f;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }

        _playerImage.transform.localPosition = originalPosition;
        _enemyImage.SetActive(true);
        // Each cycle ends by starting a fresh coroutine on this component, so the loop continues
        // until the object is disabled or its coroutines are stopped.
        StartCoroutine(PlayAnimation());
    }
}
