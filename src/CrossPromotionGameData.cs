/*
 * Serializable record pairing a sprite with separate Android and iOS URL strings.
 */
using System;
using UnityEngine;

[Serializable]
public class CrossPromotionGameData
{
    public Sprite Sprite;

    public string AndroidURL;
    public string IOSURL;
}
