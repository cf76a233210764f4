using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Plays Black on the live squares of the Board. Black men move toward row 0, kings both ways,
/// captures are forced and a capturing piece goes on capturing unless that capture crowned it.
/// </summary>
[DisallowMultipleComponent]
public class OpponentController : MonoBehaviour
{
    private WorldController _worldController;
    private Board _board;

    private bool _playing;
    private int _round;
    /// <summary>
    /// The board as it was when the player's turn began. An EnemyTurn call that finds it unchanged
    /// was left pending by an earlier round, since the player has not moved.
    /// </summary>
    private BoardPiece.BoardType[,] _typeSnapshot;
    private bool[,] _kingSnapshot;

    /// SCRIPT

    private void Awake()
    {
        _worldController = FindObjectOfType<WorldController>();
        _board = FindObjectOfType<Board>();
    }

    public void StartGame()
    {
        _playing = true;
        _round++;
        TakeSnapshot();
    }

    public void StopGame()
    {
        _playing = false;
    }

    public void EnemyTurn()
    {
        if (!_playing || SameAsSnapshot())
        {
            return;
        }

        BoardPiece[,] squares = _board.BoardArray();
        // The player may not move while Black's pieces glide.
        ClearToggles(squares);

        List<BoardMove> moves = LegalMoves(Types(squares), Kings(squares), BoardPiece.BoardType.Black, null);
        if (moves.Count == 0)
        {
            _worldController.GameContinue(true);
            return;
        }

        PlayMove(ChooseMove(moves));
    }

    /// <summary>
    /// Normal picks any legal move. Hard picks the one that leaves White the fewest captures, ties
    /// at random.
    /// </summary>
    private BoardMove ChooseMove(List<BoardMove> moves)
    {
        if (_worldController.Difficulty() == WorldController.DifficultyLevel.Hard)
        {
            BoardPiece[,] squares = _board.BoardArray();
            List<BoardMove> best = new List<BoardMove>();
            int fewest = int.MaxValue;
            for (int index = 0; index < moves.Count; index++)
            {
                int captures = WhiteCapturesAfter(Types(squares), Kings(squares), moves[index]);
                if (captures < fewest)
                {
                    fewest = captures;
                    best.Clear();
                }
                if (captures == fewest)
                {
                    best.Add(moves[index]);
                }
            }
            moves = best;
        }
        return moves[Random.Range(0, moves.Count)];
    }

    /// <summary>
    /// Plays the move on plain copies. A capture that may go on is scored by its best continuation.
    /// </summary>
    private int WhiteCapturesAfter(BoardPiece.BoardType[,] types, bool[,] kings, BoardMove move)
    {
        int startRow = move.startOfMove.x, startCol = move.startOfMove.y;
        int endRow = move.endOfMove.x, endCol = move.endOfMove.y;

        types[endRow, endCol] = types[startRow, startCol];
        kings[endRow, endCol] = kings[startRow, startCol];
        types[startRow, startCol] = BoardPiece.BoardType.Empty;
        kings[startRow, startCol] = false;

        if (move.capture)
        {
            types[move.capturedPiece.x, move.capturedPiece.y] = BoardPiece.BoardType.Empty;
            kings[move.capturedPiece.x, move.capturedPiece.y] = false;
        }

        bool crowned = endRow == 0 && !kings[endRow, endCol];
        kings[endRow, endCol] = kings[endRow, endCol] || crowned;

        if (move.capture && !crowned)
        {
            List<BoardMove> next = LegalMoves(types, kings, BoardPiece.BoardType.Black, move.endOfMove);
            if (next.Count > 0)
            {
                int fewest = int.MaxValue;
                for (int index = 0; index < next.Count; index++)
                {
                    int continued = WhiteCapturesAfter((BoardPiece.BoardType[,])types.Clone(), (bool[,])kings.Clone(), next[index]);
                    if (continued < fewest)
                    {
                        fewest = continued;
                    }
                }
                return fewest;
            }
        }

        int captures = 0;
        List<BoardMove> whiteMoves = LegalMoves(types, kings, BoardPiece.BoardType.White, null);
        for (int index = 0; index < whiteMoves.Count; index++)
        {
            if (whiteMoves[index].capture)
            {
                captures++;
            }
        }
        return captures;
    }

    /// <summary>
    /// White men move toward row 7 and Black men toward row 0; kings move both ways. When any
    /// capture exists only captures are returned. With onlyPiece set, only that square's captures
    /// are returned (the rest of a multi-jump).
    /// </summary>
    private List<BoardMove> LegalMoves(BoardPiece.BoardType[,] types, bool[,] kings, BoardPiece.BoardType side, BoardPiece onlyPiece)
    {
        BoardPiece[,] squares = _board.BoardArray();
        BoardPiece.BoardType other = side == BoardPiece.BoardType.Black ? BoardPiece.BoardType.White : BoardPiece.BoardType.Black;
        int forward = side == BoardPiece.BoardType.Black ? -1 : 1;

        List<BoardMove> steps = new List<BoardMove>();
        List<BoardMove> captures = new List<BoardMove>();

        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 8; col++)
            {
                if (types[row, col] != side || (onlyPiece != null && squares[row, col] != onlyPiece))
                {
                    continue;
                }

                for (int rowStep = -1; rowStep <= 1; rowStep += 2)
                {
                    if (rowStep != forward && !kings[row, col])
                    {
                        continue;
                    }

                    for (int colStep = -1; colStep <= 1; colStep += 2)
                    {
                        int nextRow = row + rowStep, nextCol = col + colStep;
                        int jumpRow = row + 2 * rowStep, jumpCol = col + 2 * colStep;

                        if (nextRow < 0 || nextRow > 7 || nextCol < 0 || nextCol > 7)
                        {
                            continue;
                        }

                        if (types[nextRow, nextCol] == BoardPiece.BoardType.Empty)
                        {
                            steps.Add(new BoardMove(squares[row, col], squares[nextRow, nextCol], false));
                        }
                        else if (types[nextRow, nextCol] == other && jumpRow >= 0 && jumpRow <= 7 && jumpCol >= 0 && jumpCol <= 7 && types[jumpRow, jumpCol] == BoardPiece.BoardType.Empty)
                        {
                            captures.Add(new BoardMove(squares[row, col], squares[jumpRow, jumpCol], true, squares[nextRow, nextCol]));
                        }
                    }
                }
            }
        }

        return captures.Count > 0 || onlyPiece != null ? captures : steps;
    }

    /// <summary>
    /// Same steps as Board's MoveTo: the type and King pass at once, and the graphic glides on the
    /// squares' parent, then becomes the end square's child.
    /// </summary>
    private void PlayMove(BoardMove move)
    {
        move.endOfMove.ChangeBoardType(move.startOfMove.Type());
        move.endOfMove.King = move.startOfMove.King;
        move.startOfMove.ChangeBoardType(BoardPiece.BoardType.Empty);
        move.startOfMove.King = false;

        GameObject movingPiece = move.startOfMove.transform.GetChild(0).gameObject;
        movingPiece.transform.SetParent(move.startOfMove.transform.parent);

        if (!move.capture)
        {
            AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.Move);
        }
        int round = _round;
        movingPiece.transform.DOLocalMove(move.endOfMove.transform.localPosition, 0.3f).OnComplete(delegate { FinishMove(movingPiece, move, round); });
    }

    private void FinishMove(GameObject movingPiece, BoardMove move, int round)
    {
        // A round that ended while the piece glided takes no more of its steps.
        if (!_playing || round != _round)
        {
            return;
        }

        movingPiece.transform.SetParent(move.endOfMove.transform);
        movingPiece.transform.localPosition = Vector3.zero;

        if (move.capture)
        {
            // As in Board's FinishMoveAndCollect, the taken piece leaves the board off-screen.
            Transform takenPiece = move.capturedPiece.transform.GetChild(0);
            takenPiece.position = new Vector2(20000, 20000);
            takenPiece.SetParent(_board.transform);
            move.capturedPiece.ChangeBoardType(BoardPiece.BoardType.Empty);
            move.capturedPiece.King = false;
            _worldController.IncrementEnemyCaughtCount();
            AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.TakePiece);
        }

        // MakeKing also answers true for a king already on an edge square, so only a new crown
        // ends a multi-jump.
        bool crowned = !move.endOfMove.King && move.endOfMove.MakeKing();

        if (move.capture && !crowned)
        {
            BoardPiece[,] squares = _board.BoardArray();
            List<BoardMove> next = LegalMoves(Types(squares), Kings(squares), BoardPiece.BoardType.Black, move.endOfMove);
            if (next.Count > 0)
            {
                PlayMove(ChooseMove(next));
                return;
            }
        }

        _worldController.CheckIfGameIsOver();
        if (_playing)
        {
            HandTurnToPlayer();
        }
    }

    private void HandTurnToPlayer()
    {
        BoardPiece[,] squares = _board.BoardArray();
        ClearToggles(squares);
        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 8; col++)
            {
                squares[row, col].ResetValues();
            }
        }
        _board.CheckAvailableToMovePlayer();
        TakeSnapshot();
    }

    private void ClearToggles(BoardPiece[,] squares)
    {
        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 8; col++)
            {
                if (squares[row, col].Toggle() != null)
                {
                    squares[row, col].Toggle().onValueChanged.RemoveAllListeners();
                    squares[row, col].Toggle().SetIsOnWithoutNotify(false);
                }
            }
        }
    }

    private void TakeSnapshot()
    {
        BoardPiece[,] squares = _board.BoardArray();
        _typeSnapshot = Types(squares);
        _kingSnapshot = Kings(squares);
    }

    private bool SameAsSnapshot()
    {
        BoardPiece[,] squares = _board.BoardArray();
        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 8; col++)
            {
                if (squares[row, col].Type() != _typeSnapshot[row, col] || squares[row, col].King != _kingSnapshot[row, col])
                {
                    return false;
                }
            }
        }
        return true;
    }

    private BoardPiece.BoardType[,] Types(BoardPiece[,] squares)
    {
        BoardPiece.BoardType[,] types = new BoardPiece.BoardType[8, 8];
        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 8; col++)
            {
                types[row, col] = squares[row, col].Type();
            }
        }
        return types;
    }

    private bool[,] Kings(BoardPiece[,] squares)
    {
        bool[,] kings = new bool[8, 8];
        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 8; col++)
            {
                kings[row, col] = squares[row, col].King;
            }
        }
        return kings;
    }
}
