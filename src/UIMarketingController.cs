using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu offers: a button promoting one of our other games, and the remove-ads offer.
/// </summary>
[DisallowMultipleComponent]
public class UIMarketingController : SerializedMonoBehaviour
{
    #region Serialized Field

    [TitleGroup("Cross Promotion Info")]
    [SerializeField]
    private Button _crossPromotionButton;

    [SerializeField]
    private Image _crossPromotionImage;

    /// <summary>
    /// Offered in the order of this table, skipping the games already clicked.
    /// </summary>
    [SerializeField]
    private Dictionary<CrossPromotionGameNameType, CrossPromotionGameData> _crossPromotionGameDictionary;

    [TitleGroup("Remove Ads Info")]
    [SerializeField]
    private GameObject _removeAdsGameObject;

    #endregion

    #region Nested Type

    public enum CrossPromotionGameNameType
    {
        GameOne,
        GameTwo,
        GameThree
    }

    #endregion

    #region Environment

    public static UIMarketingController Instance;

    private CrossPromotionGameNameType _crossPromotionGameName;

    #endregion

    #region MonoBehaviour Message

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

    #endregion

    #region Cross Promotion

    /// <summary>
    /// Shows the first game not on the ignore list; with every game on it, the button is hidden.
    /// </summary>
    public void DisplayCrossPromotion()
    {
        foreach (KeyValuePair<CrossPromotionGameNameType, CrossPromotionGameData> crossPromotionGame in _crossPromotionGameDictionary)
        {
            if (SaveGameController.Instance.SaveGameData.CrossPromotionGameNameIgnoreList.Contains(crossPromotionGame.Key))
                continue;

            _crossPromotionGameName = crossPromotionGame.Key;
            _crossPromotionImage.sprite = crossPromotionGame.Value.Sprite;
            _crossPromotionButton.gameObject.SetActive(true);
            return;
        }

        HideCrossPromotion();
    }

    public void HideCrossPromotion()
    {
        _crossPromotionButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Wired to the cross-promotion button: opens the shown game's store page, never offers it
    /// again, and shows the next one.
    /// </summary>
    public void CrossPromotion()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        CrossPromotionGameData crossPromotionGameData = _crossPromotionGameDictionary[_crossPromotionGameName];

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(crossPromotionGameData.AndroidURL);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(crossPromotionGameData.IOSURL);
        }

        SaveGameController.Instance.SaveGameData.CrossPromotionGameNameIgnoreList.Add(_crossPromotionGameName);
        SaveGameController.Instance.SaveGame();

        DisplayCrossPromotion();
    }

    #endregion

    #region Remove Ads

    /// <summary>
    /// Offered only while ads are still enabled.
    /// </summary>
    public void DisplayRemoveAds()
    {
        _removeAdsGameObject.SetActive(SaveGameController.Instance.SaveGameData.AdsEnabled);
    }

    public void HideRemoveAds()
    {
        _removeAdsGameObject.SetActive(false);
    }

    #endregion
}
