using UnityEngine;

/// <summary>
/// The round clock: while a round is played, SaveGameData.Score counts its whole seconds in scaled
/// time, so a pause stops it. It also starts and stops the opponent with the round.
/// </summary>
[DisallowMultipleComponent]
public class PlayerController : MonoBehaviour
{
    private UIViewScore _uiViewScore;
    private OpponentController _opponentController;

    private bool _playing;
    private float _playTime;

    /// SCRIPT

    private void Awake()
    {
        _uiViewScore = FindObjectOfType<UIViewScore>();
        _opponentController = FindObjectOfType<OpponentController>();
    }

    private void Update()
    {
        if (!_playing)
        {
            return;
        }

        // Time.deltaTime is scaled, so nothing is added while PauseGame holds timeScale at zero.
        _playTime += Time.deltaTime;

        // The score and the HUD change only when a whole second has passed.
        if ((int)_playTime != SaveGameController.Instance.SaveGameData.Score)
        {
            SaveGameController.Instance.SaveGameData.Score = (int)_playTime;
            _uiViewScore.UpdateScoreText(0);
        }
    }

    public void StartGame()
    {
        _playTime = 0;
        _playing = true;
        _opponentController.StartGame();
    }

    public void StopGame()
    {
        _playing = false;
        _opponentController.StopGame();
    }
}
