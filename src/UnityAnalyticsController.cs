/*
 * Keeps one persistent instance that forwards event names to an AnalyticsTracker on the same
 * GameObject by setting its eventName and triggering it.
 */
using UnityEngine;
using UnityEngine.Analytics;

[DisallowMultipleComponent]
public class UnityAnalyticsController : MonoBehaviour
{
    public static UnityAnalyticsController Instance;

    private AnalyticsTracker _analyticsTracker;

    /// SCRIPT

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            // Duplicates are destroyed and return before fetching the tracker, so only the kept
            // instance holds one.
            Destroy(gameObject);
            return;
        }

        _analyticsTracker = GetComponent<AnalyticsTracker>();
    }

    private void Start()
    {

    }

    public void TriggerEvent(string eventName)
    {
        _analyticsTracker.eventName = eventName;
        _analyticsTracker.TriggerEvent();
    }
}
