/*
 * Splash-screen loader that fades a logo in and loads the "Game" scene in the background. It
 * activates that scene only once loading has reached Unity's 0.9 hold point and a 4.1 second timer
 * has run out. Start runs the two coroutines side by side, and they share _timerDone. The object
 * survives the scene switch and destroys itself when loading finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class LoadSceneController : MonoBehaviour
{
    #region Serialized Field

    [SerializeField]
    private Image _ixdetroLogoImage;

    #endregion

    #region Private Field

    private AsyncOperation _async;
    private Boolean _timerDone;

    #endregion

    #region Environment

    public static LoadSceneController Instance;

    #endregion

    #region MonoBehaviour Message

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }

        // A zero-duration fade makes the logo transparent at once, so SetupScene can fade it in.
        _ixdetroLogoImage.DOFade(0f, 0f);
    }

    private void Start()
    {
        StartCoroutine(SetupScene());
        StartCoroutine(TimeScene());
    }

    #endregion

    #region SetupScene

    private IEnumerator SetupScene()
    {
        _ixdetroLogoImage.DOFade(1f, 1.1f);
        _async = SceneManager.LoadSceneAsync("Game");
        _async.allowSceneActivation = false;

        while (!_async.isDone)
        {
            // Example: if loading reaches 0.9 at 2 s, activation waits until the timer sets
            // _timerDone at 4.1 s; if loading is slower, activation happens as soon as 0.9 is
            // reached.
            if (_async.progress >= 0.9f && _timerDone)
            {
                _timerDone = false;
                _async.allowSceneActivation = true;
            }

            yield return null;
        }

        Destroy(gameObject);
    }

    private IEnumerator TimeScene()
    {
        yield return new WaitForSeconds(4.1f);
        _timerDone = true;
    }

    #endregion
}
