using UnityEngine;

[DisallowMultipleComponent]
public class GameObjectDisabledOnUWP : MonoBehaviour
{
    #region Common Methods
    /// <summary>
    /// Hides the object on wake and enable on UWP players, and leaves it active elsewhere.
    /// </summary>
    private void Awake()
    {
        gameObject.SetActive(!(Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86));
    }

    private void Start()
    {

    }

    private void OnEnable()
    {
        gameObject.SetActive(!(Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86));
    }
    #endregion
}
