using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using Sirenix.OdinInspector;

[DisallowMultipleComponent]

public class Board : MonoBehaviour
{
	private WorldController _worldController;
	private OpponentController _opponentController;
	[SerializeField]
	private BoardPiece[] _boardRowArray1;
	[SerializeField]
	private BoardPiece[] _boardRowArray2;
	[SerializeField]
	private BoardPiece[] _boardRowArray3;
	[SerializeField]
	private BoardPiece[] _boardRowArray4;
	[SerializeField]
	private BoardPiece[] _boardRowArray5;
	[SerializeField]
	private BoardPiece[] _boardRowArray6;
	[SerializeField]
	private BoardPiece[] _boardRowArray7;
	[SerializeField]
	private BoardPiece[] _boardRowArray8;
	[SerializeField]
	private Piece[] _playerPieceArray;
	[SerializeField]
	private Piece[] _opponentPieceArray;

	/// <summary>
	/// Indexed as [row, column]. Row 0 is the player's back row, and row 7 is the opponent's back
	/// row.
	/// </summary>
	private BoardPiece[,] _boardArray = new BoardPiece[8,8];

	private ColorBlock _buttonColors;
	/// <summary>
	/// The player moves toward higher row numbers, and only kings may move toward lower ones.
	/// </summary>
	private BoardPiece.BoardType _playerPiece = BoardPiece.BoardType.White;
	private BoardPiece.BoardType _computerPiece = BoardPiece.BoardType.Black;

	private int MaxDepth = 20;
	private bool _pieceToTake;

	private bool _enemyHasMoved;

	private void Awake()
	{
	}

	// Start is called before the first frame update
	void Start()
	{
		_worldController = FindObjectOfType<WorldController>();
		_opponentController = FindObjectOfType<OpponentController>();

		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if(i == 0)
				{
					_boardArray[i, j] = _boardRowArray1[j];
				}
				else if (i == 1)
				{
					_boardArray[i, j] = _boardRowArray2[j];
				}
				else if (i == 2)
				{
					_boardArray[i, j] = _boardRowArray3[j];
				}
				else if (i == 3)
				{
					_boardArray[i, j] = _boardRowArray4[j];
				}
				else if (i == 4)
				{
					_boardArray[i, j] = _boardRowArray5[j];
				}
				else if (i == 5)
				{
					_boardArray[i, j] = _boardRowArray6[j];
				}
				else if (i == 6)
				{
					_boardArray[i, j] = _boardRowArray7[j];
				}
				else if (i == 7)
				{
					_boardArray[i, j] = _boardRowArray8[j];
				}
			}
		}
		// These are the square's default colors, copied once from a square that has a Toggle.
		// Every "reset to normal" later restores this value, so [0, 1] must always be a playable
		// square.
		_buttonColors = _boardArray[0, 1].GetComponent<Toggle>().colors;
	}

	// Update is called once per frame
	void Update()
	{
	}

	[Button]
	public void SetUpBoard()
	{
		//Reset the board
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				// Squares built without a Toggle are treated as off-limits and are never given
				// listeners or colors.
				if (_boardArray[i, j].Toggle() != null)
				{
					_boardArray[i, j].Toggle().colors = _buttonColors;
					_boardArray[i, j].ChangeBoardType(BoardPiece.BoardType.Empty);
				}
				else
				{
					_boardArray[i, j].ChangeBoardType(BoardPiece.BoardType.Unplayable);
				}
			}
		}

		//Reset any modified default scales
		for (int i = 0; i < _playerPieceArray.Length; i++)
		{
			_playerPieceArray[i].transform.localScale = new Vector2(1.0f,1.0f);
			_playerPieceArray[i].ChangeType(BoardPiece.BoardType.White);
		}
		for (int i = 0; i < _opponentPieceArray.Length; i++)
		{
			_opponentPieceArray[i].ChangeType(BoardPiece.BoardType.Black);
			_opponentPieceArray[i].transform.localScale = new Vector2(1.0f,1.0f);
		}

		//Descending order
		//Even rows
		_playerPieceArray[0].transform.SetParent(_boardArray[0, 1].transform);
		_playerPieceArray[1].transform.SetParent(_boardArray[0, 3].transform);
		_playerPieceArray[2].transform.SetParent(_boardArray[0, 5].transform);
		_playerPieceArray[3].transform.SetParent(_boardArray[0, 7].transform);


		//Odd rows
		_playerPieceArray[4].transform.SetParent(_boardArray[1, 0].transform);
		_playerPieceArray[5].transform.SetParent(_boardArray[1, 2].transform);
		_playerPieceArray[6].transform.SetParent(_boardArray[1, 4].transform);
		_playerPieceArray[7].transform.SetParent(_boardArray[1, 6].transform);


		//Even rows
		_playerPieceArray[8].transform.SetParent(_boardArray[2, 1].transform);
		_playerPieceArray[9].transform.SetParent(_boardArray[2, 3].transform);
		_playerPieceArray[10].transform.SetParent(_boardArray[2, 5].transform);
		_playerPieceArray[11].transform.SetParent(_boardArray[2, 7].transform);

		_boardArray[0, 1].ChangeBoardType(BoardPiece.BoardType.White);
		_boardArray[0, 3].ChangeBoardType(BoardPiece.BoardType.White);
		_boardArray[0, 5].ChangeBoardType(BoardPiece.BoardType.White);
		_boardArray[0, 7].ChangeBoardType(BoardPiece.BoardType.White);


		_boardArray[1, 0].ChangeBoardType(BoardPiece.BoardType.White);
		_boardArray[1, 2].ChangeBoardType(BoardPiece.BoardType.White);
		_boardArray[1, 4].ChangeBoardType(BoardPiece.BoardType.White);
		_boardArray[1, 6].ChangeBoardType(BoardPiece.BoardType.White);


		_boardArray[2, 1].ChangeBoardType(BoardPiece.BoardType.White);
		_boardArray[2, 3].ChangeBoardType(BoardPiece.BoardType.White);
		_boardArray[2, 5].ChangeBoardType(BoardPiece.BoardType.White);
		_boardArray[2, 7].ChangeBoardType(BoardPiece.BoardType.White);

		//Ascending order
		//Even rows
		_opponentPieceArray[0].transform.SetParent(_boardArray[7, 0].transform);
		_opponentPieceArray[1].transform.SetParent(_boardArray[7, 2].transform);
		_opponentPieceArray[2].transform.SetParent(_boardArray[7, 4].transform);
		_opponentPieceArray[3].transform.SetParent(_boardArray[7, 6].transform);

		//Odd rows
		_opponentPieceArray[4].transform.SetParent(_boardArray[6, 1].transform);
		_opponentPieceArray[5].transform.SetParent(_boardArray[6, 3].transform);
		_opponentPieceArray[6].transform.SetParent(_boardArray[6, 5].transform);
		_opponentPieceArray[7].transform.SetParent(_boardArray[6, 7].transform);

		//Even rows
		_opponentPieceArray[8].transform.SetParent(_boardArray[5, 0].transform);
		_opponentPieceArray[9].transform.SetParent(_boardArray[5, 2].transform);
		_opponentPieceArray[10].transform.SetParent(_boardArray[5, 4].transform);
		_opponentPieceArray[11].transform.SetParent(_boardArray[5, 6].transform);

		_boardArray[7, 0].ChangeBoardType(BoardPiece.BoardType.Black);
		_boardArray[7, 2].ChangeBoardType(BoardPiece.BoardType.Black);
		_boardArray[7, 4].ChangeBoardType(BoardPiece.BoardType.Black);
		_boardArray[7, 6].ChangeBoardType(BoardPiece.BoardType.Black);


		_boardArray[6, 1].ChangeBoardType(BoardPiece.BoardType.Black);
		_boardArray[6, 3].ChangeBoardType(BoardPiece.BoardType.Black);
		_boardArray[6, 5].ChangeBoardType(BoardPiece.BoardType.Black);
		_boardArray[6, 7].ChangeBoardType(BoardPiece.BoardType.Black);


		_boardArray[5, 0].ChangeBoardType(BoardPiece.BoardType.Black);
		_boardArray[5, 2].ChangeBoardType(BoardPiece.BoardType.Black);
		_boardArray[5, 4].ChangeBoardType(BoardPiece.BoardType.Black);
		_boardArray[5, 6].ChangeBoardType(BoardPiece.BoardType.Black);

		//Reset player pieces
		for (int i = 0; i < _playerPieceArray.Length; i++)
		{
			// Each piece's first child is the king marker, so hiding it un-crowns every piece on
			// reset.
			_playerPieceArray[i].transform.localPosition = Vector2.zero;
			_playerPieceArray[i].transform.GetChild(0).gameObject.SetActive(false);
		}
		//Reset opponent pieces
		for (int i = 0; i < _opponentPieceArray.Length; i++)
		{
			_opponentPieceArray[i].transform.localPosition = Vector2.zero;
			_opponentPieceArray[i].transform.GetChild(0).gameObject.SetActive(false);
		}

		//Finalize the created game board

		for (int i = 0; i < 64; i++)
		{
			int _gridRow = i / 8;
			int _gridCol = i - (_gridRow * 8);
			// x holds the row and y holds the column. FinishJump passes them back as (i, j) into
			// JumpAvailable, so they must keep this order.
			_boardArray[_gridRow, _gridCol].x = _gridRow;
			_boardArray[_gridRow, _gridCol].y = _gridCol;
			_boardArray[_gridRow, _gridCol].King = false;

			//For unplayable
			if (_gridRow % 2 == 0 && i % 2 == 0)
			{
				_boardArray[_gridRow, _gridCol].boardType = BoardPiece.BoardType.Unplayable;
			}
			else if (_gridRow % 2 != 0 && i % 2 != 0)
			{
				_boardArray[_gridRow, _gridCol].boardType = BoardPiece.BoardType.Unplayable;
			}
			//For player
			else if (i < 24)
			{
				_boardArray[_gridRow, _gridCol].boardType = _playerPiece; //The player always starts from the bottom
			}
			//For the enemy
			else if (i > 39)
			{
				_boardArray[_gridRow, _gridCol].boardType = _computerPiece;
			}
			//For empty
			else
			{
				_boardArray[_gridRow, _gridCol].boardType = BoardPiece.BoardType.Empty;
			}
		}
	}

	public void DisplayGameGridViaDebug(BoardPiece[,] b)
	{
	}

	public void AlternativeDisplayGameGridViaDebug(BoardPiece[,] b)
	{
	}

	public void DisplayKingViaDebug(BoardPiece[,] b)
	{
	}

	//Only move to a position on the board if an open position is available, and if not leave the pieces on the board
	public void CheckAvailableToMovePlayer()
	{
		bool canPlayerContinue = false;

		//Captures are not optional, so once something is marked to take it stays marked until nothing can be taken,
		//and the bool is turned off in the jump method itself
		_pieceToTake = false;

		//Caching the position the player is moving from, and the to position to check if its valid
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				if (_boardArray[i, j].Type() == BoardPiece.BoardType.White)
				{
					if (i + 1 < 8 || i - 1 > -1)
					{
						if (j + 1 < 8 || j - 1 > -1)
						{
							// ColorBlock is a struct, so this is a copy. Tinting it blue never
							// changes the stored defaults.
							ColorBlock _tempColorBlockChange = _buttonColors;
							_tempColorBlockChange.normalColor = Color.blue;
							_tempColorBlockChange.pressedColor = Color.blue;
							_tempColorBlockChange.highlightedColor = Color.blue;

							BoardPiece _possibleMoveUpRight = null;
							BoardPiece _possibleMoveUpLeft = null;
							BoardPiece _possibleMoveDownRight = null;
							BoardPiece _possibleMoveDownLeft = null;
							BoardPiece _current = _boardArray[i, j];

							//Up and to the right
							if (j + 1 < 8 && i + 1 < 8)
							{
								_possibleMoveUpRight = _boardArray[i + 1, j + 1];
								if (_possibleMoveUpRight.Type() == BoardPiece.BoardType.Empty)
								{
									canPlayerContinue = true;
								}
							}
							//Up and to the left
							if (j - 1 > -1 && i + 1 < 8)
							{
								_possibleMoveUpLeft = _boardArray[i + 1, j - 1];
								if (_possibleMoveUpLeft.Type() == BoardPiece.BoardType.Empty)
								{
									canPlayerContinue = true;
								}
							}
							//Down and to the right
							if (j + 1 < 8 && i - 1 > -1)
							{
								_possibleMoveDownRight = _boardArray[i - 1, j + 1];
								// Backward steps count only for kings.
								if (_possibleMoveDownRight.Type() == BoardPiece.BoardType.Empty && _current.King)
								{
									canPlayerContinue = true;
								}
							}
							//Down and to the left
							if (j - 1 > -1 && i - 1 > -1)
							{
								_possibleMoveDownLeft = _boardArray[i - 1, j - 1];
								if (_possibleMoveDownLeft.Type() == BoardPiece.BoardType.Empty && _current.King)
								{
									canPlayerContinue = true;
								}
							}

							//Reset the visited markers before checking for jumps
							for (int q = 0; q < 8; q++)
							{
								for (int w = 0; w < 8; w++)
								{
									_boardArray[q, w].ChangeHasMovedHere(false);
								}
							}

							JumpAvailable(i, j, -1, _current, null, _tempColorBlockChange, false);

							_lastToJump = _current;

							// A listener is added on every scan. The deselect branch of
							// ChangeToggleColor removes all listeners before it calls this method
							// again, which keeps a square from running the same handler twice.
							_boardArray[i, j].Toggle().onValueChanged.AddListener(delegate (bool value) //By using the callback value, no need to use copies of this method for either bool value!
							{
								//If it's the player's turn and they toggled
								CheckIfToggled(value, _current, _possibleMoveUpRight, _possibleMoveUpLeft, _possibleMoveDownRight, _possibleMoveDownLeft, _tempColorBlockChange);
							});
						}
					}
				}
			}
		}

		// The player may continue if some white piece has an empty square to step to, or a capture to make.
		if (!canPlayerContinue && !_pieceToTake)
		{
			_worldController.GameContinue(false);
		}
	}

	/// <summary>
	/// This returns the live array, not a copy, so the opponent's changes apply to this board
	/// directly.
	/// </summary>
	public BoardPiece[,] BoardArray()
	{
		return _boardArray;
	}

	/// <summary>
	/// This replaces the whole reference. Squares keep their own x and y, which are not rewritten
	/// here.
	/// </summary>
	public void UpdateBoard(BoardPiece[,] update)
	{
		_boardArray = update;
	}


	private void CheckIfToggled(bool value, BoardPiece current, BoardPiece boardPieceUpRight, BoardPiece boardPieceUpLeft, BoardPiece boardPieceDownRight, BoardPiece boardPieceDownLeft, ColorBlock colorBlock)
	{
		if (value) //If it's the player's turn and they toggled
		{
			ChangeToggleColor(true, current, boardPieceUpRight, boardPieceUpLeft, boardPieceDownRight, boardPieceDownLeft, colorBlock);
		}
		else
		{
			ChangeToggleColor(false, current, boardPieceUpRight, boardPieceUpLeft, boardPieceDownRight, boardPieceDownLeft, colorBlock);
		}
	}

	BoardPiece _lastToJump;

	//Check if there is a jump from the given position, mark the pieces that can be taken and the destinations to move to
	private BoardPiece[] JumpAvailable(int i, int j, int arrayIndex, BoardPiece pieceLocation, BoardPiece previousLocation, ColorBlock colorBlock, bool fromJump)
	{
		BoardPiece[][] _returnValArray = new BoardPiece[4][];
		_returnValArray[0] = new BoardPiece[3];
		_returnValArray[1] = new BoardPiece[3];
		_returnValArray[2] = new BoardPiece[3];
		_returnValArray[3] = new BoardPiece[3];

		BoardPiece[] _tempFarAway = new BoardPiece[4];
		_tempFarAway[0] = null;
		_tempFarAway[1] = null;
		_tempFarAway[2] = null;
		_tempFarAway[3] = null;

		int _arrayCounter = 0;


		BoardPiece _getBoardPieceUpRight = null;
		BoardPiece _getBoardPieceUpLeft = null;
		BoardPiece _getBoardPieceDownRight = null;
		BoardPiece _getBoardPieceDownLeft = null;

		BoardPiece _finalBoardPiece = null;

		//If the board position up and to the right is available
		if (j + 1 < 8 && i + 1 < 8)
		{
			_getBoardPieceUpRight = _boardArray[i + 1, j + 1];
		}
		//If the board position up and to the left is available
		if (j - 1 > -1 && i + 1 < 8)
		{
			_getBoardPieceUpLeft = _boardArray[i + 1, j - 1];
		}
		//If the board position down and to the right is available
		if (j + 1 < 8 && i - 1 > -1)
		{
			_getBoardPieceDownRight = _boardArray[i - 1, j + 1];
		}
		//If the board position down and to the left is available
		if (j - 1 > -1 && i - 1 > -1)
		{
			_getBoardPieceDownLeft = _boardArray[i - 1, j - 1];
		}

		BoardPiece _currentLocation = _boardArray[i, j];

		// This marks the square as visited for the current search.
		_currentLocation.ChangeHasMovedHere(true);

		//If it is a piece on the up row
		if (_getBoardPieceUpRight != null && _getBoardPieceUpRight.Type() == BoardPiece.BoardType.Black && i + 2 < 8 && j + 2 < 8 && _boardArray[i + 2, j + 2].Type() == BoardPiece.BoardType.Empty) //If it is a black piece and the board position where a possible jump is move is empty R
		{
			// The captured piece and its landing square are shown in red. The color is then set
			// back to blue, so the selected piece itself is shown as blue.
			colorBlock.normalColor = Color.red;
			colorBlock.highlightedColor = Color.red;
			colorBlock.pressedColor = Color.red;
			_pieceToTake = true;
			_finalBoardPiece = _boardArray[i + 2, j + 2]; //Where the piece will end up


			_getBoardPieceUpRight.Toggle().colors = colorBlock;
			_finalBoardPiece.Toggle().colors = colorBlock;

			arrayIndex += 2;

			colorBlock.normalColor = Color.blue;
			colorBlock.highlightedColor = Color.blue;
			colorBlock.pressedColor = Color.blue;

			_finalBoardPiece.ChangeCanMove(true);

			pieceLocation.Toggle().colors = colorBlock;
			// _arrayCounter keeps the landing squares in _tempFarAway at the same index as their
			// capture slot in _returnValArray. SelectToJump relies on this pairing.
			_tempFarAway[_arrayCounter] = _finalBoardPiece;
			_returnValArray[_arrayCounter][0] = _getBoardPieceUpRight;
			_returnValArray[_arrayCounter][1] = _finalBoardPiece;
			_returnValArray[_arrayCounter][2] = null;
			_arrayCounter++;
		}
		//If it is a piece on the up row
		if (_getBoardPieceUpLeft != null && _getBoardPieceUpLeft.Type() == BoardPiece.BoardType.Black && i + 2 < 8 && j - 2 > -1 && _boardArray[i + 2, j - 2].Type() == BoardPiece.BoardType.Empty) //If it is a black piece
		{
			
			colorBlock.normalColor = Color.red;
			colorBlock.highlightedColor = Color.red;
			colorBlock.pressedColor = Color.red;
			_pieceToTake = true;
			_finalBoardPiece = _boardArray[i + 2, j - 2]; //Where the piece will end up
			_getBoardPieceUpLeft.Toggle().colors = colorBlock;
			_finalBoardPiece.Toggle().colors = colorBlock;


			arrayIndex += 2;

			colorBlock.normalColor = Color.blue;
			colorBlock.highlightedColor = Color.blue;
			colorBlock.pressedColor = Color.blue;

			_finalBoardPiece.ChangeCanMove(true);

			pieceLocation.Toggle().colors = colorBlock;
			_tempFarAway[_arrayCounter] = _finalBoardPiece;
			_returnValArray[_arrayCounter][0] = _getBoardPieceUpLeft;
			_returnValArray[_arrayCounter][1] = _finalBoardPiece;
			_returnValArray[_arrayCounter][2] = null;
			_arrayCounter++;
		}
		//If it is a piece on the down row
		if (_getBoardPieceDownRight != null && _getBoardPieceDownRight.Type() == BoardPiece.BoardType.Black && pieceLocation.King && i - 2 > -1 && j + 2 < 8 && _boardArray[i - 2, j + 2].Type() == BoardPiece.BoardType.Empty) //If it is a black piece
		{
			colorBlock.normalColor = Color.red;
			colorBlock.highlightedColor = Color.red;
			colorBlock.pressedColor = Color.red;
			_pieceToTake = true;
			_finalBoardPiece = _boardArray[i - 2, j + 2]; //Where the piece will end up
			_getBoardPieceDownRight.Toggle().colors = colorBlock;
			_finalBoardPiece.Toggle().colors = colorBlock;


			arrayIndex += 2;

			colorBlock.normalColor = Color.blue;
			colorBlock.highlightedColor = Color.blue;
			colorBlock.pressedColor = Color.blue;

			_finalBoardPiece.ChangeCanMove(true);

			pieceLocation.Toggle().colors = colorBlock;
			_tempFarAway[_arrayCounter] = _finalBoardPiece;
			_returnValArray[_arrayCounter][0] = _getBoardPieceDownRight;
			_returnValArray[_arrayCounter][1] = _finalBoardPiece;
			_returnValArray[_arrayCounter][2] = null;
			_arrayCounter++;
		}
		//If it is a piece on the down row
		if (_getBoardPieceDownLeft != null && _getBoardPieceDownLeft.Type() == BoardPiece.BoardType.Black && pieceLocation.King && i - 2 > -1 && j - 2 > -1 && _boardArray[i - 2, j - 2].Type() == BoardPiece.BoardType.Empty) //If it is a black piece
		{
			colorBlock.normalColor = Color.red;
			colorBlock.highlightedColor = Color.red;
			colorBlock.pressedColor = Color.red;
			_pieceToTake = true;
			_finalBoardPiece = _boardArray[i - 2, j - 2]; //Where the piece will end up
			_getBoardPieceDownLeft.Toggle().colors = colorBlock;
			_finalBoardPiece.Toggle().colors = colorBlock;


			arrayIndex += 2;

			colorBlock.normalColor = Color.blue;
			colorBlock.highlightedColor = Color.blue;
			colorBlock.pressedColor = Color.blue;


			_finalBoardPiece.ChangeCanMove(true);

			pieceLocation.Toggle().colors = colorBlock;



			_tempFarAway[_arrayCounter] = _finalBoardPiece;
			_returnValArray[_arrayCounter][0] = _getBoardPieceDownLeft;
			_returnValArray[_arrayCounter][1] = _finalBoardPiece;
			_returnValArray[_arrayCounter][2] = null;
			_arrayCounter++;
		}

		// Clicking the piece arms its landing squares. The piece's marker turns blue to show that
		// it must jump.
		if (arrayIndex != -1)
		{
			//There are pieces so give them a function to move to the found location
			pieceLocation.Toggle().onValueChanged.AddListener(delegate (bool selected)
			{
				SelectToJump(selected, _tempFarAway, pieceLocation, _returnValArray, colorBlock);
			});

			pieceLocation.transform.GetChild(0).GetComponent<Image>().color = Color.blue;

		}
		else if (fromJump && arrayIndex == -1)
		{
			_boardArray[0,0].GetComponent<Image>().DOFade(255, 0.01f).OnComplete(DelayEnemyTurn);
		}

		return null;
	}

	/// <summary>
	/// This only acts when the toggle turns on. Each landing square is bound to its own capture
	/// slot, so choosing one carries out exactly that capture.
	/// </summary>
	private void SelectToJump(bool value, BoardPiece[] farAwayBoardPiece, BoardPiece pieceLocation, BoardPiece[][] newReturnVal, ColorBlock colorBlock)
	{
		if (value)
		{
			//4 ways to jump
			//First one
			if (farAwayBoardPiece[0] != null)
			{
				farAwayBoardPiece[0].Toggle().onValueChanged.AddListener(delegate (bool selected)
				{
					MoveToAndCollectPieces(selected, pieceLocation, farAwayBoardPiece[0], newReturnVal[0], true);
				});

				farAwayBoardPiece[0].Toggle().colors = colorBlock;
			}
			//Second one
			if (farAwayBoardPiece[1] != null)
			{
				farAwayBoardPiece[1].Toggle().onValueChanged.AddListener(delegate (bool selected)
				{
					MoveToAndCollectPieces(selected, pieceLocation, farAwayBoardPiece[1], newReturnVal[1], true);
				});

				farAwayBoardPiece[1].Toggle().colors = colorBlock;
			}
			//Third one
			if (farAwayBoardPiece[2] != null)
			{
				farAwayBoardPiece[2].Toggle().onValueChanged.AddListener(delegate (bool selected)
				{
					MoveToAndCollectPieces(selected, pieceLocation, farAwayBoardPiece[2], newReturnVal[2], true);
				});

				farAwayBoardPiece[2].Toggle().colors = colorBlock;
			}
			//Fourth one
			if (farAwayBoardPiece[3] != null)
			{
				farAwayBoardPiece[3].Toggle().onValueChanged.AddListener(delegate (bool selected)
				{
					MoveToAndCollectPieces(selected, pieceLocation, farAwayBoardPiece[3], newReturnVal[3], true);
				});

				farAwayBoardPiece[3].Toggle().colors = colorBlock;
			}

			//Change the buttoncolor of the selected square, so the player knows the pieces regular movement has been disabled, and they need to move
			//To a far away piece (a piece that can be jumped)
			colorBlock.normalColor = Color.red;
			colorBlock.pressedColor = Color.red;
			colorBlock.disabledColor = Color.red;
			colorBlock.highlightedColor = Color.red;
			pieceLocation.Toggle().colors = colorBlock;

			//Remove the listeners of other pieces, so they can't be moved normally
			for (int i = 0; i < 8; i++)
			{
				for (int j = 0; j < 8; j++)
				{
					if (_boardArray[i, j] != farAwayBoardPiece[0] && _boardArray[i, j] != farAwayBoardPiece[1] && _boardArray[i, j] != farAwayBoardPiece[2] && _boardArray[i, j] != farAwayBoardPiece[3] && _boardArray[i, j].Toggle() != null)
					{
						_boardArray[i, j].Toggle().onValueChanged.RemoveAllListeners();

						if (_boardArray[i, j].transform.childCount > 0 && _boardArray[i, j] != pieceLocation && _boardArray[i, j].Type() == BoardPiece.BoardType.White) //If theres a piece in that position, and its a different piece make it white
						{
							_boardArray[i, j].transform.GetChild(0).GetComponent<Image>().color = Color.white;
						}
					}
				}
			}
		}

	}

	private void ChangeToggleColor(bool value, BoardPiece current, BoardPiece boardPieceUpRight, BoardPiece boardPieceUpLeft, BoardPiece boardPieceDownRight, BoardPiece boardPieceDownLeft, ColorBlock colorBlock)
	{
		// While a capture is pending, simple moves are never offered.
		if (_pieceToTake)
		{
			return;
		}
		if (value)
		{
			current.Toggle().colors = colorBlock;

			//If this piece exists
			if (boardPieceUpRight != null && boardPieceUpRight.Type() == BoardPiece.BoardType.Empty)
			{
				boardPieceUpRight.Toggle().colors = colorBlock;
				boardPieceUpRight.ChangeCanMove(true);

				boardPieceUpRight.Toggle().onValueChanged.AddListener(delegate (bool selected) //By using the callback value, no need to use copies of this method for either bool value!
				{
					MoveTo(selected, current, boardPieceUpRight, true);
				});
			}
			if (boardPieceUpLeft != null && boardPieceUpLeft.Type() == BoardPiece.BoardType.Empty)
			{
				boardPieceUpLeft.Toggle().colors = colorBlock;
				boardPieceUpLeft.ChangeCanMove(true);
				boardPieceUpLeft.Toggle().onValueChanged.AddListener(delegate (bool selected)
				{
					MoveTo(selected, current, boardPieceUpLeft, true);
				});
			}
			if (boardPieceDownRight != null && boardPieceDownRight.Type() == BoardPiece.BoardType.Empty &&  current.King)
			{
				boardPieceDownRight.Toggle().colors = colorBlock;
				boardPieceDownRight.ChangeCanMove(true);
				boardPieceDownRight.Toggle().onValueChanged.AddListener(delegate (bool selected)
				{
					MoveTo(selected, current, boardPieceDownRight, true);
				});
			}
			if (boardPieceDownLeft != null && boardPieceDownLeft.Type() == BoardPiece.BoardType.Empty &&  current.King)
			{
				boardPieceDownLeft.Toggle().colors = colorBlock;
				boardPieceDownLeft.ChangeCanMove(true);
				boardPieceDownLeft.Toggle().onValueChanged.AddListener(delegate (bool selected)
				{
					MoveTo(selected, current, boardPieceDownLeft, true);
				});
			}
		}
		else
		{
			//The first branch runs when a player clicks to start a move, if they click again it becomes neutral and this branch runs
			for (int i = 0; i < 8; i++)
			{
				for (int j = 0; j < 8; j++)
				{
					//Border pieces have no toggle
					if (_boardArray[i, j].Toggle() != null)
					{
						// The square being clicked keeps its listeners and state, so the click
						// that is in progress is not undone.
						if (!_boardArray[i, j].Toggle().isOn) //Won't do it if the player is clicking it
						{
							_boardArray[i, j].Toggle().onValueChanged.RemoveAllListeners();
							_boardArray[i, j].ResetValues();
						}
						_boardArray[i, j].Toggle().colors = _buttonColors;
					}
				}
			}

			CheckAvailableToMovePlayer();
		}
	}

	//Checks if a move is valid, only used after the player has already enabled "player available move listeners"
	//From is the pieces current position
	private void MoveTo(bool value, BoardPiece from, BoardPiece to, bool isPlayer)
	{
		// CanMove is true only on squares highlighted as targets. value is true only when the
		// toggle turns on, so turning a square off never moves a piece.
		if (to.CanMove() && value && to.transform != null && from.transform.childCount > 0)
		{
			//From the position arraytype is now empty
			to.ChangeBoardType(from.Type());
			to.King = from.King;
			from.ChangeBoardType(BoardPiece.BoardType.Empty);
			from.King = false;

			//Animate the move, but move the parent of the game graphic to a different layout group by changing transforms, and move it back when finishing

			GameObject _movingPiece = from.transform.GetChild(0).transform.gameObject;
			// During the tween the graphic belongs to the board's container. This keeps it out of
			// the square's layout, and the target square's localPosition lies in the same space.
			_movingPiece.transform.SetParent(from.transform.parent); //It's always on the original board transform

			//Animate the piece to the button the piece will be moved to
			//Then, finish the move once the piece has stopped moving

			AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.Move);
			_movingPiece.transform.DOLocalMove(to.transform.localPosition, 0.3f).OnComplete(delegate { FinishMove(_movingPiece, from, to); });
		}
	}

	private void FinishMove(GameObject movingPiece, BoardPiece from, BoardPiece to)
	{
		//Move the parent from the animation again, to make sure its not using an autolayout (to world)
		movingPiece.transform.SetParent(to.transform);
		//Place the piece on the new position
		to.transform.GetChild(0).transform.position = to.transform.position;

		//If the move became that piece has become a king
		to.MakeKing();

		// Turning the square off here lets it be selected again later.
		to.Toggle().isOn = false;//This allows you to move pieces back in a spot
		// The short tween is used only as a delay, so the opponent starts after the piece has
		// settled.
		movingPiece.transform.DOLocalMoveX(0, 0.01f).OnComplete(DelayEnemyTurn);
	}

	private void DelayEnemyTurn()
	{
		_opponentController.EnemyTurn();
	}

	private void MoveToAndCollectPieces(bool value, BoardPiece from, BoardPiece to, BoardPiece[] collect, bool isPlayer)
	{
		// The landing square was highlighted by JumpAvailable, which also set its CanMove.
		if (to.CanMove() && value && to.transform != null && from.transform.childCount > 0)
		{
			//Disable the listeners that move a piece that was enabled from pressing the button
			from.transform.GetChild(0).GetComponent<Image>().color = Color.white;
			// All listeners and colors are cleared, so no other square reacts while the capture
			// animates.
			for (int i = 0; i < 8; i++)
			{
				for (int j = 0; j < 8; j++)
				{
					if (_boardArray[i, j].Toggle() != null)
					{
						_boardArray[i, j].Toggle().onValueChanged.RemoveAllListeners();

						_boardArray[i, j].Toggle().colors = _buttonColors;
						_boardArray[i, j].ResetValues();
					}
				}
			}

			//From the position arraytype is now empty
			to.ChangeBoardType(from.Type());
			to.King = from.King;
			from.ChangeBoardType(BoardPiece.BoardType.Empty);
			from.King = false;

			//Animate the move, but move the parent of the game graphic to a different layout group by changing transforms, and move it back when finishing

			GameObject _movingPiece = from.transform.GetChild(0).transform.gameObject;
			_movingPiece.transform.SetParent(from.transform.parent); //It's always on the original board transform

			//Iterate through the array using the index, and move to each of the array positions 

			IterateThroughCollection(_movingPiece, collect, 0, to, from);
		}
		// The flag is cleared even if the guard failed, so the next scan decides afresh whether a
		// capture is pending.
		_pieceToTake = false;

	}

	/// <summary>
	/// This walks one capture slot. Index 0 is the captured square, index 1 the landing square, and
	/// index 2 is null. The piece glides to each square in turn, then makes a final move to `to`.
	/// </summary>
	private void IterateThroughCollection(GameObject movingPiece, BoardPiece[] toCollect, int index, BoardPiece to, BoardPiece from)
	{
		if (index > toCollect.Length || toCollect[index] == null)
		{
			movingPiece.transform.DOLocalMove(to.transform.localPosition, 0.3f).OnComplete(delegate { FinishJump(movingPiece, to, from); });
		}
		else
		{
			//Animate the piece to the piece that will be collected
			movingPiece.transform.DOLocalMove(toCollect[index].transform.localPosition, 0.3f).OnComplete(delegate { FinishMoveAndCollect(movingPiece, toCollect, index, to, from); });
		}
	}

	private void FinishMoveAndCollect(GameObject movingPiece, BoardPiece[] toCollect, int index, BoardPiece to, BoardPiece from)
	{
		// This ends the walk when the slot's null terminator is reached.
		if(index > toCollect.Length || toCollect[index] == null)
		{
			return;
		}

		//Collect the piece
		if (toCollect[index].transform.childCount > 0)
		{
			_worldController.IncrementPlayerCaughtCount();
			// The taken piece is moved far off-screen and parented to the board, so it leaves the
			// square's layout without being destroyed.
			toCollect[index].transform.GetChild(0).position = new Vector2(20000, 20000);
			toCollect[index].transform.GetChild(0).SetParent(transform);
			toCollect[index].ChangeBoardType(BoardPiece.BoardType.Empty);
			toCollect[index].ChangeCanMove(false);
			AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.TakePiece);
		}
        else
        {
			AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.Move);
		}
		IterateThroughCollection(movingPiece, toCollect, index + 1, to, from);
		
	}

	private void FinishJump(GameObject movingPiece, BoardPiece to, BoardPiece from)
	{
		//Move the parent from the animation again, to make sure its not using an autolayout (to world)
		movingPiece.transform.SetParent(to.transform);

		//Reset the scale
		to.transform.GetChild(0).transform.localScale = new Vector2(1f,1f);

		//If the piece has become a king, end the move (a king that was one already jumps on)
		if (!to.King && to.MakeKing())
		{
			movingPiece.transform.DOLocalMoveX(0, 0.01f).OnComplete(DelayEnemyTurn);
		}
		else
		{
			//Check if theres another jump available
			JumpAvailable(to.x, to.y, -1, to, null, _buttonColors, true);
		}

		// The game-over check runs after every finished jump, whichever branch was taken.
		_worldController.CheckIfGameIsOver();
	}
}
