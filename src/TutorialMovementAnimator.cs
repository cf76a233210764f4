/*
 * Starts from Start and loops a movement hint: after a one-second delay the player slides to the
 * arrow image while the arrow fades in, then slides back as it fades out, all on unscaled time so
 * it runs while Time.timeScale is zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[DisallowMultipleComponent]
public class TutorialMovementAnimator : MonoBehaviour
{
    #region Fields ////
    [SerializeField] private Image _playerImage = null;
    [SerializeField] private Image _movingToLeftImage = null;
    #endregion ////

    private void Awake()
    {

    }

    // Use this for initialization
    private void Start()
    {
        StartCoroutine(PlayAnimation());
    }

    // Update is called once per frame
    private void Update()
    {

    }

    private IEnumerator PlayAnimation()
    {
        Vector3 originalPosition = _playerImage.transform.localPosition;

        _playerImage.transform.DOLocalMove(_movingToLeftImage.transform.localPosition, 1.0f).SetUpdate(true).SetDelay(1.0f);
        _movingToLeftImage.DOFade(1.0f, 0.3f).SetUpdate(true).SetDelay(1.0f);

        float pauseEndTime = Time.realtimeSinceStartup + 2.0f;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }

        _playerImage.transform.DOLocalMove(originalPosition, 1.0f).SetUpdate(true).SetDelay(1.0f);
        _movingToLeftImage.DOFade(0.0f, 0.3f).SetUpdate(true).SetDelay(1.0f);

        // Two seconds covers the one-second delay plus the one-second move, so the return tween
        // ends just as the next cycle captures the position; a shorter wait would capture a
        // mid-tween position and make the loop drift.
        pauseEndTime = Time.realtimeSinceStartup + 2.0f;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }

        StartCoroutine(PlayAnimation());
    }
}
