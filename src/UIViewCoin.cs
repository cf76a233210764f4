/*
 * Shows the saved coin total with digit grouping and animates it toward new totals. _coinAmount
 * tracks the value on screen, so each count starts from what is shown. UpdateCoinText stops any
 * running count before starting a new one toward the saved total.
 */
using UnityEngine;
using TMPro;
using System.Collections;


[DisallowMultipleComponent]
public class UIViewCoin : MonoBehaviour 
{
    [SerializeField]
    TextMeshProUGUI _coinText;
    int _coinAmount;
    Coroutine _coinCountCoroutine;

    void Awake()
    {
  
    }

    void Start()
    {
        _coinText.text = string.Format("{0:n0}", SaveGameController.Instance.SaveGameData.Coin);
        _coinAmount = SaveGameController.Instance.SaveGameData.Coin;
    }

    public void UpdateCoinText(float duration)
    {
        if(_coinCountCoroutine != null)
            StopCoroutine(_coinCountCoroutine);

        _coinCountCoroutine = StartCoroutine(CoinCountToTarget(
            SaveGameController.Instance.SaveGameData.Coin,
            duration
            ));
    }

    IEnumerator CoinCountToTarget(int targetAmount, float duration) 
    {
        int startAmount = _coinAmount;

        float timer = 0;
        while (timer < duration) 
        {
            // Example: counting from 100 to 200 over 1 second shows 150 at a timer of 0.5, and the
            // int cast truncates. With a duration of 0 the loop is skipped. The lines after the
            // loop set the exact target, since progress never reaches 1 inside it.
            float progress = timer / duration;
            _coinAmount = (int)Mathf.Lerp(startAmount, targetAmount, progress);
            _coinText.text = string.Format("{0:n0}", _coinAmount);

            yield return null;

            timer += Time.deltaTime;
        }

        _coinAmount = targetAmount;
        _coinText.text = string.Format("{0:n0}", _coinAmount);
    }
}
