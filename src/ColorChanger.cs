/*
 * Applies one of several fixed colour themes: the camera background, plus the serialized text,
 * button and image lists, with each list getting either the primary or the secondary colour. Start
 * picks the theme from the saved equipped shop item. UpdateGameColor is public, so it can be
 * called again to switch themes. PrimaryColor and SecondaryColor then return the chosen colours.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class ColorChanger : MonoBehaviour
{
    /// <summary>
    /// Set only by UpdateGameColor; until it runs they hold the default Color value.
    /// </summary>
    private Color _backgroundColor, _primaryColor, _secondaryColor;
    private Camera _mainCamera;

    [SerializeField]
    TextMeshProUGUI[] _textToMakePrimary;

    [SerializeField]
    TextMeshProUGUI[] _textToMakeSecondary;

    [SerializeField]
    Button[] _buttonToMakePrimary;

    [SerializeField]
    Button[] _buttonToMakeSecondary;

    [SerializeField]
    Image[] _imageToMakePrimary;

    [SerializeField]
    Image[] _imageToMakeSecondary;

    /// <summary>
    /// The camera is cached in Awake so it is ready when Start calls UpdateGameColor.
    /// </summary>
    void Awake()
    {
        _mainCamera = Camera.main;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Requires SaveGameController.Instance to exist by this Start; its CurrentEquippedShopItem
        // index selects the theme.
        UpdateGameColor(SaveGameController.Instance.SaveGameData.CurrentEquippedShopItem);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateGameColor(int index)
    {
        // Defaults used for index 0 and for any index outside 1 to 7, including negatives. Each
        // matching if below overwrites all three values. For example, index 4 replaces them, while
        // index 9 keeps these.
        _backgroundColor = ColorExtension.HexToColor("#EAEAEAFF");
        _primaryColor = ColorExtension.HexToColor("#FFFFFFFF");
        _secondaryColor = ColorExtension.HexToColor("#374755FF");

        if (index == 1)
        {
            _backgroundColor = ColorExtension.HexToColor("#EAEAEAFF");
            _primaryColor = ColorExtension.HexToColor("#FFFFFFFF");
            _secondaryColor = ColorExtension.HexToColor("#e85595FF");
        }
        if (index == 2)
        {
            _backgroundColor = ColorExtension.HexToColor("#EAEAEAFF");
            _primaryColor = ColorExtension.HexToColor("#FFFFFFFF");
            _secondaryColor = ColorExtension.HexToColor("#f47f3fFF");
        }
        if (index == 3)
        {
            _backgroundColor = ColorExtension.HexToColor("#EAEAEAFF");
            _primaryColor = ColorExtension.HexToColor("#FFFFFFFF");
            _secondaryColor = ColorExtension.HexToColor("#2ca349FF");
        }

        if (index == 4)
        {
            _backgroundColor = ColorExtension.HexToColor("#e5c3a0FF");
            _primaryColor = ColorExtension.HexToColor("#ffefe0FF");
            _secondaryColor = ColorExtension.HexToColor("#2b53a2FF");
        }
        if (index == 5)
        {
            _backgroundColor = ColorExtension.HexToColor("#e5c3a0FF");
            _primaryColor = ColorExtension.HexToColor("#ffefe0FF");
            _secondaryColor = ColorExtension.HexToColor("#f44265FF");
        }        
        if (index == 6)
        {
            _backgroundColor = ColorExtension.HexToColor("#e5c3a0FF");
            _primaryColor = ColorExtension.HexToColor("#ffefe0FF");
            _secondaryColor = ColorExtension.HexToColor("#1f7a59FF");
        }

        if (index == 7)
        {
            _backgroundColor = ColorExtension.HexToColor("#333333FF");
            _primaryColor = ColorExtension.HexToColor("#242424FF");
            _secondaryColor = ColorExtension.HexToColor("#D63E3EFF");
        }

        _mainCamera.backgroundColor = _backgroundColor;

        for (int i = 0; i < _textToMakePrimary.Length; i++)
        {
            _textToMakePrimary[i].color = _primaryColor;
        }
        for (int i = 0; i < _textToMakeSecondary.Length; i++)
        {
            _textToMakeSecondary[i].color = _secondaryColor;
        }

        for (int i = 0; i < _buttonToMakePrimary.Length; i++)
        {
            // Primary buttons take the primary colour for their Image and the secondary colour for
            // their Outline, so each entry needs both components. Secondary buttons only have
            // their Image recoloured.
            _buttonToMakePrimary[i].GetComponent<Image>().color = _primaryColor;
            _buttonToMakePrimary[i].GetComponent<Outline>().effectColor = _secondaryColor;
        }
        for (int i = 0; i < _buttonToMakeSecondary.Length; i++)
        {
            _buttonToMakeSecondary[i].GetComponent<Image>().color = _secondaryColor;
        }

        for (int i = 0; i < _imageToMakePrimary.Length; i++)
        {
            _imageToMakePrimary[i].GetComponent<Image>().color = _primaryColor;
        }
        for (int i = 0; i < _imageToMakeSecondary.Length; i++)
        {
            _imageToMakeSecondary[i].GetComponent<Image>().color = _secondaryColor;
        }
    }

    /// <summary>
    /// Both getters return the colours picked by the most recent UpdateGameColor call.
    /// </summary>
    public Color PrimaryColor()
    {
        return _primaryColor;
    }

    public Color SecondaryColor()
    {
        return _secondaryColor;
    }


}
