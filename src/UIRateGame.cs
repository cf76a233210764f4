/*
 * Runs a star-rating prompt. Awake hooks up the slider and chooses whether the Android-style panel
 * is active on the current platform. Display shows the prompt only after CanDisplay passes its
 * platform, save-flag, cooldown and play-count checks. Dragging the slider calls
 * AndroidSliderValueChangeCheck, which turns the value into zero to five lit stars, enables submit
 * once at least one star is lit, and recolors the images. Yes sends three or more stars to a store
 * page and fewer to a mail draft, then turns the prompt off in the save data. No moves the next
 * show time a day ahead, and both then ask UIController to hide; Hide pops the entry Display
 * pushed and resets the stars and slider.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using UnityEngine.Events; 


[DisallowMultipleComponent]
public class UIRateGame : MonoBehaviour 
{
   // Scripts
    UIController _uiController;
    UIAnimator _uiAnimator;
    

    [TitleGroup("Android")]
    #region Android
    [SerializeField]
    GameObject _androidGameObject;
    [SerializeField]
    Image _androidIconImage;
    [SerializeField]
    TextMeshProUGUI _androidTitleText;
    [SerializeField]
    Image _androidFirstStarImage, _androidSecondStarImage, _androidThirdStarImage, _androidFourthStarImage, _androidFifthStarImage;
    [SerializeField]
    Slider _androidStarSlider;
    [SerializeField]
    Button _androidSubmitButton;
    [SerializeField]
    Button _androidSubmitButtonTextButton;
    TextMeshProUGUI _androidSubmitText;

    /// <summary>
    /// One flag per lit star. AndroidSliderValueChangeCheck always sets them as a prefix, so a lit
    /// star n means stars 1 to n are lit. Yes reads only the first three.
    /// </summary>
    bool _firstStarEnabled, _secondStarEnabled, _thirdStarEnabled, _fourthStarEnabled, _fifthStarEnabled;
    #endregion 

    void Awake()
    {
        // Find components
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>(); 

        #region Android init
        _androidIconImage.sprite = GameController.Instance.DefaultIconRoundedSprite;
        _androidTitleText.text = "Enjoying " + Application.productName + "?";

        // The submit label is read from the same object as the second button, so that object must
        // carry a TextMeshProUGUI. Starting it in the inactive color matches the disabled submit
        // state.
        _androidSubmitText = _androidSubmitButtonTextButton.GetComponent<TextMeshProUGUI>();
        _androidSubmitText.color = ColorExtension.HexToColor("#DBDBDBFF");
 
        // Because the listener is registered here, every slider change re-evaluates the stars,
        // including the reset in Hide.
        _androidStarSlider.onValueChanged.AddListener(delegate {AndroidSliderValueChangeCheck();});

        // Both submit buttons stay disabled until the slider selects at least one star.
        _androidSubmitButton.interactable = false;
        _androidSubmitButtonTextButton.interactable = false;
        #endregion 

        // The panel is active on the Windows editor, Android and all three WSA targets and hidden
        // on iPhone. On any other platform it keeps whatever state the scene gave it.
        if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android)
        {
            _androidGameObject.SetActive(true); 
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _androidGameObject.SetActive(false);
        }
        else if(Application.platform == RuntimePlatform.WSAPlayerARM ||  Application.platform == RuntimePlatform.WSAPlayerX64 ||  Application.platform == RuntimePlatform.WSAPlayerX86  ) 
        {
            _androidGameObject.SetActive(true);
        }
    }

    void Start()
    {
        
    }

    public void Display(bool displayUIBackground)
    {
        // Returns silently when CanDisplay fails, so nothing is animated or pushed onto the UI
        // stack and the caller gets no signal.
        if(!CanDisplay())
            return;
        
        if(displayUIBackground)
            _uiAnimator.DisplayBackgroundAnimation(); 
        
        _uiAnimator.DisplayAnimation(); 

        // Pushed here and popped in Hide, so the two calls must stay paired.
        _uiController.PushUI(UIController.UIType.RateGame);  

        UnityAnalyticsController.Instance.TriggerEvent("UIRateGame");
    }

    public void Hide(bool hideUIBackground)
    {
        // When the background stays, UIController restores it to the one belonging to the UI
        // underneath.
        if(hideUIBackground)
            _uiAnimator.HideBackgroundAnimation(); 
        else
            _uiController.SetUIBackgroundToPreviousUI();
        
        _uiAnimator.HideAnimation(); 

        _uiController.PopUI(); 

        // Clears the rating so the next Display starts from zero stars with submit disabled.
        _firstStarEnabled = false; 
        _secondStarEnabled = false; 
        _thirdStarEnabled = false; 
        _fourthStarEnabled = false; 
        _fifthStarEnabled = false; 
        _androidSubmitText.color = ColorExtension.HexToColor("#DBDBDBFF");
        // Unity's Slider fires onValueChanged when its value changes, so resetting a nonzero
        // slider here also recolors the star images through AndroidSliderValueChangeCheck.
        _androidStarSlider.value = 0;
        _androidSubmitButton.interactable = false;
        _androidSubmitButtonTextButton.interactable = false;
    }

    /// <summary>
    /// Checks run in order. WSA platforms never show the prompt, and a cleared UIRateGameEnabled
    /// save flag blocks it. A next-show time still in the future blocks it, and fewer than five
    /// recorded plays block it.
    /// </summary>
    public bool CanDisplay()
    {
        if(Application.platform == RuntimePlatform.WSAPlayerARM ||  Application.platform == RuntimePlatform.WSAPlayerX64 ||  Application.platform == RuntimePlatform.WSAPlayerX86  ) 
        {
            return false;
        }

        if(SaveGameController.Instance.SaveGameData.UIRateGameEnabled == false)
        {
            return false;
        }

        // Both values are local-clock ticks, which matches the DateTime.Now ticks that No stores.
        System.DateTime currentTime = new System.DateTime(System.DateTime.Now.Ticks);  
        System.DateTime nextShowTime = new System.DateTime(SaveGameController.Instance.SaveGameData.UIRateGameNextShowTime); 
        System.TimeSpan difference = nextShowTime - currentTime; 
        float nextShowUIRate = (float) difference.TotalMinutes; 
        // Negative minutes mean the cooldown has passed, and clamping them to 0 lets the check
        // below pass. Example: a next show 30 minutes ahead gives 30 and returns false, while one
        // 10 minutes ago gives -10, which is clamped to 0.
        if(difference.TotalMinutes < 0)
        {
            nextShowUIRate = 0;
        }
        if(nextShowUIRate > 0)
        {
            return false;
        }
        // At least five plays are required, so a counter of 4 returns false.
        if(GameController.Instance.GamePlayCounter < 5)
        {
            return false;
        }

        return true;
    }
    
    public void UIRateGameDisplayIOS()
    {

    }

    /// <summary>
    /// The click sound and analytics event fire before the branch, so both are sent whatever the
    /// rating.
    /// </summary>
    public void Yes()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);
        UnityAnalyticsController.Instance.TriggerEvent("UIRateGameButtonYes");

        // Three or more lit stars count as positive, and because the flags form a prefix the third
        // flag alone decides it. Example: a slider value of 0.5 lights three stars and opens the
        // store page.
        if(_firstStarEnabled && _secondStarEnabled && _thirdStarEnabled)
        {
            if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL(GameController.Instance.AndroidURL);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // The appended '&action=write-review' joins as an extra query parameter, which
                // assumes IOSURL already carries a query string.
                Application.OpenURL(GameController.Instance.IOSURL + "&action=write-review");
            }
            else if(Application.platform == RuntimePlatform.WSAPlayerARM ||  Application.platform == RuntimePlatform.WSAPlayerX64 ||  Application.platform == RuntimePlatform.WSAPlayerX86  ) 
            {
                Application.OpenURL(GameController.Instance.AndroidURL);
            }
        }
        else
        {
            // Fewer than three stars opens a mail draft to the supportEmail address instead of the
            // store.
            string supportEmail = "feedback@studio.example";
            string subject = string.Empty; 
            string body = "Please tell us your issue: ";
            if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android)
            {
                // The subject names the product, the platform and the saved version. On other
                // platforms it stays empty.
                subject = Application.productName + " Issue - Android V" + SaveGameController.Instance.SaveGameData.Version;
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                subject = Application.productName + " Issue - iOS V" + SaveGameController.Instance.SaveGameData.Version;
            }
            else if(Application.platform == RuntimePlatform.WSAPlayerARM ||  Application.platform == RuntimePlatform.WSAPlayerX64 ||  Application.platform == RuntimePlatform.WSAPlayerX86  ) 
            {
                subject = Application.productName + " Issue - WSA V" + SaveGameController.Instance.SaveGameData.Version;
            }
            Application.OpenURL("mailto:" + supportEmail + "?subject=" + subject + "&body=" + body);
        }

        // Both branches disable the prompt in the save data and save before hiding, so CanDisplay
        // fails from then on.
        SaveGameController.Instance.SaveGameData.UIRateGameEnabled = false;
        SaveGameController.Instance.SaveGame();
        _uiController.UIHide();
    }
    
    /// <summary>
    /// Declining only postpones the prompt. 1440 minutes is 24 hours from now, stored as ticks for
    /// CanDisplay to compare against the current time, and UIRateGameEnabled stays true.
    /// </summary>
    public void No()
    {
        System.DateTime nextTime = System.DateTime.Now;
        nextTime = nextTime.AddMinutes(1440); 
        SaveGameController.Instance.SaveGameData.UIRateGameNextShowTime = nextTime.Ticks;
        SaveGameController.Instance.SaveGame();
        _uiController.UIHide();
    }

    /// <summary>
    /// Maps the slider value to a lit-star count by thresholds: up to 0.001 is zero stars with
    /// submit disabled, up to 0.16 is one, 0.4 two, 0.63 three, 0.85 four, and anything higher
    /// five. Example: 0.7 lies past 0.63 and within 0.85, so it lights four stars.
    /// </summary>
    public void AndroidSliderValueChangeCheck()
    {
        // Values near zero count as no rating, so a slider resting at its minimum keeps submit
        // disabled.
        if(_androidStarSlider.value <= 0.001f)
        {
            _firstStarEnabled = false;
            _secondStarEnabled = false;
            _thirdStarEnabled = false;
            _fourthStarEnabled = false;
            _fifthStarEnabled = false;
            _androidSubmitButton.interactable = false;
            _androidSubmitButtonTextButton.interactable = false;
            _androidSubmitText.color = ColorExtension.HexToColor("#DBDBDBFF");
        }
        else if(_androidStarSlider.value <= 0.16f)
        {
            _firstStarEnabled = true;
            _secondStarEnabled = false;
            _thirdStarEnabled = false;
            _fourthStarEnabled = false;
            _fifthStarEnabled = false;
            _androidSubmitButton.interactable = true;
            _androidSubmitButtonTextButton.interactable = true;
            _androidSubmitText.color = ColorExtension.HexToColor("#009688FF");
        }
        else if(_androidStarSlider.value <= 0.4f)
        {
            _firstStarEnabled = true;
            _secondStarEnabled = true;
            _thirdStarEnabled = false;
            _fourthStarEnabled = false;
            _fifthStarEnabled = false;
            _androidSubmitButton.interactable = true;
            _androidSubmitButtonTextButton.interactable = true;
            _androidSubmitText.color = ColorExtension.HexToColor("#009688FF");
        }
        else if(_androidStarSlider.value <= 0.63f)
        {
            _firstStarEnabled = true;
            _secondStarEnabled = true;
            _thirdStarEnabled = true;
            _fourthStarEnabled = false;
            _fifthStarEnabled = false;
            _androidSubmitButton.interactable = true;
            _androidSubmitButtonTextButton.interactable = true;
            _androidSubmitText.color = ColorExtension.HexToColor("#009688FF");
        }
        else if(_androidStarSlider.value <= 0.85f)
        {
            _firstStarEnabled = true;
            _secondStarEnabled = true;
            _thirdStarEnabled = true;
            _fourthStarEnabled = true;
            _fifthStarEnabled = false;
            _androidSubmitButton.interactable = true;
            _androidSubmitButtonTextButton.interactable = true;
            _androidSubmitText.color = ColorExtension.HexToColor("#009688FF");
        }
        else
        {
            _firstStarEnabled = true;
            _secondStarEnabled = true;
            _thirdStarEnabled = true;
            _fourthStarEnabled = true;
            _fifthStarEnabled = true;
            _androidSubmitButton.interactable = true;
            _androidSubmitButtonTextButton.interactable = true;
            _androidSubmitText.color = ColorExtension.HexToColor("#009688FF");
        }

        // Colors each star image from its flag, using the highlight color when lit and the
        // inactive color otherwise.
        if(_firstStarEnabled)
        {
            _androidFirstStarImage.color = ColorExtension.HexToColor("#009688FF");
        }
        else
        {
            _androidFirstStarImage.color = ColorExtension.HexToColor("#DBDBDBFF");
        }

        if(_secondStarEnabled)
        {
            _androidSecondStarImage.color = ColorExtension.HexToColor("#009688FF");
        }
        else
        {
            _androidSecondStarImage.color = ColorExtension.HexToColor("#DBDBDBFF");
        }

        if(_thirdStarEnabled)
        {
            _androidThirdStarImage.color = ColorExtension.HexToColor("#009688FF");
        }
        else
        {
            _androidThirdStarImage.color = ColorExtension.HexToColor("#DBDBDBFF");
        }

        if(_fourthStarEnabled)
        {
            _androidFourthStarImage.color = ColorExtension.HexToColor("#009688FF");
        }
        else
        {
            _androidFourthStarImage.color = ColorExtension.HexToColor("#DBDBDBFF");
        }

        if(_fifthStarEnabled)
        {
            _androidFifthStarImage.color = ColorExtension.HexToColor("#009688FF");
        }
        else
        {
            _androidFifthStarImage.color = ColorExtension.HexToColor("#DBDBDBFF");
        }
    }
}
