/*
 * Adjusts the saved AlphaModifier each time AdjustFairness runs, depending on whether the saved
 * score fell short of the target. A signed counter tracks the current streak: positive for
 * below-target results, negative for at-or-above. Each step grows geometrically with the streak,
 * is clamped to 0 through the maximum, and is then saved. Awake computes the growth base once.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(SaveGameController))]
public class FairnessController : MonoBehaviour
{
    public static FairnessController Instance;

    [SerializeField]
    private int _targetScore;

    [Space]
    [ReadOnly]
    [SerializeField]
    private int _consecutiveGamesCounter;

    [Range(0.1f, 0.6f)]
    [SerializeField]
    private float _maximumFairnessModifier = 0.2f;

    [Range(5, 15)]
    [SerializeField]
    private int _maximumConsecutiveGames = 7;

    [ReadOnly]
    [SerializeField]
    private float _base;

    [ReadOnly]
    [SerializeField]
    private float _delta = 0.001f;


    private int _recentPerformanceDirection;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // Only the surviving instance computes _base, because duplicates return before reaching
        // this line.
        _base = CalculateBase(_maximumConsecutiveGames, _maximumFairnessModifier);
    }

    public void AdjustFairness()
    {
        // A target of zero or less turns adjustment off, leaving the counter and the saved value
        // untouched.
        if (_targetScore <= 0)
            return;

        if (SaveGameController.Instance.SaveGameData.Score < _targetScore)
        {
            // When the direction flips, the counter restarts at 0 rather than 1, so the first game
            // of a new streak moves the value by exactly _delta, which is _delta times base^0.
            if (_consecutiveGamesCounter < 0)
                _consecutiveGamesCounter = 0;
            else
                _consecutiveGamesCounter++;

            _recentPerformanceDirection = 1;
        }
        else
        {
            if (_consecutiveGamesCounter > 0)
                _consecutiveGamesCounter = 0;
            else
                _consecutiveGamesCounter--;

            _recentPerformanceDirection = -1;
        }

        float fairnessModifier = SaveGameController.Instance.SaveGameData.AlphaModifier;

        // Example with base 2.0 and _delta 0.001: a below-target call that takes the counter from
        // 2 to 3 adds 0.001 × 2^3 = 0.008. A following at-or-above result resets the counter to 0
        // and subtracts 0.001.
        fairnessModifier += (_recentPerformanceDirection * _delta) * Mathf.Pow(_base, Mathf.Abs(_consecutiveGamesCounter));

        if (fairnessModifier < 0.0f)
            fairnessModifier = 0.0f;

        else if (fairnessModifier > _maximumFairnessModifier)
            fairnessModifier = _maximumFairnessModifier;

        SaveGameController.Instance.SaveGameData.AlphaModifier = fairnessModifier;
        SaveGameController.Instance.SaveGame();
    }

    /// <summary>
    /// Finds the smallest base, in steps of 0.1, at which _delta times the sum of base^0 through
    /// base^N reaches the maximum. Then one full streak of N games can cover the whole range. For
    /// example, N=7 and a maximum of 0.2: at 1.9 the sum is about 188, short of 200, and at 2.0 it
    /// is 255, so the result is about 2.0.
    /// </summary>
    private float CalculateBase(int maximumConsecutiveGames, float maximumFairnessModifier)
    {
        if (maximumConsecutiveGames <= 0)
            return 0;

        float candidateBase = 0;
        float sumOfPowers = 0;

        while ((_delta * sumOfPowers) < maximumFairnessModifier)
        {
            candidateBase += 0.1f;
            sumOfPowers = 0;

            // Sums base^N down to base^0, which is N+1 terms.
            for (int i = maximumConsecutiveGames; i >= 0; i--)
            {
                sumOfPowers += Mathf.Pow(candidateBase, i);
            }
        }
        
        return candidateBase;
    }
}
