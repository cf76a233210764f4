// The example host's scenes, built in code as the engine would load them: objects, components and
// serialized fields, then woken by the stand-in engine. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each scene name maps to the method that builds its objects; Host.Start loads "Load" by the
    /// name registered here.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Load", BuildLoad);
        Engine.RegisterScene("Game", BuildGame);
    }

    static void BuildLoad()
    {
        // The splash root gets a RectTransform so its UI child lays out under it.
        GameObject splash = new GameObject("Splash", typeof(RectTransform));
        Image logo = Ui<Image>("Logo", splash.transform);
        // Set writes a private serialized field by name, so each string must match a field on that
        // component exactly.
        Set(splash.AddComponent<LoadSceneController>(), "_ixdetroLogoImage", logo);
    }

    static void BuildGame()
    {
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        // The camera controller sits on the camera's own object.
        camera.gameObject.AddComponent<UWPCameraController>();

        // The singletons first: this order stands in for the engine's script execution order.
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        // GameController's serialized fields are filled right after AddComponent, while the other
        // singletons are still being made below.
        Set(game, "_defaultIconRoundedSprite", new Sprite());
        Set(game, "_androidURL", "https://play.google.com/store/apps/details?id=com.example.checkers");
        Set(game, "_iOSURL", "https://apps.apple.com/app/id0000000000?mt=8");
        // SaveGameController and FairnessController share one object, and the fairness target
        // score is 120.
        GameObject save = new GameObject("SaveGameController");
        save.AddComponent<SaveGameController>();
        Set(save.AddComponent<FairnessController>(), "_targetScore", 120);
        AudioAsset audioAsset = ScriptableObject.CreateInstance<AudioAsset>();
        // The music clip holds 44100 × 60 samples at 44100 Hz, which is one minute of mono audio.
        audioAsset.BackgroundMusicDictionary[AudioController.BackgroundMusicType.Default] = AudioClip.Create("Music", 44100 * 60, 1, 44100, false);
        // Every SoundEffectType gets an entry, so a lookup for any effect finds a clip. Each clip
        // is 44100 / 4 = 11025 samples, a quarter second.
        foreach (AudioController.SoundEffectType type in Enum.GetValues(typeof(AudioController.SoundEffectType)))
            audioAsset.SoundEffectDictionary[type] = new SoundEffectData { AudioClip = AudioClip.Create(type.ToString(), 44100 / 4, 1, 44100, false) };
        // AssetController holds the audio asset built above.
        Set(new GameObject("AssetController").AddComponent<AssetController>(), "_audioAsset", audioAsset);
        GameObject audio = new GameObject("AudioController");
        // The scene's AudioListener sits on the audio controller's object.
        audio.AddComponent<AudioListener>();
        audio.AddComponent<AudioController>();
        // The pool is kept so its canvas and pool table can be set once the canvas exists.
        PoolController pool = new GameObject("PoolController").AddComponent<PoolController>();
        GameObject analytics = new GameObject("UnityAnalyticsController");
        analytics.AddComponent<UnityAnalyticsController>();
        // The analytics tracker shares the analytics controller's object.
        analytics.AddComponent<AnalyticsTracker>();
        AdController ads = new GameObject("AdController").AddComponent<AdController>();
        // This fills six ids, one field per platform and ad kind; for example,
        // "_androidBannerAdUnitId" gets "test-android-Banner". AdController reads the iOS ids only
        // on iPhone.
        foreach (string platform in new[] { "android", "iOS" })
            foreach (string unit in new[] { "Banner", "Interstitial", "RewardBasedVideo" })
                Set(ads, "_" + platform + unit + "AdUnitId", "test-" + platform + "-" + unit);
        // Two coin products are set up, for 100 and 500 coins.
        Set(new GameObject("IAPController").AddComponent<IAPController>(), "_iapProductDataList", new List<IAPProductData>
        {
            new IAPProductData { ID = "coins100", Price = "0.99", Amount = 100, Currency = IAPProductData.CurrencyType.Coin },
            new IAPProductData { ID = "coins500", Price = "3.99", Amount = 500, Currency = IAPProductData.CurrencyType.Coin },
        });
        // marketing, world and colors are kept so they can be wired to UI built further down.
        UIMarketingController marketing = new GameObject("UIMarketingController").AddComponent<UIMarketingController>();
        new GameObject("DebugFile").AddComponent<DebugFile>();
        WorldController world = new GameObject("WorldController").AddComponent<WorldController>();
        new GameObject("PlayerController").AddComponent<PlayerController>();
        new GameObject("OpponentController").AddComponent<OpponentController>();
        ColorChanger colors = new GameObject("ColorChanger").AddComponent<ColorChanger>();
        GameObject misc = new GameObject("Misc");
        misc.AddComponent<Demo>();
        misc.AddComponent<ScriptTemplate>();
        new GameObject("NotOnUWP").AddComponent<GameObjectDisabledNotOnUWP>();
        new GameObject("OnUWP").AddComponent<GameObjectDisabledOnUWP>();

        // The UI: a canvas with the shared backdrop and the 14 panels.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1080, 1920);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();
        UIController ui = canvas.AddComponent<UIController>();
        Set(ui, "_hideAllExceptFirstUIOnLaunch", true);
        // The backdrop is the canvas's first child, so the panels added later come after it among
        // its siblings.
        Image backdrop = Ui<Image>("Backdrop", canvas.transform);
        // A click on the backdrop calls UIController.UIBackground, and the controller also holds
        // the backdrop object itself.
        Click(backdrop.gameObject.AddComponent<Button>(), ui.UIBackground);
        Set(ui, "_uiBackgroundGO", backdrop.gameObject);
        Transform poolContainer = Ui<RectTransform>("TextPool", canvas.transform);
        // The floating text template gets its own RectTransform, text and pool animation. It is
        // handed to Engine.Asset and never parented to the canvas.
        GameObject textPrefab = new GameObject("FloatingText", typeof(RectTransform), typeof(TextMeshProUGUI), typeof(UITextMiscAnimateAndPool));
        Engine.Asset(textPrefab);
        Set(pool, "_uiCanvasRectTransform", canvas.transform);
        // Only the Text pool exists: five copies of the template, kept under TextPool. The pool
        // also needs the canvas transform set on the line above.
        pool.PoolDictionary = new Dictionary<PoolController.PoolType, PoolData> { [PoolController.PoolType.Text] = new PoolData { GameObjectPrefab = textPrefab, ContainerTransform = poolContainer, Amount = 5 } };

        // These lists fill as panels and menu buttons are made, and go to ColorChanger at the end,
        // so the color fields are set only once every panel exists.
        List<TextMeshProUGUI> titles = new List<TextMeshProUGUI>();
        List<Button> primaryButtons = new List<Button>();
        List<Image> panelImages = new List<Image>();
        // Each panel is a root carrying a UIAnimator with its display and hide animations named,
        // plus its controller T. Inside sit an image named name + "Content" and a title text named
        // name + "Title" that shows the panel name. The content transform is returned, so callers
        // reach T through its parent. Host matches panels to the active UI by name, so each name
        // must equal its UIType.
        Transform Panel<T>(string name, string display, string hide) where T : Component
        {
            GameObject panel = new GameObject(name, typeof(RectTransform));
            panel.transform.SetParent(canvas.transform, false);
            UIAnimator animator = panel.AddComponent<UIAnimator>();
            Set(animator, "_displayAnimation", display);
            Set(animator, "_hideAnimation", hide);
            panel.AddComponent<T>();
            Image content = Ui<Image>(name + "Content", panel.transform);
            panelImages.Add(content);
            titles.Add(Text(name + "Title", content.transform, name));
            return content.transform;
        }
        // Menu buttons also get an Image and an Outline and join the primary color list, unlike
        // the plain buttons made with Click(Ui<Button>(...)).
        Button MenuButton(string name, Transform parent, UnityAction action)
        {
            Button button = Click(Ui<Button>(name, parent), action);
            button.gameObject.AddComponent<Image>();
            button.gameObject.AddComponent<Outline>();
            primaryButtons.Add(button);
            return button;
        }

        // Game: the HUD and the board.
        Transform gameUi = Panel<UIGame>("Game", "TopToCenter", "CenterToTop");
        // Pause sits on the Game panel and opens the pause screen.
        MenuButton("Pause", gameUi, ui.UIPause);
        // The score text starts at "00:00" and carries its own UIViewScore, which is given the
        // same text back through Find by name.
        Set(Text("Score", gameUi, "00:00").gameObject.AddComponent<UIViewScore>(), "_scoreText", Find<TextMeshProUGUI>(gameUi, "Score"));
        // Host.Show reads Score, PlayerCaught, EnemyCaught and Difficulty by name, so these names
        // must stay unique in the scene.
        Set(world, "_playerCaughtPieceCounter", Text("PlayerCaught", gameUi, "x0"));
        Set(world, "_enemyCaughtPieceCounter", Text("EnemyCaught", gameUi, "x0"));
        Set(world, "_difficultyText", Text("Difficulty", gameUi, "Normal"));
        // The board goes into the Game content after the HUD texts.
        BuildBoard(gameUi);

        // Main menu.
        Transform menu = Panel<UIMainMenu>("MainMenu", "TopToCenter", "CenterToTop");
        // The title made by Panel is found by name and given a scale animation that starts by
        // itself, scaling to 1.1 in both directions.
        menu.Find("MainMenuTitle").gameObject.AddComponent<TransformScaleAnimator>();
        Set(menu.Find("MainMenuTitle").GetComponent<TransformScaleAnimator>(), "_animateOnStart", true);
        Set(menu.Find("MainMenuTitle").GetComponent<TransformScaleAnimator>(), "_animationScale", new Vector2(1.1f, 1.1f));
        Button play = MenuButton("Play", menu, ui.UIGame);
        // The ripple image is a child of Play and is handed to the button's native animation.
        Image ripple = Ui<Image>("Ripple", play.transform);
        Set(play.gameObject.AddComponent<UIButtonAndroidNativeAnimation>(), "_circleImage", ripple);
        MenuButton("Options", menu, ui.UIOptions);
        MenuButton("Shop", menu, ui.UIShop);
        MenuButton("Credits", menu, ui.UICredits);
        // Rate calls GameController directly rather than going through UIController.
        MenuButton("Rate", menu, game.RateGame);
        // The coin text carries a UIViewCoin, which holds the same text. AdController's reward
        // calls UpdateCoinText on the first UIViewCoin it finds.
        Set(Text("Coins", menu, "0").gameObject.AddComponent<UIViewCoin>(), "_coinText", Find<TextMeshProUGUI>(menu, "Coins"));
        // The difficulty picker scrolls two pages inside its content, Normal then Hard. Host's set
        // command moves it by horizontal position and then ends the drag.
        ScrollRect picker = Ui<ScrollRect>("DifficultyPicker", menu);
        picker.content = Ui<RectTransform>("Pages", picker.transform);
        Text("Normal", picker.content, "Normal");
        Text("Hard", picker.content, "Hard");
        // The snap scroll component is handed to WorldController.
        Set(world, "_uiScrollRectSnapScroll", picker.gameObject.AddComponent<UIScrollRectSnapScroll>());
        // The cross-promotion button calls the marketing controller, which also holds the button,
        // its image and the remove-ads object.
        Button crossPromotion = Click(Ui<Button>("CrossPromotion", menu), marketing.CrossPromotion);
        Set(marketing, "_crossPromotionButton", crossPromotion);
        Set(marketing, "_crossPromotionImage", crossPromotion.gameObject.AddComponent<Image>());
        Set(marketing, "_removeAdsGameObject", Ui<Button>("RemoveAds", menu).gameObject);
        // Every value of the cross-promotion enum gets a sprite and one store address per
        // platform, with the enum value built into each address.
        Set(marketing, "_crossPromotionGameDictionary", Enum.GetValues(typeof(UIMarketingController.CrossPromotionGameNameType)).Cast<UIMarketingController.CrossPromotionGameNameType>()
            .ToDictionary(name => name, name => new CrossPromotionGameData { Sprite = new Sprite(), AndroidURL = "https://play.google.com/store/apps/details?id=com.example." + name, IOSURL = "https://apps.apple.com/app/id000000000" + (int)name }));

        // Options.
        Transform options = Panel<UIOptions>("Options", "RightToCenter", "CenterToRight");
        // Panel returns the content, so the controller sits on the content's parent.
        UIOptions uiOptions = options.parent.GetComponent<UIOptions>();
        // Each control is wired both ways: UIOptions holds it in a field, and changes to it call
        // back into UIOptions.
        Set(uiOptions, "_backgroundMusicSlider", Slide(Ui<Slider>("Music", options), uiOptions.SetBackgroundMusicVolume));
        Set(uiOptions, "_soundEffectsSlider", Slide(Ui<Slider>("Effects", options), uiOptions.SetSoundEffectsVolume));
        Set(uiOptions, "_vibrateToggle", Switch(Ui<Toggle>("Vibrate", options), uiOptions.SwitchVibrate));
        // Switch ignores the new bool, so SwitchVibrate and SwitchTutorial run on every flip in
        // either direction.
        Set(uiOptions, "_tutorialToggle", Switch(Ui<Toggle>("TutorialSwitch", options), uiOptions.SwitchTutorial));
        Click(Ui<Button>("Reset", options), uiOptions.ConfirmResetGame);
        Click(Ui<Button>("Restore", options), uiOptions.RestoreIAP);
        // The back button here, like those on the other panels, just calls UIHide.
        Click(Ui<Button>("OptionsBack", options), ui.UIHide);

        // Credits.
        Transform credits = Panel<UICredits>("Credits", "LeftToCenter", "CenterToLeft");
        // The credits controller is reached through the content's parent, as with the other
        // panels.
        UICredits uiCredits = credits.parent.GetComponent<UICredits>();
        Click(Ui<Button>("Store", credits), uiCredits.IxdetroGames);
        Click(Ui<Button>("Facebook", credits), uiCredits.IxdetroGamesFacebook);
        Click(Ui<Button>("CreditsBack", credits), ui.UIHide);

        // Shop: eight themes with plain integer prices.
        Transform shop = Panel<UIShop>("Shop", "BottomToCenter", "CenterToBottom");
        UIShop uiShop = shop.parent.GetComponent<UIShop>();
        TextMeshProUGUI[] prices = new TextMeshProUGUI[8], infos = new TextMeshProUGUI[8];
        for (int i = 0; i < 8; i++)
        {
            // The loop variable is copied so each item's lambda keeps its own index. Capturing i
            // instead would give every item i's final value, 8.
            int index = i;
            Button item = Click(Ui<Button>("Item" + i, shop), () => uiShop.InteractItem(index));
            // Each price text sits in a badge inside its item. Prices are i × 50, from 0 for Item0
            // to 350 for Item7.
            prices[i] = Text("Price" + i, Ui<RectTransform>("PriceBadge" + i, item.transform), (i * 50).ToString());
            infos[i] = Text("Info" + i, item.transform, "");
        }
        // Both arrays are indexed by item number, the same index that InteractItem receives.
        Set(uiShop, "_itemPriceTextArray", prices);
        Set(uiShop, "_itemInfoTextArray", infos);
        Click(Ui<Button>("IAPShop", shop), ui.UIIAPShop);
        UIConfirm uiConfirm = null;
        // uiConfirm is still null here. The lambda captures the variable, which is assigned when
        // the Confirm panel is built below, before any click can run it.
        Button freeCoins = Click(Ui<Button>("FreeCoins", shop), () => uiConfirm.RewardBasedVideoAdItem());
        // The color animator goes on the FreeCoins button's own object and starts by itself.
        Set(freeCoins.gameObject.AddComponent<Image>().gameObject.AddComponent<UIImageColorAnimator>(), "_animateOnStart", true);
        Click(Ui<Button>("ShopBack", shop), ui.UIHide);

        // Coin shop.
        Transform iapShop = Panel<UIIAPShop>("IAPShop", "RightToCenter", "CenterToRight");
        UIIAPShop uiIapShop = iapShop.parent.GetComponent<UIIAPShop>();
        // Both buy buttons call the coin shop's example purchases.
        Click(Ui<Button>("Buy100", iapShop), uiIapShop.BuyFirstExampleItem);
        Click(Ui<Button>("Buy200", iapShop), uiIapShop.BuySecondExampleItem);
        Click(Ui<Button>("IAPShopBack", iapShop), ui.UIHide);

        // Pause.
        Transform pause = Panel<UIPause>("Pause", "ScaleSmallToNormalAtCenter", "ScaleNormalToSmallAtCenter");
        // Resume hides the pause screen and carries a pause scale animator; Home goes back to the
        // main menu.
        Click(Ui<Button>("Resume", pause), ui.UIHide).gameObject.AddComponent<TransformScalePauseAnimator>();
        Click(Ui<Button>("Home", pause), ui.UIMainMenu);

        // Continue offer.
        Transform gameContinue = Panel<UIGameContinue>("GameContinue", "ScaleBigToNormalAtCenter", "ScaleNormalToBigAtCenter");
        UIGameContinue uiGameContinue = gameContinue.parent.GetComponent<UIGameContinue>();
        Set(uiGameContinue, "_progressBarImage", Ui<Image>("ProgressBar", gameContinue));
        Click(Ui<Button>("ContinueYes", gameContinue), uiGameContinue.Yes);
        // No only hides the offer. UIGameContinue keeps the No object, alongside the progress bar
        // image.
        Set(uiGameContinue, "_noButtonGameObject", Click(Ui<Button>("ContinueNo", gameContinue), ui.UIHide).gameObject);

        // Game over.
        Transform gameOver = Panel<UIGameOver>("GameOver", "TopToCenter", "CenterToTop");
        UIGameOver uiGameOver = gameOver.parent.GetComponent<UIGameOver>();
        // The result and coins-won texts belong to WorldController, while the round time and high
        // score texts belong to UIGameOver.
        Set(world, "_gameOverText", Text("Result", gameOver, ""));
        Set(world, "_coinText", Text("CoinsWon", gameOver, ""));
        Set(uiGameOver, "_scoreText", Text("RoundTime", gameOver, ""));
        Set(uiGameOver, "_highScoreText", Text("HighScore", gameOver, ""));
        // Play again starts a round through UIController.UIGame, as Play on the menu does.
        Button again = Click(Ui<Button>("PlayAgain", gameOver), ui.UIGame);
        Set(again.gameObject.AddComponent<Image>().gameObject.AddComponent<UIImageSpriteAnimator>(), "_animationSprite", new Sprite());
        Set(again.GetComponent<UIImageSpriteAnimator>(), "_animateOnStart", true);
        Click(Ui<Button>("GameOverHome", gameOver), ui.UIMainMenu);

        // Tutorial, with its jump and movement hints.
        Transform tutorial = Panel<UITutorial>("Tutorial", "BottomToCenter", "CenterToBottom");
        // The jump hint holds a player image, an enemy object and two step targets, all as
        // children of the hint.
        TutorialJumpAnimator jump = Ui<TutorialJumpAnimator>("JumpHint", tutorial);
        Set(jump, "_playerImage", Ui<Image>("JumpPlayer", jump.transform));
        Set(jump, "_enemyImage", Ui<Image>("JumpEnemy", jump.transform).gameObject);
        Set(jump, "_movement1", Ui<RectTransform>("JumpStep1", jump.transform));
        Set(jump, "_movement2", Ui<RectTransform>("JumpStep2", jump.transform));
        // The step targets are placed apart, at (100, 100) and (200, 200); the move target below
        // sits at (-100, 100).
        jump.transform.Find("JumpStep1").localPosition = new Vector3(100, 100);
        jump.transform.Find("JumpStep2").localPosition = new Vector3(200, 200);
        TutorialMovementAnimator movement = Ui<TutorialMovementAnimator>("MoveHint", tutorial);
        Set(movement, "_playerImage", Ui<Image>("MovePlayer", movement.transform));
        Set(movement, "_movingToLeftImage", Ui<Image>("MoveTarget", movement.transform));
        movement.transform.Find("MoveTarget").localPosition = new Vector3(-100, 100);
        Click(Ui<Button>("TutorialOK", tutorial), ui.UIHide);

        // Countdown.
        Transform countdown = Panel<UICountdown>("Countdown", "ScaleSmallToNormalAtCenter", "ScaleNormalToSmallAtCenter");
        // The countdown text starts empty, and the countdown's _seconds field is set to 3.
        Set(countdown.parent.GetComponent<UICountdown>(), "_countdownText", Text("Count", countdown, ""));
        Set(countdown.parent.GetComponent<UICountdown>(), "_seconds", 3);

        // Rate prompt.
        Transform rate = Panel<UIRateGame>("RateGame", "ScaleSmallToNormalAtCenter", "ScaleNormalToSmallAtCenter");
        UIRateGame uiRate = rate.parent.GetComponent<UIRateGame>();
        // The Android rating group holds the icon, question, five stars, star slider and submit
        // buttons, and UIRateGame keeps it as one object.
        GameObject android = Ui<RectTransform>("RateAndroid", rate).gameObject;
        Set(uiRate, "_androidGameObject", android);
        Set(uiRate, "_androidIconImage", Ui<Image>("RateIcon", android.transform));
        Set(uiRate, "_androidTitleText", Text("RateQuestion", android.transform, ""));
        string[] stars = { "First", "Second", "Third", "Fourth", "Fifth" };
        // The five star fields, _androidFirstStarImage to _androidFifthStarImage, are built from
        // these names.
        foreach (string star in stars) Set(uiRate, "_android" + star + "StarImage", Ui<Image>(star + "Star", android.transform));
        Set(uiRate, "_androidStarSlider", Ui<Slider>("Stars", android.transform));
        Set(uiRate, "_androidSubmitButton", Click(Ui<Button>("Submit", android.transform), uiRate.Yes));
        // Both submit buttons call Yes. This second one carries the SUBMIT text, so Host.Show
        // lists it as text rather than as a bracketed button.
        Button submitText = Click(Ui<Button>("SubmitText", android.transform), uiRate.Yes);
        submitText.gameObject.AddComponent<TextMeshProUGUI>().text = "SUBMIT";
        Set(uiRate, "_androidSubmitButtonTextButton", submitText);
        Click(Ui<Button>("RateNo", android.transform), uiRate.No);

        // Confirm and info.
        Transform confirm = Panel<UIConfirm>("Confirm", "ScaleSmallToNormalAtCenter", "ScaleNormalToSmallAtCenter");
        // This assigns the variable captured by the FreeCoins lambda on the Shop panel.
        uiConfirm = confirm.parent.GetComponent<UIConfirm>();
        // The title uses the text Panel already made, found by its name.
        Set(uiConfirm, "_titleText", confirm.Find("ConfirmTitle").GetComponent<TextMeshProUGUI>());
        Set(uiConfirm, "_contentText", Text("ConfirmText", confirm, ""));
        Click(Ui<Button>("Yes", confirm), uiConfirm.Yes);
        Click(Ui<Button>("No", confirm), ui.UIHide);
        Transform info = Panel<UIInfo>("Info", "ScaleBigToNormalAtCenter", "ScaleNormalToBigAtCenter");
        Set(info.parent.GetComponent<UIInfo>(), "_titleText", info.Find("InfoTitle").GetComponent<TextMeshProUGUI>());
        Set(info.parent.GetComponent<UIInfo>(), "_contentText", Text("InfoText", info, ""));
        // OK only hides the info panel, and UIInfo also holds the button.
        Set(info.parent.GetComponent<UIInfo>(), "_okButton", Click(Ui<Button>("OK", info), ui.UIHide));

        // The draggable sits directly on the canvas, outside every panel, so Host always treats it
        // as on screen.
        Ui<DragHandler>("Draggable", canvas.transform);
        // Panel titles and the backdrop take the secondary color; menu buttons and panel contents
        // take the primary color.
        Set(colors, "_textToMakeSecondary", titles.ToArray());
        Set(colors, "_buttonToMakePrimary", primaryButtons.ToArray());
        Set(colors, "_imageToMakePrimary", panelImages.ToArray());
        Set(colors, "_imageToMakeSecondary", new[] { backdrop });
    }

    // 8 rows of 8 squares, row 0 at the bottom; the 32 playable ones carry a Toggle in one group.
    static void BuildBoard(Transform parent)
    {
        Board board = Ui<Board>("Board", parent);
        // All playable squares join this one ToggleGroup.
        ToggleGroup group = board.gameObject.AddComponent<ToggleGroup>();
        List<Piece> white = new List<Piece>(), black = new List<Piece>();
        for (int row = 0; row < 8; row++)
        {
            // Each row array holds all eight squares, light ones included, indexed by column.
            BoardPiece[] squares = new BoardPiece[8];
            for (int col = 0; col < 8; col++)
            {
                BoardPiece square = Ui<BoardPiece>(row + "," + col, board.transform);
                // Squares are 100 apart and centred: column 0 sits at x -350 and column 7 at x
                // 350, and rows are placed the same way on y.
                square.transform.localPosition = new Vector3(col * 100 - 350, row * 100 - 350);
                square.gameObject.AddComponent<Image>();
                // x holds the row and y the column.
                square.x = row;
                square.y = col;
                squares[col] = square;
                // Squares where row + column is even, such as 0,0, get no toggle or piece. The
                // rest, four per row, make the 32 playable squares.
                if ((row + col) % 2 == 0) continue;
                square.gameObject.AddComponent<Toggle>().group = group;
                // Only squares in rows 0 and 7 are marked as board ends.
                Set(square, "_endOfBoard", row == 0 || row == 7);
                // Rows 3 and 4 start empty.
                if (row > 2 && row < 5) continue;
                List<Piece> side = row < 3 ? white : black;
                // Rows 0 to 2 take white pieces and rows 5 to 7 black, 12 each, numbered in build
                // order from White1 to White12 and Black1 to Black12.
                Piece piece = Ui<Piece>((row < 3 ? "White" : "Black") + (side.Count + 1), square.transform);
                piece.gameObject.AddComponent<Image>();
                piece.ChangeType(row < 3 ? BoardPiece.BoardType.White : BoardPiece.BoardType.Black);
                // Each piece has a crown image, hidden at the start.
                Ui<Image>(piece.name + "Crown", piece.transform).gameObject.SetActive(false);
                side.Add(piece);
            }
            // Row fields are numbered from 1, so row 0 goes to _boardRowArray1 and row 7 to
            // _boardRowArray8.
            Set(board, "_boardRowArray" + (row + 1), squares);
        }
        // White pieces are the player's and black pieces the opponent's.
        Set(board, "_playerPieceArray", white.ToArray());
        Set(board, "_opponentPieceArray", black.ToArray());
    }

    static T Ui<T>(string name, Transform parent) where T : Component
    {
        // Each UI object gets a RectTransform at creation. SetParent with false keeps its local
        // position rather than its world position.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        // Asking for a RectTransform returns the one already made, since an object cannot take a
        // second transform.
        return typeof(T) == typeof(RectTransform) ? (T)(Component)go.transform : go.AddComponent<T>();
    }

    static TextMeshProUGUI Text(string name, Transform parent, string text)
    {
        TextMeshProUGUI label = Ui<TextMeshProUGUI>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Find searches only the direct children of parent.
    /// </summary>
    static T Find<T>(Transform parent, string name) => parent.Find(name).GetComponent<T>();

    static Button Click(Button button, UnityAction action)
    {
        // AddListener adds to any listeners already present, so wiring the same button twice runs
        // its action twice.
        button.onClick.AddListener(action);
        return button;
    }

    static Slider Slide(Slider slider, UnityAction<float> action)
    {
        slider.onValueChanged.AddListener(action);
        return slider;
    }

    static Toggle Switch(Toggle toggle, UnityAction action)
    {
        // The toggle's new value is dropped before the action runs.
        toggle.onValueChanged.AddListener(value => action());
        return toggle;
    }

    /// <summary>
    /// Every field write in the scenes goes through Engine.Set.
    /// </summary>
    static void Set(object target, string field, object value) => Engine.Set(target, field, value);
}
