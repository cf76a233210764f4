using UnityEngine;

[DisallowMultipleComponent]
public class GameObjectDisabledOnUWP : MonoBehaviour
{
    #region Common Methods
    /// <summary>
    /// Sets the object active on wake and enable, on every platform.
    /// </summary>
    private void Awake()
    {
        gameObject.SetActive(true);
    }

    private void Start()
    {

    }

    private void OnEnable()
    {
        gameObject.SetActive(true);
    }
    #endregion
}
