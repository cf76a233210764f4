/*
 * Shop screen that pushes itself onto the UI stack and sells two items for coins taken from the
 * save data.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIIAPShop : MonoBehaviour
{
    UIController _uiController;
    UIInfo _uiInfo;
    UIViewCoin _uiViewCoin;
    UIAnimator _uiAnimator;

    void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiInfo = FindObjectOfType<UIInfo>();
        _uiViewCoin = FindObjectOfType<UIViewCoin>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    void Start()
    {

    }

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.IAPShop);

        UnityAnalyticsController.Instance.TriggerEvent("UIIAPShop");
    }

    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground)
        {
            _uiAnimator.HideBackgroundAnimation();
        }
        else
        {
            _uiController.SetUIBackgroundToPreviousUI();
        }
        _uiAnimator.HideAnimation();
        _uiController.PopUI();
    }

    public void BuyFirstExampleItem()
    {
        int cost = 100;
        // A balance equal to the cost is enough; with 150 coins the first item leaves 50, and the
        // second fails with an info message.
        if (cost > SaveGameController.Instance.SaveGameData.Coin)
        {
            _uiInfo.FailedCoinPurchase();
        }
        else
        {
            // Deducts the coins and refreshes the display before saving, so the stored balance
            // matches the one shown.
            SaveGameController.Instance.SaveGameData.Coin = SaveGameController.Instance.SaveGameData.Coin - cost;
            _uiViewCoin.UpdateCoinText(0.25f);
            SaveGameController.Instance.SaveGame();
        }
    }

    public void BuySecondExampleItem()
    {
        // Same flow as the first item, at a cost of 200.
        int cost = 200;
        if (cost > SaveGameController.Instance.SaveGameData.Coin)
        {
            _uiInfo.FailedCoinPurchase();
        }
        else
        {
            SaveGameController.Instance.SaveGameData.Coin = SaveGameController.Instance.SaveGameData.Coin - cost;
            _uiViewCoin.UpdateCoinText(0.25f);
            SaveGameController.Instance.SaveGame();
        }
    }
}
