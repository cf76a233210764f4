/*
 * Plain data record of one board move: its start and end squares, whether it captures, and, only
 * through the four-argument constructor, the square holding the captured piece.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
public class BoardMove
{
    public BoardPiece startOfMove;
    public BoardPiece endOfMove;
    public bool capture;
    public BoardPiece capturedPiece;
    
    public BoardMove(BoardPiece start, BoardPiece end, bool cap)
    {
        startOfMove = start;
        endOfMove = end;
        capture = cap;
    }
    
    public BoardMove(BoardPiece start, BoardPiece end, bool cap, BoardPiece capPiece)
    {
        startOfMove = start;
        endOfMove = end;
        capture = cap;
        capturedPiece = capPiece;
    }
}
