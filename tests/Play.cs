using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game in the example host, past the splash to the main menu, with the console
/// captured. Pass the data path of an earlier run to start again on its save file.
/// </summary>
public sealed class Play : IDisposable
{
    readonly StringWriter _output = new StringWriter();
    readonly TextWriter _console = Console.Out;
    public readonly string DataPath;

    public Play(string dataPath = null, bool toMenu = true)
    {
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "checkers-tests", Guid.NewGuid().ToString("N"));
        Console.SetOut(_output);
        Host.Start(DataPath);
        if (!toMenu) return;
        Host.Wait(4.2f);
        // The game's Debug class looks its DebugFile up once per process; each run here is a new start.
        typeof(Debug).GetField("_debugFile", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Get<DebugFile>());
    }

    public SaveGameData Save => SaveGameController.Instance.SaveGameData;
    public UIController.UIType Screen => Get<UIController>().ActiveUI;
    public string DebugLog => File.ReadAllText(Path.Combine(DataPath, "Debug.txt"));

    /// <summary>Runs host commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int start = _output.GetStringBuilder().Length;
        foreach (string command in commands) Host.Run(command);
        return _output.ToString().Substring(start);
    }

    /// <summary>Play from the main menu, past the first play's tutorial and the countdown.</summary>
    public string StartRound() => Run("click Play", "click TutorialOK", "wait 3.5");

    /// <summary>Play again from game over, past the countdown.</summary>
    public string PlayAgain() => Run("click PlayAgain", "wait 3.5");

    public static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    public static T Named<T>(string name) => Engine.Objects.First(o => o.name == name).GetComponent<T>();
    public static string Text(string name) => Named<TMPro.TextMeshProUGUI>(name).text;

    public static object Field(object target, string name)
    {
        for (Type type = target.GetType(); ; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null) return field.GetValue(target);
        }
    }

    /// <summary>The board, row 7 first: w/W a white man/king, b/B a black man/king, . empty.</summary>
    public static string Board()
    {
        BoardPiece[,] squares = Get<Board>().BoardArray();
        StringBuilder rows = new StringBuilder();
        for (int row = 7; row >= 0; row--)
        {
            for (int col = 0; col < 8; col++)
            {
                BoardPiece square = squares[row, col];
                string mark = square.Type() == BoardPiece.BoardType.White ? "w" : square.Type() == BoardPiece.BoardType.Black ? "b" : ".";
                rows.Append(square.King ? mark.ToUpper() : mark);
            }
            rows.Append(row > 0 ? "/" : "");
        }
        return rows.ToString();
    }

    /// <summary>
    /// Lays the pieces out as given (row 7 first, as Board() shows it), moving the graphics along, and
    /// gives the player the turn. Pieces left over wait beside the board, as captured ones do.
    /// </summary>
    public static void Arrange(string layout)
    {
        Board board = Get<Board>();
        BoardPiece[,] squares = board.BoardArray();
        Piece[] pieces = UnityEngine.Object.FindObjectsOfType<Piece>();
        foreach (Piece piece in pieces)
        {
            piece.transform.SetParent(board.transform);
            piece.transform.position = new Vector2(20000, 20000);
        }
        string[] rows = layout.Split('/');
        for (int row = 0; row < 8; row++)
            for (int col = 0; col < 8; col++)
            {
                BoardPiece square = squares[row, col];
                if (square.Toggle() == null) continue;
                char mark = rows[7 - row][col];
                BoardPiece.BoardType type = char.ToLower(mark) == 'w' ? BoardPiece.BoardType.White : char.ToLower(mark) == 'b' ? BoardPiece.BoardType.Black : BoardPiece.BoardType.Empty;
                square.ChangeBoardType(type);
                square.King = char.IsUpper(mark);
                square.Toggle().onValueChanged.RemoveAllListeners();
                square.Toggle().SetIsOnWithoutNotify(false);
                square.ResetValues();
                if (type == BoardPiece.BoardType.Empty) continue;
                Piece piece = pieces.First(p => p.Type() == type && p.transform.parent == board.transform);
                piece.transform.SetParent(square.transform);
                piece.transform.localPosition = Vector3.zero;
                piece.transform.GetChild(0).gameObject.SetActive(square.King);
            }
        board.CheckAvailableToMovePlayer();
    }

    public void Dispose() => Console.SetOut(_console);
}
