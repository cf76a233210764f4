/*
 * Runs a coin shop whose items are matched by index across the price labels, the info labels and
 * the saved owned-item array. Display animates the panel in, pushes it on UIController and
 * refreshes the labels, and Hide pops it again. InteractItem equips an owned item, recoloring the
 * game through ColorChanger, or buys an unowned one at the price read from its label, then saves
 * and refreshes. Buying does not equip, so a second tap is needed to equip the item.
 */
using UnityEngine;
using TMPro;


[DisallowMultipleComponent]
public class UIShop : MonoBehaviour 
{
    // Scripts
    UIController _uiController;
    UIInfo _uiInfo;
    UIViewCoin _uiViewCoin;
    UIAnimator _uiAnimator;
    ColorChanger _colorChanger;

     // Private 
    [SerializeField]
    TextMeshProUGUI[] _itemPriceTextArray;
    [SerializeField]
    TextMeshProUGUI[] _itemInfoTextArray;

    void Awake()
    {
        // Find components
        _uiController = FindObjectOfType<UIController>();
        _uiInfo = FindObjectOfType<UIInfo>();
        _uiViewCoin = FindObjectOfType<UIViewCoin>();
        _uiAnimator = GetComponent<UIAnimator>(); 
    }

    void Start()
    {
        // ColorChanger is looked up in Start, and InteractItem depends on it, so equipping needs
        // Start to have run.
        _colorChanger = FindObjectOfType<ColorChanger>();
    }

    public void Display(bool displayUIBackground)
    {
        if(displayUIBackground)
            _uiAnimator.DisplayBackgroundAnimation(); 
        
        _uiAnimator.DisplayAnimation(); 

        _uiController.PushUI(UIController.UIType.Shop);  

        UnityAnalyticsController.Instance.TriggerEvent("UIShop");

        UpdateDisplay();
    }

    public void Hide(bool hideUIBackground)
    {
        if(hideUIBackground)
            _uiAnimator.HideBackgroundAnimation(); 
        else
            _uiController.SetUIBackgroundToPreviousUI();

        _uiAnimator.HideAnimation(); 

        _uiController.PopUI(); 
    }

    public void InteractItem(int index)
    {
        // If item is owned then equip it
        // If item is not owned then attempt purchase
        if(SaveGameController.Instance.SaveGameData.OwnShopItemArray[index])
        {
            // Check if already equip
            // to avoid duplicate call
            if(index == SaveGameController.Instance.SaveGameData.CurrentEquippedShopItem)
                return;

            // Recolors, records and saves before refreshing, so UpdateDisplay sees the new
            // equipped index.
            _colorChanger.UpdateGameColor(index);
            SaveGameController.Instance.SaveGameData.CurrentEquippedShopItem = index;
            SaveGameController.Instance.SaveGame();
            UpdateDisplay();
        }
        else
        {
            // The price comes from the label text, so it must parse as a plain integer; int.Parse
            // throws on empty or digit-grouped text. Example: with 500 coins and a price of 300,
            // the item becomes owned and 200 coins remain.
            int _itemCoinPrice = int.Parse(_itemPriceTextArray[index].text);
            if(SaveGameController.Instance.SaveGameData.Coin >= _itemCoinPrice)
            {
                // Set item as owned
                SaveGameController.Instance.SaveGameData.OwnShopItemArray[index] = true;
                // Deduct coin
                SaveGameController.Instance.SaveGameData.Coin -= _itemCoinPrice;
                // A duration of 0 makes the coin label jump straight to the new saved total.
                _uiViewCoin.UpdateCoinText(0);
                SaveGameController.Instance.SaveGame();
                UpdateDisplay();
            }
            else
            {
                // Unable to buy as coin less than product price
                _uiInfo.FailedCoinPurchase();
            }
        }
    }

    void UpdateDisplay()
    {
        // Loops over the price labels, so the info labels and the owned array need at least as
        // many entries at matching indices.
        for(int i = 0; i < _itemPriceTextArray.Length; i++)
        {
            // Owned
            if(SaveGameController.Instance.SaveGameData.OwnShopItemArray[i])
            {
                // An owned item hides the parent object of its price label.
                _itemPriceTextArray[i].transform.parent.gameObject.SetActive(false);

                if(i == SaveGameController.Instance.SaveGameData.CurrentEquippedShopItem)
                {
                    _itemInfoTextArray[i].text = "EQUIPPED";
                }
                else
                {
                    _itemInfoTextArray[i].text = "TAP TO EQUIP";
                }
            }
            else
            {
                // Not owned
                _itemPriceTextArray[i].transform.parent.gameObject.SetActive(true);
                _itemInfoTextArray[i].text = "TAP TO PURCHASE";
            }
        }
    }
}
