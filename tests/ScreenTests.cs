/*
 * Checks the menus, shops and pop-ups by running host commands through Play and reading
 * UIController's active screen, Time.timeScale, widget values and the save. Many tests open a
 * second Play on the first one's data path to see that a change reached the save file and is shown
 * again at start. Opened links and quitting are seen only in the console text that Play captures,
 * which Urls filters. Rgb turns hex literals into opaque Unity colours so theme colours can be
 * compared exactly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UI = UIController.UIType;

/// <summary>The screens: splash, menu, tutorial, pause, options, shops, credits, pop-ups, back key, themes.</summary>
public class ScreenTests
{
    /// <summary>
    /// Splits a 0xRRGGBB value into three bytes, each scaled to 0..1, with alpha 1; shifts bind
    /// before the masks, so 0xFF8000 gives (1, 128/255 ≈ 0.502, 0, 1) and bits above the lowest 24
    /// are dropped.
    /// </summary>
    static Color Rgb(int rgb) => new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f, 1f);

    /// <summary>
    /// Keeps only the host's link lines, in order, trimmed so a trailing carriage return or space
    /// does not break the equality checks.
    /// </summary>
    static string[] Urls(string output) => output.Split('\n').Where(l => l.StartsWith("[device] open URL: ")).Select(l => l.Trim()).ToArray();

    // Ends the round in progress from the editor (a loss).
    static void EndRound(Play play) => play.Run("call WorldController.GameContinue false");

    [Fact]
    public void Splash_loads_the_game_after_4_1_seconds()
    {
        // toMenu false leaves the run on the splash, skipping the wait and Debug setup Play does
        // otherwise.
        using (Play play = new Play(toMenu: false))
        {
            play.Run("wait 4");
            // At 4 seconds the game has not loaded: no UIController exists and the logo is still
            // fully opaque.
            Assert.Null(Play.Get<UIController>());
            Assert.Equal(1f, Play.Named<Image>("Logo").color.a);
            // Another 0.2 seconds passes 4.1, so the splash object is gone and the main menu is
            // showing.
            play.Run("wait 0.2");
            Assert.DoesNotContain(Engine.Objects, o => o.name == "Splash");
            Assert.Equal(UI.MainMenu, play.Screen);
        }
    }

    [Fact]
    public void Main_menu_shows_saved_coins_and_theme()
    {
        string path;
        using (Play play = new Play())
        {
            path = play.DataPath;
            play.Save.Coin = 1234;
            play.Save.OwnShopItemArray[7] = true;
            play.Save.CurrentEquippedShopItem = 7;
            // Saving through the host's call writes coins, ownership and the equipped theme, which
            // the second run then reads at start.
            play.Run("call SaveGameController.SaveGame");
        }
        using (Play play = new Play(path))
        {
            Assert.Equal(UI.MainMenu, play.Screen);
            // The menu shows coins with a thousands separator.
            Assert.Equal("1,234", Play.Text("Coins"));
            // The same background that applying theme 7 directly gives further below.
            Assert.Equal(Rgb(0x333333), Camera.main.backgroundColor);
        }
    }

    [Fact]
    public void First_play_tutorial_then_countdown_later_plays_and_switch_off_only_count_down()
    {
        using (Play play = new Play())
        {
            play.Run("click Play", "wait 2");
            Assert.Equal(UI.Tutorial, play.Screen);
            // The tutorial freezes game time until it is dismissed.
            Assert.Equal(0f, Time.timeScale);
            play.Run("click TutorialOK");
            Assert.Equal(UI.Countdown, play.Screen);
            Assert.Equal("3", Play.Text("Count"));
            // The count drops by one each second; a little over three seconds in all brings the
            // game and normal time.
            play.Run("wait 1");
            Assert.Equal("2", Play.Text("Count"));
            play.Run("wait 2.1");
            Assert.Equal(UI.Game, play.Screen);
            Assert.Equal(1f, Time.timeScale);
            EndRound(play);
            // A later play in the same run skips the tutorial and goes straight to the countdown.
            play.Run("click PlayAgain");
            Assert.Equal(UI.Countdown, play.Screen);
        }
        using (Play play = new Play())
        {
            // The switch in options turns the tutorial off even for a first play.
            play.Run("click Options", "click TutorialSwitch", "click OptionsBack", "click Play");
            Assert.Equal(UI.Countdown, play.Screen);
            play.Run("wait 3.1");
            Assert.Equal(UI.Game, play.Screen);
        }
        using (Play play = new Play())
        {
            // Clearing UITutorial's flag directly has the same effect as the switch.
            Engine.Set(Play.Get<UITutorial>(), "_tutorialEnabled", false);
            play.Run("click Play");
            Assert.Equal(UI.Countdown, play.Screen);
        }
    }

    [Fact]
    public void Pause_stops_the_round_resume_counts_down_home_leaves()
    {
        using (Play play = new Play())
        {
            play.StartRound();
            play.Run("wait 2", "click Pause");
            Assert.Equal(UI.Pause, play.Screen);
            Assert.Equal(0f, Time.timeScale);
            play.Run("click Resume");
            Assert.Equal(UI.Countdown, play.Screen);
            play.Run("wait 3.1");
            Assert.Equal(UI.Game, play.Screen);
            Assert.Equal(1f, Time.timeScale);
            // The back key during a round pauses it, as the Pause button does.
            play.Run("key escape");
            Assert.Equal(UI.Pause, play.Screen);
            play.Run("click Resume", "wait 3.1", "click 2,1", "click 3,2", "click Pause", "click Home");
            Assert.Equal(UI.MainMenu, play.Screen);
            // The round is over: its clock stops and the opponent no longer answers on the hidden board.
            string board = Play.Board();
            int seconds = play.Save.Score;
            play.Run("wait 3");
            Assert.Equal(seconds, play.Save.Score);
            Assert.Equal(board, Play.Board());
        }
    }

    [Fact]
    public void Options_are_saved_on_close_and_back_with_their_volumes_on_restart()
    {
        string path;
        using (Play play = new Play())
        {
            path = play.DataPath;
            // Closing options with OptionsBack saves them; the second run must show each change.
            play.Run("click Options", "set Music 0.5", "set Effects 0.25", "click Vibrate", "click TutorialSwitch", "click OptionsBack");
        }
        using (Play play = new Play(path))
        {
            Assert.Equal(0.5f, Play.Named<Slider>("Music").value);
            Assert.Equal(0.25f, Play.Named<Slider>("Effects").value);
            Assert.False(Play.Named<Toggle>("Vibrate").isOn);
            Assert.False(Play.Named<Toggle>("TutorialSwitch").isOn);
            // The Effects slider's 0.25 sets the listener volume to 0.25 to the power e, about
            // 0.0231, not 0.25 itself.
            Assert.Equal(Math.Pow(0.25, Math.E), AudioListener.volume, 4);
            // Play.Field searches base types as well, to read the controller's private list of
            // music sources.
            List<AudioSource> music = (List<AudioSource>)Play.Field(Play.Get<AudioController>(), "_backgroundMusicAudioSourceList");
            // Music follows the same curve: 0.5 to the power e is about 0.152.
            Assert.Equal(Math.Pow(0.5, Math.E), music[0].volume, 4);
        }
    }

    [Fact]
    public void Reset_yes_restores_defaults_and_saves_no_goes_back()
    {
        string path;
        using (Play play = new Play())
        {
            path = play.DataPath;
            play.Save.Coin = 500;
            play.Save.OwnShopItemArray[7] = true;
            // Item7 is already owned, so the click equips it; the music and vibrate changes then
            // move both off their defaults.
            play.Run("click Shop", "click Item7", "click ShopBack", "click Options", "set Music 0.2", "click Vibrate", "click Reset");
            Assert.Equal(UI.Confirm, play.Screen);
            Assert.Equal("Reset Game", Play.Text("ConfirmTitle"));
            play.Run("click No");
            Assert.Equal(UI.Options, play.Screen);
            // No keeps the coins as they were and returns to options.
            Assert.Equal(500, play.Save.Coin);
            play.Run("click Reset", "click Yes");
            Assert.Equal(UI.MainMenu, play.Screen);
            Assert.Equal("0", Play.Text("Coins"));
            // The default theme's background comes back with Item0 equipped.
            Assert.Equal(Rgb(0xEAEAEA), Camera.main.backgroundColor);
            Assert.Equal(0.75f, Play.Named<Slider>("Music").value);
            Assert.True(Play.Named<Toggle>("Vibrate").isOn);
        }
        using (Play play = new Play(path))
        {
            Assert.Equal(0, play.Save.Coin);
            // Eight themes with only the first owned, equipped and saved as the default.
            Assert.Equal(new[] { true, false, false, false, false, false, false, false }, play.Save.OwnShopItemArray);
            Assert.Equal(0, play.Save.CurrentEquippedShopItem);
            Assert.Equal(0.75f, play.Save.BackgroundMusicVolume);
            Assert.True(play.Save.VibrateEnabled);
        }
    }

    [Fact]
    public void Theme_shop_buys_equips_or_refuses()
    {
        string path;
        using (Play play = new Play())
        {
            path = play.DataPath;
            play.Save.Coin = 120;
            // A theme of the shop takes no finger while the shop is not shown.
            Assert.Equal("Item1 is not on screen", play.Run("click Item1").Trim());
            Assert.Equal(UI.MainMenu, play.Screen);
            Assert.Equal(120, play.Save.Coin);
            play.Run("click Shop", "click Item1");
            // Item1 costs 50: 120 becomes 70, in the save and on the coin text.
            Assert.Equal(70, play.Save.Coin);
            Assert.Equal("70", Play.Text("Coins"));
            Assert.Equal("TAP TO EQUIP", Play.Text("Info1"));
            // An owned theme hides its price.
            Assert.False(Play.Named<TextMeshProUGUI>("Price1").gameObject.activeInHierarchy);
            // Tapping an owned theme equips it: Info1 reads EQUIPPED and the one equipped before
            // goes back to TAP TO EQUIP.
            play.Run("click Item1");
            Assert.Equal("EQUIPPED", Play.Text("Info1"));
            Assert.Equal("TAP TO EQUIP", Play.Text("Info0"));
            // Equipping recolours the shop at once.
            Assert.Equal(Rgb(0xE85595), Play.Named<TextMeshProUGUI>("ShopTitle").color);
            // Item3 costs more than the 70 left, so an Info pop-up shows and neither coins nor
            // ownership change.
            play.Run("click Item3");
            Assert.Equal(UI.Info, play.Screen);
            Assert.Equal("The purchase failed, not enough coins!", Play.Text("InfoText"));
            Assert.Equal(70, play.Save.Coin);
            Assert.False(play.Save.OwnShopItemArray[3]);
        }
        using (Play play = new Play(path))
        {
            Assert.Equal(70, play.Save.Coin);
            Assert.True(play.Save.OwnShopItemArray[1]);
            Assert.Equal(1, play.Save.CurrentEquippedShopItem);
        }
    }

    [Fact]
    public void Coin_shop_takes_200_or_100_down_to_zero_then_refuses()
    {
        string path;
        using (Play play = new Play())
        {
            path = play.DataPath;
            play.Save.Coin = 300;
            // 300 less 200 less 100 leaves exactly 0.
            play.Run("click Shop", "click IAPShop", "click Buy200", "click Buy100");
            Assert.Equal(0, play.Save.Coin);
            play.Run("click Buy100");
            Assert.Equal(UI.Info, play.Screen);
            Assert.Equal("The purchase failed, not enough coins!", Play.Text("InfoText"));
            // OK returns to the coin shop under the pop-up.
            play.Run("click OK");
            Assert.Equal(UI.IAPShop, play.Screen);
            play.Save.Coin = 150;
            play.Run("click Buy200");
            Assert.Equal(UI.Info, play.Screen);
            Assert.Equal(150, play.Save.Coin);
        }
        // The reopened save reads 0, not the 150 set by hand after the last purchase.
        using (Play play = new Play(path)) Assert.Equal(0, play.Save.Coin);
    }

    [Fact]
    public void Credits_open_the_store_and_facebook_pages()
    {
        using (Play play = new Play())
        {
            play.Run("click Credits");
            Assert.Equal(new[] { "[device] open URL: https://play.google.com/store/apps/developer?id=Sample+Studio" }, Urls(play.Run("click Store")));
            Assert.Equal(new[] { "[device] open URL: https://www.facebook.com/pg/Sample-Studio-000000000000000/about/" }, Urls(play.Run("click Facebook")));
            // Setting the platform to IPhonePlayer changes which store page Store opens.
            Application.platform = RuntimePlatform.IPhonePlayer;
            Assert.Equal(new[] { "[device] open URL: https://itunes.apple.com/us/developer/sample-studio/id0000000000?mt=8" }, Urls(play.Run("click Store")));
        }
    }

    [Fact]
    public void Rate_prompt_after_five_plays_rates_or_postpones()
    {
        string path;
        using (Play play = new Play())
        {
            path = play.DataPath;
            play.StartRound();
            // Rounds one to four end at game over; the fifth ending, just after the loop, brings
            // the prompt.
            for (int round = 1; round < 5; round++)
            {
                EndRound(play);
                Assert.Equal(UI.GameOver, play.Screen);
                play.PlayAgain();
            }
            EndRound(play);
            Assert.Equal(UI.RateGame, play.Screen);
            // Submit stays disabled until a star rating is set.
            Assert.False(Play.Named<Button>("Submit").interactable);
            // The back key does not leave the rating screen.
            play.Run("set Stars 0.3", "key escape");
            Assert.True(Play.Named<Button>("Submit").interactable);
            Assert.Equal(UI.RateGame, play.Screen);
            play.Run("click RateNo");
            Assert.Equal(UI.GameOver, play.Screen);
            // RateNo stores the next showing as ticks about a day ahead.
            Assert.InRange(new DateTime(play.Save.UIRateGameNextShowTime), DateTime.Now.AddHours(23.9), DateTime.Now.AddDays(1));
            play.PlayAgain();
            // Before that time a round end goes straight to game over.
            EndRound(play);
            Assert.Equal(UI.GameOver, play.Screen);

            play.Save.UIRateGameNextShowTime = DateTime.Now.AddSeconds(-1).Ticks; // a day later
            play.PlayAgain();
            EndRound(play);
            // A star value of 0.4 opens a feedback mail and 0.41, below, the store page; either
            // way Submit switches the prompt off.
            string mail = play.Run("set Stars 0.4", "click Submit");
            Assert.Equal(new[] { "[device] open URL: mailto:feedback@studio.example?subject=Checkers Issue - Android V1.0&body=Please tell us your issue:" }, Urls(mail));
            Assert.Equal(UI.GameOver, play.Screen);
            Assert.False(play.Save.UIRateGameEnabled);
            play.PlayAgain();
            EndRound(play);
            Assert.Equal(UI.GameOver, play.Screen);

            play.Save.UIRateGameEnabled = true; // another player's prompt
            play.PlayAgain();
            EndRound(play);
            string store = play.Run("set Stars 0.41", "click Submit");
            Assert.Equal(new[] { "[device] open URL: https://play.google.com/store/apps/details?id=com.example.checkers" }, Urls(store));
            Assert.False(play.Save.UIRateGameEnabled);
        }
        // The switched-off prompt is kept in the save file.
        using (Play play = new Play(path)) Assert.False(play.Save.UIRateGameEnabled);
    }

    [Fact]
    public void Info_pop_ups_show_title_and_text_and_ok_goes_back()
    {
        using (Play play = new Play())
        {
            // Calling UIInfo directly opens a pop-up over whatever screen is showing.
            play.Run("call UIInfo.SentFeedback");
            Assert.Equal(UI.Info, play.Screen);
            Assert.Equal("Feedback", Play.Text("InfoTitle"));
            Assert.Equal("Successfully sent. Thank you for your feedback!", Play.Text("InfoText"));
            play.Run("click OK");
            Assert.Equal(UI.MainMenu, play.Screen);
            play.StartRound();
            EndRound(play);
            play.Run("call UIInfo.FailedInternetConnection");
            Assert.Equal("Internet Failed", Play.Text("InfoTitle"));
            Assert.Equal("Not connected to the internet!", Play.Text("InfoText"));
            play.Run("click OK");
            // OK returns to the screen the pop-up opened over, here game over rather than the
            // menu.
            Assert.Equal(UI.GameOver, play.Screen);
        }
    }

    [Fact]
    public void A_save_edited_by_hand_shows_the_locked_hacked_info()
    {
        string path;
        using (Play play = new Play()) path = play.DataPath;
        string file = Path.Combine(path, "SaveGameData.json");
        string json = File.ReadAllText(file);
        // The first run saved 0 coins in exactly this spacing; if the text differs, Replace
        // changes nothing and the run starts normally.
        File.WriteAllText(file, json.Replace("\"Coin\": 0", "\"Coin\": 9999"));
        using (Play play = new Play(path))
        {
            Assert.Equal(UI.Info, play.Screen);
            Assert.Equal("Hacked", Play.Text("InfoTitle"));
            // The host reports that OK takes no click on this pop-up.
            Assert.Contains("OK does not respond", play.Run("click OK"));
            play.Run("key escape", "click Backdrop");
            // Neither the back key nor the backdrop closes it.
            Assert.Equal(UI.Info, play.Screen);
        }
    }

    [Fact]
    public void Back_key_on_the_main_menu_confirms_before_quitting()
    {
        using (Play play = new Play())
        {
            play.Run("key escape");
            Assert.Equal(UI.Confirm, play.Screen);
            Assert.Equal("Exit Game", Play.Text("ConfirmTitle"));
            play.Run("click No");
            Assert.Equal(UI.MainMenu, play.Screen);
            // The host prints a quit line rather than ending the test process.
            Assert.Contains("[device] quit", play.Run("key escape", "click Yes"));
        }
    }

    [Fact]
    public void Back_key_and_backdrop_go_back_except_on_locked_screens()
    {
        using (Play play = new Play())
        {
            // Each step runs its commands in order and then checks the screen once; steps share
            // the run, each starting where the last ended.
            void Expect(UI screen, params string[] commands)
            {
                play.Run(commands);
                Assert.Equal(screen, play.Screen);
            }
            Expect(UI.MainMenu, "click Options", "key escape");
            Expect(UI.MainMenu, "click Credits", "key escape");
            // The back key from the coin shop returns to the theme shop, one level up.
            Expect(UI.Shop, "click Shop", "click IAPShop", "key escape");
            Expect(UI.MainMenu, "key escape");
            // The backdrop behind the confirm pop-up closes it back to options.
            Expect(UI.Options, "click Options", "click Reset", "click Backdrop");
            Expect(UI.MainMenu, "key escape", "call UIInfo.SentFeedback", "click Backdrop");
            // The tutorial, countdown, pause and game over screens are locked: the back key and
            // backdrop leave them showing.
            Expect(UI.Tutorial, "click Play", "key escape", "click Backdrop");
            Expect(UI.Countdown, "click TutorialOK", "key escape");
            Expect(UI.Pause, "wait 3.5", "click Pause", "key escape", "click Backdrop");
            Expect(UI.GameOver, "click Resume", "wait 3.5", "call WorldController.GameContinue true", "key escape", "click Backdrop");
        }
    }

    [Fact]
    public void Theme_7_colours_camera_texts_buttons_and_panels()
    {
        using (Play play = new Play())
        {
            // The direct call applies theme 7 without owning or equipping it.
            play.Run("call ColorChanger.UpdateGameColor 7");
            Assert.Equal(Rgb(0x333333), Camera.main.backgroundColor);
            Assert.Equal(Rgb(0xD63E3E), Play.Named<TextMeshProUGUI>("MainMenuTitle").color);
            Assert.Equal(Rgb(0x242424), Play.Named<Image>("Play").color);
            Assert.Equal(Rgb(0xD63E3E), Play.Named<Outline>("Play").effectColor);
            Assert.Equal(Rgb(0x242424), Play.Named<Image>("OptionsContent").color);
        }
    }
}
