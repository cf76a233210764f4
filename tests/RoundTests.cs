/*
 * Plays rounds as a player does, clicking squares named "row,col" through the host and reading the
 * board string, lit squares, crowns and screen texts. Arrange swaps in a custom position so
 * captures, kings and endgames take one or two moves, and SetCount presets the capture counts so
 * one capture can end a round. Coins are checked on screen, in the save and, once, in a run
 * reopened on the same data path.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A round through the host, by clicking squares as a player does: the board, the opponent, captures,
/// kings, the round's end and its clock.
/// </summary>
public class RoundTests
{
    /// <summary>
    /// The start in Board() notation, row 7 first: Black on the dark squares of rows 7 to 5, White
    /// on rows 2 to 0.
    /// </summary>
    const string Opening = "b.b.b.b./.b.b.b.b/b.b.b.b./......../......../.w.w.w.w/w.w.w.w./.w.w.w.w";

    static bool Lit(string square) => Play.Named<Toggle>(square).colors.normalColor == Color.blue;
    /// <summary>
    /// The square's first child is the piece and the piece's first child is the crown Arrange shows
    /// for kings, so the square must hold a piece.
    /// </summary>
    static bool Crowned(string square) => Play.Named<Transform>(square).GetChild(0).GetChild(0).gameObject.activeSelf;
    /// <summary>
    /// Presets one of WorldController's capture counts by field name, so the next capture brings it
    /// to the twelve that ends a round.
    /// </summary>
    static void SetCount(string field, int value) => Engine.Set(Play.Get<WorldController>(), field, value);

    [Fact]
    public void Hard_picked_on_the_picker_shows_Hard_and_a_win_pays_captures_plus_20()
    {
        using (Play play = new Play())
        {
            // 0.3 is not kept: the picker settles back at 0, its first entry, while 1 reaches the
            // far end, shown in the round as Hard.
            ScrollRect picker = Play.Named<ScrollRect>("DifficultyPicker");
            play.Run("set DifficultyPicker 0.3");
            Assert.Equal(0f, picker.horizontalNormalizedPosition);
            play.Run("set DifficultyPicker 1");
            play.StartRound();
            Assert.Equal("Hard", Play.Text("Difficulty"));

            Play.Arrange("......../......../......../......../..b...../.w....../......../........");
            play.Run("click 2,1", "click 4,3", "wait 2");
            Assert.Equal("Win", Play.Text("Result"));
            // One capture plus the 20 a Hard win adds gives 21, taking the save's coins from 0 to
            // 21.
            Assert.Equal("x21", Play.Text("CoinsWon"));
            Assert.Equal(21, play.Save.Coin);
        }
    }

    [Fact]
    public void Round_sets_up_the_pieces_and_a_selected_piece_moves_to_a_lit_target()
    {
        using (Play play = new Play())
        {
            play.StartRound();
            Assert.Equal(Opening, Play.Board());

            play.Run("click 2,1");
            Assert.True(Lit("3,0") && Lit("3,2"));
            Assert.False(Lit("3,4"));

            play.Run("click 3,2", "wait 0.32");
            // Substring(36) skips four rows of nine characters, eight squares and a '/', leaving
            // rows 3 to 0: the man is on 3,2 and 2,1 is empty.
            Assert.Equal("..w...../...w.w.w/w.w.w.w./.w.w.w.w", Play.Board().Substring(36));
            Assert.Equal(0, Play.Named<Transform>("2,1").childCount);
            Assert.Equal(1, Play.Named<Transform>("3,2").childCount);
        }
    }

    [Fact]
    public void Opponent_replies_legally_and_takes_a_forced_multi_jump_that_crowns_on_row_0()
    {
        using (Play play = new Play())
        {
            // Seeding Unity's random generator makes Black's choice repeat between runs; the
            // checks below still accept any one-square step.
            UnityEngine.Random.InitState(5);
            play.StartRound();
            play.Run("click 2,5", "click 3,4", "wait 1");
            string[] rows = Play.Board().Split('/');
            // One black man stepped from row 5 to a neighbouring column of row 4; nothing else changed.
            int moved = 0, from = -1;
            for (int col = 0; col < 8; col++)
                if (rows[2][col] != "b.b.b.b."[col]) { moved++; from = col; }
            int to = rows[3].IndexOf('b');
            Assert.Equal(1, moved);
            Assert.Equal('.', rows[2][from]);
            Assert.Equal(1, Math.Abs(from - to));
            // IndexOf equal to LastIndexOf means row 4 holds exactly one black man.
            Assert.Equal(to, rows[3].LastIndexOf('b'));
            Assert.Equal(Opening.Substring(0, 17), rows[0] + "/" + rows[1]);
            Assert.Equal("....w.../.w.w...w/w.w.w.w./.w.w.w.w", string.Join("/", rows, 4, 4));

            // Black may step elsewhere, but its one capture is forced and goes on over 3,4 and 1,6
            // to row 0, where it is crowned.
            Play.Arrange("b...b.b./.b....../..w...../......../....w.../.w....../......../.......w");
            // White's step empties 0,7 for Black's chain: 6,1 over 5,2 to 4,3, over 3,4 to 2,5,
            // over 1,6 to 0,7.
            play.Run("click 0,7", "click 1,6", "wait 2");
            Assert.Equal("b...b.b./......../......../......../......../.w....../......../.......B", Play.Board());
            Assert.True(Crowned("0,7"));
            Assert.Equal(0, Play.Named<Transform>("5,2").childCount);
            Assert.Equal("x3", Play.Text("EnemyCaught"));

            play.Run("click 2,1");
            Assert.True(Lit("3,0") && Lit("3,2"));
        }
    }

    [Fact]
    public void Player_capture_is_forced_goes_on_jumping_and_crowns_a_king_that_moves_back()
    {
        using (Play play = new Play())
        {
            play.StartRound();
            Play.Arrange("b......./...b..../......../.b....../w......./......../......../.......w");
            play.Run("click 0,7");
            // With a capture open to the man on 3,0, the man on 0,7 gets no target.
            Assert.False(Lit("1,6"));

            play.Run("click 3,0");
            Assert.True(Lit("5,2"));
            play.Run("click 5,2", "wait 1");
            // Mid-chain Black has not answered, and the man on 5,2 can still jump 6,3.
            Assert.Equal("b......./...b..../..w...../......../......../......../......../.......w", Play.Board());
            Assert.Equal("x1", Play.Text("PlayerCaught"));

            // The landing square's toggle is still on: the first click turns it off.
            play.Run("click 5,2", "click 5,2", "click 7,4", "wait 2");
            // Crowned on row 7; only after the chain did Black reply, 7,0 to 6,1.
            Assert.Equal("....W.../.b....../......../......../......../......../......../.......w", Play.Board());
            Assert.True(Crowned("7,4"));
            Assert.Equal("x2", Play.Text("PlayerCaught"));
            Assert.Equal(UIController.UIType.Game, play.Screen);

            play.Run("click 7,4");
            // As a king it lights targets on row 6, behind it.
            Assert.True(Lit("6,3") && Lit("6,5"));
            play.Run("click 6,5", "wait 0.32");
            Assert.Equal("......../.....W..", Play.Board().Substring(0, 17));
            Assert.Equal(1, Play.Named<Transform>("6,5").childCount);
        }
    }

    [Fact]
    public void A_king_whose_capture_lands_on_the_edge_jumps_on()
    {
        using (Play play = new Play())
        {
            play.StartRound();
            Play.Arrange("b......./...b.b../..W...../......../......../......../......../........");
            play.Run("click 5,2", "click 7,4", "wait 1", "click 7,4", "click 7,4", "click 5,6", "wait 1");
            Assert.Equal("x2", Play.Text("PlayerCaught"));
            // Index 2 * 9 + 6 is row 5, column 6, where the jump over 6,5 lands.
            Assert.Equal('W', Play.Board()[2 * 9 + 6]);
        }
    }

    [Fact]
    public void Twelve_captures_win_with_captures_plus_10_and_a_loss_pays_the_captures_only()
    {
        string dataPath;
        using (Play play = new Play())
        {
            dataPath = play.DataPath;
            play.StartRound();
            Assert.Equal("Normal", Play.Text("Difficulty"));
            // Eleven plus this capture make twelve: 12 captures plus 10 for a Normal win pay 22.
            SetCount("_playerCaughtPieceCount", 11);
            Play.Arrange("b......./......../......../......../..b...../.w....../......../........");
            play.Run("click 2,1", "click 4,3", "wait 2");
            Assert.Equal(UIController.UIType.GameOver, play.Screen);
            Assert.Equal("Win", Play.Text("Result"));
            Assert.Equal("x22", Play.Text("CoinsWon"));
            Assert.Matches(@"^Time: 00:0\d$", Play.Text("RoundTime"));

            // The capture ended the round while Board's delay before Black's turn was pending: the
            // next round still begins with the player's move, and Black answers it once.
            play.PlayAgain();
            play.Run("wait 1.5");
            Assert.Equal(Opening, Play.Board());
            play.Run("click 2,1", "click 3,2", "wait 1");
            // Splitting row 4 on 'b' counts its black men: Black replied once.
            Assert.Equal(1, Play.Board().Split('/')[3].Split('b').Length - 1);

            SetCount("_playerCaughtPieceCount", 5);
            SetCount("_enemyCaughtPieceCount", 11);
            Play.Arrange("......../......../b......./.w....../......../......../......../.......w");
            // Black's jump over 4,1 is its twelfth capture; the loss pays only White's 5.
            play.Run("click 0,7", "click 1,6", "wait 2");
            Assert.Equal("Lose", Play.Text("Result"));
            Assert.Equal("x5", Play.Text("CoinsWon"));
        }
        using (Play play = new Play(dataPath))
            Assert.Equal(27, play.Save.Coin);
    }

    [Fact]
    public void Round_clock_shows_mm_ss_and_stands_still_while_paused()
    {
        using (Play play = new Play())
        {
            play.StartRound();
            play.Run("wait 2", "click Pause");
            string paused = Play.Text("Score");
            Assert.Matches(@"^00:0[1-9]$", paused);
            play.Run("wait 5");
            Assert.Equal(paused, Play.Text("Score"));
            // Substring(3) is the seconds after "mm:"; under a minute the saved Score equals them.
            Assert.Equal(int.Parse(paused.Substring(3)), play.Save.Score);

            play.Run("click Resume", "wait 63");
            // The wait includes the countdown after Resume, leaving about a minute more of play.
            Assert.Matches(@"^01:0\d$", Play.Text("Score"));
        }
    }

    [Fact]
    public void Hard_opponent_leaves_White_the_fewest_captures()
    {
        using (Play play = new Play())
        {
            play.Run("set DifficultyPicker 1");
            play.StartRound();
            // 5,2 to 4,1 leaves White one capture, 5,2 to 4,3 two.
            for (int turn = 0; turn < 5; turn++)
            {
                Play.Arrange("......../......../..b...../......../..w.w.../......../......../.......w");
                play.Run("click 0,7", "click 1,6", "wait 1");
                // Five repeats keep a chance pick from passing; each time Black steps to 4,1.
                Assert.Equal("......../......../......../.b....../..w.w.../......../......w./........", Play.Board());
            }
        }
    }

    [Fact]
    public void Player_with_only_a_capture_is_not_the_loser()
    {
        using (Play play = new Play())
        {
            play.StartRound();
            Play.Arrange("......b./......../......../.b....../w......./......../......../........");
            // White's only move is the capture from 3,0, so the round goes on with no result.
            Assert.Equal(UIController.UIType.Game, play.Screen);
            Assert.Equal("", Play.Text("Result"));
        }
    }
}
