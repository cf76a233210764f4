/*
 * Runs a match's lifecycle. StartGame reads the difficulty from the snap-scroll page, resets save
 * data, pool, counters and board, then starts the player; GameContinue ends the match, awards
 * coins, saves and shows the game-over screen. Scene references are found once in Awake, so those
 * objects must exist when this loads. Caught counts rise through the Increment methods, and
 * CheckIfGameIsOver ends the game once either side reaches 12, checking the enemy's count first.
 */
using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class WorldController : MonoBehaviour
{
    private UIController _uiController;
    private UIViewScore _uiViewScore;
    private Board _board;
    private PlayerController _playerController;

    public enum DifficultyLevel
    {
        Normal,
        Hard
    }
    [SerializeField] private DifficultyLevel _currentDifficulty;
    [SerializeField] private UIScrollRectSnapScroll _uiScrollRectSnapScroll;

    [SerializeField] private TextMeshProUGUI _playerCaughtPieceCounter;
    [SerializeField] private TextMeshProUGUI _enemyCaughtPieceCounter;
    private int _playerCaughtPieceCount;
    private int _enemyCaughtPieceCount;

    [SerializeField] private TextMeshProUGUI _difficultyText;
    [SerializeField] private TextMeshProUGUI _gameOverText;
    [SerializeField] private TextMeshProUGUI _coinText;

    /// SCRIPT

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiViewScore = FindObjectOfType<UIViewScore>();
        _board = FindObjectOfType<Board>();
        _playerController = FindObjectOfType<PlayerController>();
    }

    private void Start()
    {
        // Overrides the serialized value; StartGame later replaces it with the scroll page choice.
        _currentDifficulty = DifficultyLevel.Normal;
    }

    private void Update()
    {

    }

    public void StartGame()
    {
        SetDifficulty();
        SaveGameController.Instance.SaveGameData.NewGameReset();

        _uiViewScore.UpdateScoreText(0);
        // Pooled objects go back before the board is rebuilt for the new match.
        PoolController.Instance.ReturnAllPooledObjects();

        _playerCaughtPieceCount = 0;
        _enemyCaughtPieceCount = 0;
        _playerCaughtPieceCounter.SetText("x" + 0);
        _enemyCaughtPieceCounter.SetText("x" + 0);
        _board.SetUpBoard();
        _board.CheckAvailableToMovePlayer();
        _playerController.StartGame();
    }

    public void GameContinue(bool playerWon)
    {
        PoolController.Instance.ReturnAllPooledObjects();
        // Coins start as the player's caught count; a win adds 10 on Normal or 20 on Hard, so 12
        // caught on Hard pays 32 and a loss pays only the count.
        int coin = _playerCaughtPieceCount;
        _playerController.StopGame();

        if (playerWon)
        {
            AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.Victory);

            if (_currentDifficulty == DifficultyLevel.Normal)
            {
                coin += 10;
            }
            if (_currentDifficulty == DifficultyLevel.Hard)
            {
                coin += 20;
            }

            _gameOverText.SetText("Win");
        }
        else
        {
            AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.Defeat);
            _gameOverText.SetText("Lose");
        }

        _coinText.SetText("x" + coin);

        // Adds to the saved total rather than replacing it, then writes the save straight away.
        SaveGameController.Instance.SaveGameData.Coin = SaveGameController.Instance.SaveGameData.Coin + coin;

        SaveGameController.Instance.SaveGame();

        _uiController.UIGameOver();
    }
    /// <summary>
    /// Tears down like GameContinue but awards no coins, does not save and leaves the UI alone.
    /// </summary>
    public void ClearGame()
    {
        PoolController.Instance.ReturnAllPooledObjects();
        _playerController.StopGame();
    }

    // *  GETTER   * //
    public DifficultyLevel Difficulty() { return _currentDifficulty; }
    // * END - GETTER END * //

    // *  SETTER   * //
    public void IncrementPlayerCaughtCount()
    {
        _playerCaughtPieceCount++;
        _playerCaughtPieceCounter.SetText("x" + _playerCaughtPieceCount);
    }
    public void IncrementEnemyCaughtCount()
    {
        _enemyCaughtPieceCount++;
        _enemyCaughtPieceCounter.SetText("x" + _enemyCaughtPieceCount);
    }
    public void CheckIfGameIsOver()
    {
        // Enemy is tested first, so if both counts reach 12 the player loses.
        if (_enemyCaughtPieceCount >= 12)
        {
            GameContinue(false);
        }
        else if (_playerCaughtPieceCount >= 12)
        {
            GameContinue(true);
        }
    }
    private void SetDifficulty()
    {
        // The page index is cast to the enum, so page 0 becomes Normal and page 1 Hard.
        _currentDifficulty = (DifficultyLevel)_uiScrollRectSnapScroll.CurrentPage();
        _difficultyText.SetText("" + _currentDifficulty);
    }
    // * END - SETTER END * //
}
