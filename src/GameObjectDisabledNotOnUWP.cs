using UnityEngine;

[DisallowMultipleComponent]
public class GameObjectDisabledNotOnUWP : MonoBehaviour
{

    void Awake()
    {
        gameObject.SetActive(false);
    }
    void Start()
    {
    }

    void OnEnable()
    {
        // Any later re-activation is undone at once, keeping the object hidden.
        gameObject.SetActive(false);
    }

}
