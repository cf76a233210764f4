/*
 * Holds the state of one board square: what occupies it, whether it is a legal move target,
 * whether a move landed here, and whether its piece is crowned. Start and DetermineType classify
 * the square the same way, so DetermineType can be called again to refresh the type after pieces
 * change. ResetValues clears the two move flags. MakeKing promotes the piece on a square flagged
 * as end of board.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BoardPiece : MonoBehaviour
{
    private bool _king;

    [SerializeField]
    private BoardType _boardType;

    private Toggle _toggle;
    [SerializeField] private bool _endOfBoard;
    [SerializeField] private bool _canMoveTo;
    [SerializeField] private bool _hasMovedHere;

    /// <summary>
    /// Grid coordinates of the square; nothing in this class sets or reads them.
    /// </summary>
    public int x;
    public int y;

    public bool King
    {
        get => _king;
        set => _king = value;
    }

    public enum BoardType {Unplayable, Empty, White, Black}
    public BoardType boardType
    {
        get => _boardType;
        set => _boardType = value;
    }
       

    private void Awake()
    {
        
    }

    // Start is called before the first frame update
    private void Start()
    {
        //set all board pieces to empty at start, but can be changed with ChangeBoardType()
        _boardType = BoardType.Empty;

        _canMoveTo = false;
        
        _toggle = GetComponent<Toggle>();

        if (_toggle != null)
        {
            _toggle.interactable = true;
            
            // Precondition: the first child must carry a Piece component, whose Type() becomes the
            // square's type.
            if (transform.childCount > 0)
                _boardType = transform.GetChild(0).GetComponent<Piece>().Type();
        }
        else
            _boardType = BoardType.Unplayable;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public BoardType Type()
    {
        return _boardType;
    }

    public void ChangeBoardType(BoardType type)
    {
        _boardType = type;
    }

    public Toggle Toggle()
    {
        return _toggle;
    }

    public void ResetValues()
    {
        _canMoveTo = false;
        _hasMovedHere = false;
    }

    /// <summary>
    /// Same rule as Start: no Toggle means Unplayable, a Toggle with no children means Empty, and
    /// otherwise the child piece decides.
    /// </summary>
    public void DetermineType()
    {
        _boardType = BoardType.Empty;
        
        _toggle = GetComponent<Toggle>();

        if (_toggle != null)
        {
            _toggle.interactable = true;

            if (transform.childCount > 0)
                _boardType = transform.GetChild(0).GetComponent<Piece>().Type();
        }
        else
            _boardType = BoardType.Unplayable;
    }

    public void ChangeCanMove(bool value)
    {
        _canMoveTo = value;
    }

    public bool CanMove()
    {
        return _canMoveTo;
    }

    public bool HasMovedHere()
    {
        return _hasMovedHere;
    }

    public void ChangeHasMovedHere(bool toSet)
    {
        _hasMovedHere = toSet;
    }

    /// <summary>
    /// Returns true only when _endOfBoard is set, the type is White or Black, and a child exists.
    /// It then sets King and shows the piece's own first child. The flag is not tied to a colour,
    /// so either colour is crowned on any flagged square.
    /// </summary>
    public bool MakeKing()
    {
        if(_endOfBoard)
        {
            if (_boardType == BoardType.White)
            {
                if (transform.childCount > 0)
                {
                    King = true;
                    transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    return true;
                }                    
            }
            else if (_boardType == BoardType.Black && transform.childCount > 0)
            {
                King = true;
                transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                return true;
            }
        }
        return false;
    }
}
