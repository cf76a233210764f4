/*
 * Shows the saved score, first with digit grouping in Start and then as minutes and seconds in
 * UpdateScoreText.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections;

[DisallowMultipleComponent]
public class UIViewScore : MonoBehaviour 
{
    [SerializeField]
    TextMeshProUGUI _scoreText;
    int _scoreAmount;

    void Awake()
    {
  
    }

    void Start()
    {
        _scoreText.text = string.Format("{0:n0}", SaveGameController.Instance.SaveGameData.Score);
        _scoreAmount = SaveGameController.Instance.SaveGameData.Score;
    }

    public void UpdateScoreText(float duration)
    {
        int total = SaveGameController.Instance.SaveGameData.Score;

        // Splits the total into two-digit minutes and seconds. Example: 125 gives 02:05, and 6000
        // gives 100:00 because the format only pads.
        _scoreText.text = string.Format("{0:00}:{1:00}", total / 60, total % 60);
    }

    /// <summary>
    /// Counts from the displayed value to the target by linear interpolation each frame, then
    /// writes the exact target with digit grouping.
    /// </summary>
    IEnumerator ScoreCountToTarget(int targetAmount, float duration) 
    {
        int startAmount = _scoreAmount;

        float timer = 0;
        while (timer < duration) 
        {
            float progress = timer / duration;
            _scoreAmount = (int)Mathf.Lerp(startAmount, targetAmount, progress);
            _scoreText.text = string.Format("{0:n0}", _scoreAmount);

            yield return null;

            timer += Time.deltaTime;
        }

        _scoreAmount = targetAmount;
        _scoreText.text = string.Format("{0:n0}", _scoreAmount);
    }
}
