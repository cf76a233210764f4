using UnityEngine;

/// <summary>
/// One checker. Its colour (White or Black) is what a BoardPiece square reads from the child it
/// holds.
/// </summary>
[DisallowMultipleComponent]
public class Piece : MonoBehaviour
{
    [SerializeField]
    private BoardPiece.BoardType _type;

    public BoardPiece.BoardType Type()
    {
        return _type;
    }

    public void ChangeType(BoardPiece.BoardType type)
    {
        _type = type;
    }
}
