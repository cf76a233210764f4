using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Loads SaveGameData from a JSON file under Application.persistentDataPath in Awake and writes it
/// back on SaveGame, with a SHA-256 hash of the contents so that a file edited by hand is noticed.
/// </summary>
[DisallowMultipleComponent]
public class SaveGameController : MonoBehaviour
{
    public static SaveGameController Instance;

    private const string FileName = "SaveGameData.json";

    private static readonly JsonSerializerOptions _jsonSerializerOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

    [SerializeField]
    private SaveGameData _saveGameData;

    public SaveGameData SaveGameData { get => _saveGameData; private set => _saveGameData = value; }

    [SerializeField]
    [ReadOnly]
    private bool _hacked;

    /// <summary>
    /// True when the loaded file's hash does not match its contents.
    /// </summary>
    public bool Hacked { get => _hacked; private set => _hacked = value; }

    private string FilePath => Path.Combine(Application.persistentDataPath, FileName);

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

        LoadGame();
    }

    public void SaveGame()
    {
        _saveGameData.Version = Application.version;
        _saveGameData.HashOfContents = HashOfContents(_saveGameData);

        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(_saveGameData, _jsonSerializerOptions));
    }

    /// <summary>
    /// A missing or unreadable file is no hack: a new SaveGameData is started and saved.
    /// </summary>
    private void LoadGame()
    {
        SaveGameData loadedSaveGameData = null;

        if (File.Exists(FilePath))
        {
            try
            {
                loadedSaveGameData = JsonSerializer.Deserialize<SaveGameData>(File.ReadAllText(FilePath), _jsonSerializerOptions);
            }
            catch (Exception)
            {
                loadedSaveGameData = null;
            }
        }

        if (loadedSaveGameData == null)
        {
            _saveGameData = new SaveGameData();
            _hacked = false;
            SaveGame();
            return;
        }

        _saveGameData = loadedSaveGameData;
        _hacked = _saveGameData.HashOfContents != HashOfContents(_saveGameData);
    }

    /// <summary>
    /// Lower-case hex SHA-256 of the data serialized with HashOfContents empty.
    /// </summary>
    private static string HashOfContents(SaveGameData saveGameData)
    {
        string hashOfContents = saveGameData.HashOfContents;
        saveGameData.HashOfContents = string.Empty;
        string json = JsonSerializer.Serialize(saveGameData, _jsonSerializerOptions);
        saveGameData.HashOfContents = hashOfContents;

        return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(json)));
    }
}
