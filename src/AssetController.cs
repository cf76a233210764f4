using UnityEngine;

/// <summary>
/// Holds the game's assets. Its Awake must run before AudioController's, which reads AudioAsset.
/// </summary>
[DisallowMultipleComponent]
public class AssetController : MonoBehaviour
{
    public static AssetController Instance;

    [SerializeField]
    private AudioAsset _audioAsset;

    public AudioAsset AudioAsset { get => _audioAsset; private set => _audioAsset = value; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
    }
}
