/*
 * These tests drive the game through a Play session: each test scripts input with Run commands
 * (click, wait, call, set, pointer) and checks the returned output, the DebugLog, fields of
 * play.Save, the current screen and scene objects. Passing a session's DataPath to a new Play
 * reloads what the first session saved, which is how persistence is checked. The helpers at the
 * top are shared: Win stages a one-move win, Net flips reachability, Sample polls a value over
 * game time, and Events pulls analytics names out of output. Tests write static engine state such
 * as Application.platform and internetReachability themselves before they assert on behaviour that
 * depends on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>Ads, store, marketing, audio, analytics, pool, animations, helpers and editor buttons.</summary>
public class ServiceTests
{
    /// <summary>
    /// Net compares only against Online, so any other string, Offline included, means not
    /// reachable.
    /// </summary>
    const string Online = "online", Offline = "offline";

    // A white man at 2,1 takes the last black piece: the round is won.
    static string Win(Play play)
    {
        // Arrange is static and sets the board before the clicks are played. The 2-second wait
        // lets the round-end sequence run, so the returned output already holds the game-over, ad
        // and analytics lines that callers search.
        Play.Arrange("......../......../......../......../..b...../.w....../......../........");
        return play.Run("click 2,1", "click 4,3", "wait 2");
    }

    /// <summary>
    /// Application.internetReachability is written directly, so the game sees the change on its
    /// next check, with no restart.
    /// </summary>
    static void Net(string state) => Application.internetReachability = state == Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

    static GameObject Go(string name) => Play.Named<Transform>(name).gameObject;

    /// <summary>
    /// Panels are found by naming convention: "Shop" looks up the RectTransform named
    /// "ShopContent".
    /// </summary>
    static RectTransform Content(string panel) => Play.Named<RectTransform>(panel + "Content");

    /// <summary>
    /// Only x and y are compared, each within 0.01, and z is ignored. The failure message shows the
    /// actual vector.
    /// </summary>
    static void At(float x, float y, Vector3 v) => Assert.True(Math.Abs(v.x - x) < 0.01f && Math.Abs(v.y - y) < 0.01f, "at " + v);

    // Samples a value every 0.05 s of game time.
    static List<float> Sample(Play play, float seconds, Func<float> value)
    {
        List<float> values = new List<float>();
        // Each value is read after its wait, so the first sample is taken 0.05 s in, not at the
        // starting state.
        for (int i = 0; i < seconds / 0.05f; i++) { play.Run("wait 0.05"); values.Add(value()); }
        return values;
    }

    /// <summary>
    /// Keeps only lines that start with "[analytics] " and drops that 12-character prefix, so
    /// "[analytics] GamePlay" becomes "GamePlay".
    /// </summary>
    static string[] Events(string output) => output.Split('\n').Where(l => l.StartsWith("[analytics] ")).Select(l => l.Substring(12)).ToArray();

    [Fact]
    public void Cross_promotion_opens_game_ignores_it_offers_next_remove_ads_only_with_ads()
    {
        string data;
        using (Play play = new Play())
        {
            Assert.True(Go("RemoveAds").activeSelf);
            // The first promotion opens the first game and records it in the save's ignore list,
            // which the second session then reads.
            Assert.Contains("[device] open URL: https://play.google.com/store/apps/details?id=com.example.GameOne", play.Run("click CrossPromotion"));
            Assert.Equal(new[] { UIMarketingController.CrossPromotionGameNameType.GameOne }, play.Save.CrossPromotionGameNameIgnoreList);
            play.Save.AdsEnabled = false;
            // The RemoveAds button is only checked again after leaving Options, so the round trip
            // is what makes it pick up the cleared AdsEnabled flag.
            play.Run("click Options", "click OptionsBack");
            Assert.False(Go("RemoveAds").activeSelf);
            data = play.DataPath;
        }
        using (Play play = new Play(data))
        {
            // The reloaded ignore list already holds GameOne, so the offer moves on to GameTwo.
            Assert.Contains("id=com.example.GameTwo", play.Run("click CrossPromotion"));
            Application.platform = RuntimePlatform.IPhonePlayer;
            Assert.Contains("[device] open URL: https://apps.apple.com/app/id0000000002", play.Run("click CrossPromotion"));
            // After these clicks the promotion button itself is inactive.
            Assert.False(Go("CrossPromotion").activeSelf);
        }
    }

    [Fact]
    public void Game_over_counts_ad_delay_down_interstitial_only_at_zero_with_ads_enabled()
    {
        using (Play play = new Play())
        {
            // Starting at 1, game over lowers the counter to 0. At zero the banner is hidden, the
            // interstitial plays, and then the banner comes back, in that order.
            play.Save.AdDelayCounter = 1;
            Assert.Contains("[ads] banner shown", play.StartRound());
            string end = Win(play);
            Assert.Equal(0, play.Save.AdDelayCounter);
            Assert.Contains("[ads] banner hidden\n[ads] interstitial shown\n[ads] banner shown", end);

            // Starting at 2, the counter only drops to 1, so no interstitial is shown, but the
            // banner is still shown again after game over.
            play.Save.AdDelayCounter = 2;
            play.PlayAgain();
            end = Win(play);
            Assert.Equal(1, play.Save.AdDelayCounter);
            Assert.DoesNotContain("interstitial", end);
            Assert.Contains("[ads] banner shown", end);

            play.Save.AdDelayCounter = 0;
            play.Save.AdsEnabled = false;
            end = play.PlayAgain() + Win(play);
            // Checking the screen proves the round really ended, so the missing "shown" lines come
            // from AdsEnabled being false and not from an unfinished round.
            Assert.Equal(UIController.UIType.GameOver, play.Screen);
            Assert.DoesNotContain("shown", end);
        }
    }

    [Fact]
    public void Restore_answers_unpaid_and_grants_nothing_a_purchase_grants_its_coins()
    {
        string data;
        using (Play play = new Play())
        {
            // A restore with nothing bought still reports success in the debug log, but grants no
            // coins.
            Assert.Contains("[store] restore purchases: nothing to restore", play.Run("click Options", "click Restore"));
            Assert.Equal(0, play.Save.Coin);
            Assert.Contains("[Log] Restore purchases finished: True", play.DebugLog);
            play.Run("click OptionsBack");
            // Purchase returns Complete at once. The half-second wait lets the credited coins
            // reach both the save and the Coins label before they are checked.
            Assert.Equal(PurchaseProcessingResult.Complete, UnityPurchasing.Purchase("coins500"));
            play.Run("wait 0.5");
            Assert.Equal(500, play.Save.Coin);
            Assert.Equal("500", Play.Text("Coins"));
            // An unknown product id changes nothing and only logs a warning.
            UnityPurchasing.Purchase("coins999");
            Assert.Equal(500, play.Save.Coin);
            Assert.Contains("[LogWarning] Purchase of an unknown product: coins999", play.DebugLog);
            data = play.DataPath;
        }
        // A fresh session loaded from the same data still holds the 500 coins.
        using (Play play = new Play(data)) Assert.Equal(500, play.Save.Coin);
    }

    [Fact]
    public void Free_coins_video_adds_50_saved_offline_or_unloaded_shows_info()
    {
        string data;
        using (Play play = new Play())
        {
            Assert.Contains("[ads] rewarded video shown", play.Run("click Shop", "click FreeCoins", "click Yes", "click ShopBack", "wait 0.5"));
            Assert.Equal(50, play.Save.Coin);
            Assert.Equal("50", Play.Text("Coins"));
            Net(Offline);
            // When offline, no ad call is made at all, and an Info screen explains why.
            Assert.DoesNotContain("[ads]", play.Run("click Shop", "click FreeCoins", "click Yes"));
            Assert.Equal(UIController.UIType.Info, play.Screen);
            Assert.Equal("Internet Failed", Play.Text("InfoTitle"));
            data = play.DataPath;
        }
        // Offline at the start no video loads; back online, none is loaded yet.
        using (Play play = new Play(data, false))
        {
            // The false flag starts the session before the main menu, so the 4.2 s wait covers
            // startup while offline. Reachability comes back only afterwards, so the failure
            // reported is the unloaded video and not the connection.
            Net(Offline);
            play.Run("wait 4.2");
            Net(Online);
            Assert.Equal(50, play.Save.Coin);
            Assert.DoesNotContain("[ads]", play.Run("click Shop", "click FreeCoins", "click Yes"));
            Assert.Equal("Failed to Load Video Ad", Play.Text("InfoTitle"));
            Assert.Equal(50, play.Save.Coin);
        }
    }

    [Fact]
    public void Continue_offer_counts_down_yes_plays_video_no_timeout_offline_end_round()
    {
        using (Play play = new Play())
        {
            Image bar = Play.Named<Image>("ProgressBar");
            play.StartRound();
            play.Run("call UIController.UIGameContinue");
            Assert.Equal(UIController.UIType.GameContinue, play.Screen);
            // The No button is hidden when the offer opens and appears within the first second.
            Assert.False(Go("ContinueNo").activeSelf);
            play.Run("wait 1");
            // The fill behaves like a countdown of about five seconds: after 1 s, about 0.8 is
            // left. The same test finds the offer still open at 4.5 s and closed by 5.1 s.
            Assert.InRange(bar.fillAmount, 0.75f, 0.82f);
            Assert.True(Go("ContinueNo").activeSelf);
            play.Run("click ContinueNo");
            Assert.Equal(UIController.UIType.GameOver, play.Screen);

            play.Run("click PlayAgain", "wait 3.5", "call UIController.UIGameContinue", "wait 4.5");
            Assert.Equal(UIController.UIType.GameContinue, play.Screen);
            play.Run("wait 0.6");
            Assert.Equal(UIController.UIType.GameOver, play.Screen);

            Net(Offline);
            // When offline, calling for the continue offer goes straight to game over and skips
            // the countdown.
            play.Run("click PlayAgain", "wait 3.5", "call UIController.UIGameContinue");
            Assert.Equal(UIController.UIType.GameOver, play.Screen);
            Net(Online);

            play.Run("click PlayAgain", "wait 3.5", "call UIController.UIGameContinue", "wait 1");
            // After the rewarded video, this flow still ends on game over with the result "Lose".
            Assert.Contains("[ads] rewarded video shown", play.Run("click ContinueYes"));
            Assert.Equal(UIController.UIType.GameOver, play.Screen);
            Assert.Equal("Lose", Play.Text("Result"));

            // The next round offers its continue again.
            play.Run("click PlayAgain", "wait 3.5", "call UIController.UIGameContinue");
            Assert.Equal(UIController.UIType.GameContinue, play.Screen);

            // A long frame near the end still closes it: game over, under the fifth play's rate prompt.
            play.Run("wait 4.9");
            // One 0.2 s frame carries the timer from 4.9 s past its end in a single step, so this
            // checks that the offer closes on overshoot and not only on an exact hit.
            Engine.Frame(0.2f);
            play.Run("wait 0.1");
            Assert.Equal(UIController.UIType.RateGame, play.Screen);
        }
    }

    [Fact]
    public void Music_loops_effects_use_free_channels_at_most_10_volumes_follow_options()
    {
        using (Play play = new Play())
        {
            GameObject audio = Play.Get<AudioController>().gameObject;
            AudioSource music = audio.GetComponents<AudioSource>().Single(s => s.clip != null && s.clip.name == "Music");
            // The music loops and ignores the listener volume, so the effects level, which these
            // tests see on AudioListener.volume, does not scale it.
            Assert.True(music.loop && music.ignoreListenerVolume);
            play.Run("wait 61");
            Assert.True(music.isPlaying);
            Assert.Equal("True", play.Run("call AudioController.IsBackgroundMusicPlaying").Trim());

            // Besides the music: one spare source from Awake and at most 10 effect channels.
            for (int i = 0; i < 12; i++) play.Run("call AudioController.PlaySoundEffect Move");
            // Twelve requests leave twelve sources (music, the spare, ten effect channels), and
            // only ten effects are playing, so requests past the limit are dropped.
            Assert.Equal(12, audio.GetComponents<AudioSource>().Length);
            Assert.Equal(10, audio.GetComponents<AudioSource>().Count(s => s != music && s.isPlaying));
            // After 1 s the earlier effects have ended. A new effect reuses a free channel, so the
            // source count stays at 12.
            play.Run("wait 1", "call AudioController.PlaySoundEffect TakePiece");
            Assert.Equal(12, audio.GetComponents<AudioSource>().Length);
            Assert.Equal(1, audio.GetComponents<AudioSource>().Count(s => s != music && s.isPlaying));

            play.Run("click Options", "set Music 0.5", "set Effects 0.5");
            // A slider value of 0.5 maps to 0.5^e, about 0.152. The music source and the listener
            // use the same curve.
            Assert.Equal(Math.Pow(0.5, Math.E), music.volume, 3);
            Assert.Equal(Math.Pow(0.5, Math.E), AudioListener.volume, 3);
        }
    }

    [Fact]
    public void Screens_and_rounds_reach_the_tracker()
    {
        using (Play play = new Play(null, false))
        {
            Assert.Equal(new[] { "GameLaunch", "UIMainMenu" }, Events(play.Run("wait 4.2")));
            // Each screen change logs "UI" plus the screen's name, and each back button logs the
            // screen it returns to.
            string menus = play.Run("click Options", "click OptionsBack", "click Credits", "click CreditsBack", "click Shop", "click IAPShop", "click IAPShopBack", "click ShopBack");
            Assert.Equal(new[] { "UIOptions", "UIMainMenu", "UICredits", "UIMainMenu", "UIShop", "UIIAPShop", "UIShop", "UIMainMenu" }, Events(menus));
            Assert.Equal(new[] { "UITutorial", "GamePlay", "GameOver" }, Events(play.StartRound() + Win(play)));
            // Rounds started with PlayAgain log the Multiple variants and skip the tutorial event.
            Assert.Equal(new[] { "GamePlayMultiple", "GameOverMultiple" }, Events(play.PlayAgain() + Win(play)));
        }
    }

    [Fact]
    public void Floating_text_placed_rises_fades_returns_to_pool()
    {
        using (Play play = new Play())
        {
            Transform pool = Play.Named<Transform>("TextPool");
            RectTransform text = (RectTransform)pool.GetChild(0);
            TextMeshProUGUI label = text.GetComponent<TextMeshProUGUI>();
            play.Run("call PoolController.DisplayText Hi 40 #FFFFFFFF Canvas 0,0 PositionToUp");
            Assert.True(text.gameObject.activeSelf);
            Assert.Equal("Canvas", text.parent.name);
            // The pool drops from 5 children to 4 because the text is moved under Canvas while it
            // is shown.
            Assert.Equal(4, pool.childCount);
            Assert.Equal("Hi", label.text);
            Assert.Equal(40f, label.fontSize);
            Assert.InRange(text.anchoredPosition.y, 0f, 1f);
            play.Run("wait 0.5");
            // Halfway through, the text has risen between 5 and 29 units and is partly faded.
            Assert.InRange(text.anchoredPosition.y, 5f, 29f);
            Assert.InRange(label.color.a, 0.1f, 0.9f);
            play.Run("wait 0.6");
            // By 1.1 s it is back under the pool, inactive, and the count is 5 again.
            Assert.Same(pool, text.parent);
            Assert.False(text.gameObject.activeSelf);
            Assert.Equal(5, pool.childCount);

            // Over another world point (the right edge, three quarters up), then all taken back.
            RectTransform next = (RectTransform)pool.GetChild(0);
            play.Run("call PoolController.DisplayText Yo 40 #FFFFFFFF Canvas 2.8125,2.5 PositionToUp");
            Assert.InRange(next.anchoredPosition.x, 539.9f, 540.1f);
            Assert.InRange(next.anchoredPosition.y, 480f, 481f);
            // ReturnAllPooledObjects reclaims active items at once, without waiting for their
            // animation to end.
            play.Run("call PoolController.ReturnAllPooledObjects");
            Assert.Same(pool, next.parent);
            Assert.False(next.gameObject.activeSelf);
        }
    }

    [Fact]
    public void Panels_slide_and_scale_with_backdrop_pulse_flash_swap_ripple_run()
    {
        using (Play play = new Play())
        {
            Transform title = Play.Named<Transform>("MainMenuTitle");
            Image flash = Play.Named<Image>("FreeCoins"), swap = Play.Named<Image>("PlayAgain");
            List<float> sprite = null, green = null;
            // Each sample also records whether PlayAgain has a sprite and FreeCoins' green
            // channel, so one pass of time checks three effects.
            List<float> scale = Sample(play, 2f, () =>
            {
                (sprite = sprite ?? new List<float>()).Add(swap.sprite == null ? 0 : 1);
                (green = green ?? new List<float>()).Add(flash.color.g);
                return title.localScale.x;
            });
            Assert.InRange(scale.Max(), 1.09f, 1.1001f);
            // SkipWhile drops the values before the peak, so Contains finds an exact 1 only after
            // the pulse has reached about 1.1.
            Assert.Contains(1f, scale.SkipWhile(s => s < 1.09f));
            Assert.InRange(green.Min(), 0f, 0.1f);
            Assert.Contains(1f, green.SkipWhile(g => g > 0.1f));
            // Leading zeros are skipped, then ones, and a 0 after that proves the sprite was set
            // and then cleared again.
            Assert.Contains(0f, sprite.SkipWhile(s => s == 0f).SkipWhile(s => s == 1f));

            play.Run("click Shop");
            // Right after the click the Shop content is still sliding. By 0.2 s it sits at 0, and
            // the main menu has moved up to 1000.
            Assert.InRange(Content("Shop").anchoredPosition.y, -999f, -1f);
            play.Run("wait 0.2");
            At(0, 0, Content("Shop").anchoredPosition);
            At(0, 1000, Content("MainMenu").anchoredPosition);

            Transform backdrop = Play.Named<Transform>("Backdrop");
            play.Run("click FreeCoins", "wait 0.2");
            // The backdrop is moved into the Confirm panel as its first child, so it draws beneath
            // that panel's content.
            Assert.Equal("Confirm", backdrop.parent.name);
            Assert.Same(backdrop, backdrop.parent.GetChild(0));
            Assert.Equal(0.8f, backdrop.GetComponent<Image>().color.a, 3);
            Assert.Equal(1f, Content("Confirm").localScale.x, 3);
            play.Run("click Backdrop", "wait 0.2");
            Assert.Equal(UIController.UIType.Shop, play.Screen);
            // Closing by the backdrop sends it back to -1000 and makes it non-interactable, and
            // the confirm content shrinks to scale 0.
            At(0, -1000, backdrop.localPosition);
            Assert.False(backdrop.GetComponent<Button>().interactable);
            Assert.Equal(0f, Content("Confirm").localScale.x, 3);

            Image ripple = Play.Named<Image>("Ripple");
            play.Run("click ShopBack", "wait 0.2", "click Play", "wait 0.25");
            // At 0.25 s the ripple is mid-way: partly grown and partly faded. By 0.75 s it has
            // reached full size and is fully transparent.
            Assert.InRange(ripple.transform.localScale.x, 0.3f, 0.9f);
            Assert.InRange(ripple.color.a, 0.1f, 0.7f);
            play.Run("wait 0.5");
            Assert.Equal(1f, ripple.transform.localScale.x, 3);
            Assert.Equal(0f, ripple.color.a, 3);

            // While the tutorial and the pause screen stop the game, their animations go on.
            Transform mover = Play.Named<Transform>("MovePlayer");
            // Samples taken while time runs are NaN, which never equals anything, so Contains only
            // matches positions seen while the game is stopped.
            List<float> moves = Sample(play, 4.5f, () => Time.timeScale == 0 ? mover.localPosition.x : float.NaN);
            Assert.Contains(-100f, moves);
            Assert.Contains(0f, moves);
            play.Run("click TutorialOK", "wait 3.5", "click Pause");
            Transform resume = Play.Named<Transform>("Resume");
            List<float> pulse = Sample(play, 1.2f, () => Time.timeScale == 0 ? resume.localScale.x : float.NaN);
            // While paused, Resume pulses between about 1.0 and 1.2 in scale.
            Assert.InRange(pulse.Min(), 0.99f, 1.02f);
            Assert.InRange(pulse.Max(), 1.18f, 1.2001f);
        }
    }

    [Fact]
    public void Third_demo_button_shakes_camera_once_second_call_ignored()
    {
        using (Play play = new Play())
        {
            Transform camera = Camera.main.transform;
            play.Run("call Demo.ThirdDemoMethod");
            // The first call moves the camera off zero at once.
            Assert.NotEqual(Vector3.zero, camera.localPosition);
            play.Run("wait 0.15", "call Demo.ThirdDemoMethod", "wait 0.2");
            // The second call lands mid-shake. The camera still settles at zero by 0.35 s and
            // stays there, so that call did not start a new shake.
            Assert.Equal(Vector3.zero, camera.localPosition);
            play.Run("wait 0.2");
            Assert.Equal(Vector3.zero, camera.localPosition);
            play.Run("call Demo.ThirdDemoMethod");
            // Once the shake is over, a new call shakes again.
            Assert.NotEqual(Vector3.zero, camera.localPosition);
        }
    }

    [Fact]
    public void Frame_rate_vsync_rate_page_vibration_only_when_enabled_comma_number()
    {
        // These values are set before Play starts, so the assertions prove that startup itself
        // writes 60 and 0.
        Application.targetFrameRate = -1;
        QualitySettings.vSyncCount = 1;
        using (Play play = new Play())
        {
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal(0, QualitySettings.vSyncCount);
            string rate = play.Run("call GameController.RateGame");
            Assert.Contains("[analytics] UIButtonRateGame", rate);
            Assert.Contains("[device] open URL: https://play.google.com/store/apps/details?id=com.example.checkers", rate);
            Application.platform = RuntimePlatform.IPhonePlayer;
            Assert.Contains("[device] open URL: https://apps.apple.com/app/id0000000000?mt=8&action=write-review", play.Run("call GameController.RateGame"));
            Application.platform = RuntimePlatform.Android;
            Assert.Contains("[device] vibrate", play.Run("call GameController.Vibrate"));
            play.Run("click Options", "click Vibrate");
            // Vibration starts enabled. Toggling it in Options makes later Vibrate calls do
            // nothing.
            Assert.DoesNotContain("[device] vibrate", play.Run("call GameController.Vibrate"));
            // Trim drops the line break from Run's output, and 1234 is grouped as "1,234".
            Assert.Equal("1,234", play.Run("call GameController.NumberToStringCommaNumber 1234").Trim());
        }
    }

    [Fact]
    public void Publish_check_writes_missing_UWP_setup_as_errors_to_debug_file()
    {
        using (Play play = new Play())
        {
            play.Run("call GameController.CheckGameControllerBeforePublish");
            string[] errors = play.DebugLog.Split('\n').Where(l => l.StartsWith("[LogError] ")).ToArray();
            // Exactly two errors, in this order, are written for the UWP advertising setup.
            Assert.Equal(new[] { "[LogError] Build Error - UWP Microsoft Advertising Banner Ad Unit ID not setup properly.", "[LogError] Build Error - UWP Microsoft Advertising Banner Application ID not setup properly." }, errors);
        }
    }

    [Fact]
    public void Demo_buttons_log_demo_and_100_weighted_picks()
    {
        using (Play play = new Play())
        {
            play.Run("call Demo.FirstDemoMethod", "call Demo.SecondDemoMethod");
            string[] lines = play.DebugLog.Split('\n');
            Assert.Contains("[Log] demo", lines);
            // Counts exact lines such as "[Log] Weak Enemy".
            Func<string, int> count = level => lines.Count(l => l == "[Log] " + level + " Enemy");
            Assert.Equal(100, count("Weak") + count("Medium") + count("Hard"));
            // The 100 picks are weighted so that Hard comes up least often. This is a random
            // outcome that the weights make very likely.
            Assert.True(count("Weak") > count("Hard") && count("Medium") > count("Hard"));
        }
    }

    [Fact]
    public void Drag_moves_the_object_to_the_pointer()
    {
        using (Play play = new Play())
        {
            play.Run("pointer 100 200", "call DragHandler.OnDrag");
            // OnDrag puts the object exactly at the pointer position, with z at 0.
            Assert.Equal(new Vector3(100, 200, 0), Play.Named<Transform>("Draggable").position);
        }
    }

    [Fact]
    public void Not_on_UWP_object_stays_hidden_on_UWP_object_shown()
    {
        using (Play play = new Play())
        {
            Assert.True(Go("OnUWP").activeSelf);
            Assert.False(Go("NotOnUWP").activeSelf);
            Go("NotOnUWP").SetActive(true);
            // Setting the object active again does not stick: it is still inactive right after the
            // call.
            Assert.False(Go("NotOnUWP").activeSelf);
        }
        using (Play play = new Play(null, false))
        {
            // The platform is switched before the startup wait, so the platform check at startup
            // shows and hides the other way round.
            Application.platform = RuntimePlatform.WSAPlayerX64;
            play.Run("wait 4.2");
            Assert.False(Go("OnUWP").activeSelf);
            Assert.True(Go("NotOnUWP").activeSelf);
        }
    }

    [Fact]
    public void UI_editor_buttons_move_panels_open_screens_and_set_scaler()
    {
        using (Play play = new Play())
        {
            string[] panels = Engine.Objects.Where(o => o.GetComponent<UIAnimator>() != null).Select(o => o.name).ToArray();
            // The half-second wait lets the opening animation finish before everything is hidden.
            play.Run("wait 0.5", "call UIController.HideAllUI");
            Assert.All(panels, p => At(0, -1000, Content(p).anchoredPosition));
            play.Run("call UIController.HideAllUIExceptFirstUI");
            // After this call only MainMenu sits at 0, and every other panel stays at -1000.
            Assert.All(panels, p => At(0, p == "MainMenu" ? 0 : -1000, Content(p).anchoredPosition));
            play.Run("call UIAnimator.SetDisplayPosition");
            At(0, 0, Content("Game").anchoredPosition);
            play.Run("call UIAnimator.SetHidePosition");
            At(0, -1000, Content("Game").anchoredPosition);

            play.Run("call UIController.SetCanvasScalerReferenceResolution 720 1280");
            CanvasScaler scaler = Play.Named<CanvasScaler>("Canvas");
            Assert.Equal(CanvasScaler.ScaleMode.ScaleWithScreenSize, scaler.uiScaleMode);
            At(720, 1280, scaler.referenceResolution);
            // The call also switches to ScaleWithScreenSize and weights width and height equally
            // (0.5).
            Assert.Equal(0.5f, scaler.matchWidthOrHeight);

            play.Run("call UIController.UIPause");
            // Pause is ignored from the main menu. It only opens during a round, and then it stops
            // time.
            Assert.Equal(UIController.UIType.MainMenu, play.Screen);
            play.StartRound();
            play.Run("call UIController.UIPause");
            Assert.Equal(UIController.UIType.Pause, play.Screen);
            Assert.Equal(0f, Time.timeScale);
            play.Run("click Resume", "wait 3.5", "call UIController.UIGameOver");
            Assert.Equal(UIController.UIType.GameOver, play.Screen);
        }
    }
}
