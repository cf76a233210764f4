/*
 * Holds two serializable string fields, keyword and destUrl, for Unity's inspector.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[System.Serializable]
public class AdText
{
    public string keyword; 
    public string destUrl; 
}
