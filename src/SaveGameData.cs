/*
 * Serializable save record holding scores, audio and option settings, currency, shop ownership,
 * and rate-prompt and ad state; Odin attributes group the fields in the inspector. ResetGame
 * restores most fields to the same defaults as their initializers, while NewGameReset clears only
 * the running score.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SaveGameData
{
    #region Serialized Field

    [SerializeField]
    private ColorChanger _colorChanger;

    #endregion

    #region Item

    [TitleGroup("General Game Info")] [ReadOnly]
    public String Version;

    [TitleGroup("Game Info")] public Int32 Score;
    public Int32 HighScore;

    [ReadOnly]
    [Range(0f, 1f)]
    public Single AlphaModifier;

    [Space(15)] [ReadOnly]
    public String HashOfContents;

    [TitleGroup("Options Info")] [Range(0f, 1f)]
    public Single BackgroundMusicVolume = 0.75f;

    [Range(0f, 1f)]
    public Single SoundEffectsVolume = 0.75f;

    public Boolean VibrateEnabled = true;
    public Boolean TutorialEnabled = true;

    [TitleGroup("Marketing Info")]
    public List<UIMarketingController.CrossPromotionGameNameType> CrossPromotionGameNameIgnoreList = new List<UIMarketingController.CrossPromotionGameNameType>();

    [TitleGroup("Currency Info")] public Int32 Coin;

    [TitleGroup("Rate Game Info")] public Boolean UIRateGameEnabled = true;
    public Int64 UIRateGameNextShowTime;

    /// <summary>
    /// There is one flag per shop item, and only index 0 starts owned; CurrentEquippedShopItem
    /// defaults to that same index.
    /// </summary>
    public Boolean[] OwnShopItemArray = { true, false, false, false, false, false, false, false };

    public Int32 CurrentEquippedShopItem;

    [TitleGroup("Ads Info")] public Boolean AdsEnabled = true;
    public Int32 AdDelayCounter = 4;

    #endregion

    #region Method

    /// <summary>
    /// Version, HashOfContents, the rate-game fields and the ad fields keep their current values.
    /// </summary>
    public void ResetGame()
    {
        Score = 0;
        HighScore = 0;

        AlphaModifier = 0f;

        BackgroundMusicVolume = 0.75f;
        SoundEffectsVolume = 0.75f;

        VibrateEnabled = true;
        TutorialEnabled = true;

        CrossPromotionGameNameIgnoreList = new List<UIMarketingController.CrossPromotionGameNameType>();

        Coin = 0;

        CurrentEquippedShopItem = 0;
        OwnShopItemArray = new[] { true, false, false, false, false, false, false, false };

        // A ColorChanger must exist in the loaded scene; the found reference is stored in
        // _colorChanger before UpdateGameColor is called with 0.
        _colorChanger = UnityEngine.Object.FindObjectOfType<ColorChanger>();
        _colorChanger.UpdateGameColor(0);
    }

    public void NewGameReset()
    {
        Score = 0;
    }

    #endregion
}
