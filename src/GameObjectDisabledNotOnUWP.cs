using UnityEngine;

[DisallowMultipleComponent]
public class GameObjectDisabledNotOnUWP : MonoBehaviour
{

    void Awake()
    {
        gameObject.SetActive(Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86);
    }
    void Start()
    {
    }

    void OnEnable()
    {
        // Off UWP, any later re-activation is undone at once, keeping the object hidden.
        gameObject.SetActive(Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86);
    }

}
