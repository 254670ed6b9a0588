/*
 * Runs a game of checkers on a square board between an X side (kings K) and an O side (kings U).
 * Moves are five-character strings such as "Dc>Fe": column letter from 'A', row letter from 'a',
 * '>' and the target square. MoveValidator checks them, and TryExecuteMove applies them: it
 * removes jumped pieces and then keeps trying further jumps from the landing square.
 * PlayComputerMove and the two "can move" scans build candidate strings for every piece, trying
 * jumps before single steps. EndTurn ends the game when one side has no pieces left, then scores
 * the board and reports the result through StatusChanged.
 */
using System;
using System.Threading;

public sealed class CheckersGame
{
    //@ Members
    private Piece firstPlayer;
    /// <summary>
    /// Side whose plain pieces are kind O and kings kind U; PlayComputerMove plays for it.
    /// </summary>
    private Piece secondPlayer;
    public Board Board;
    private GameRules rules;
    /// <summary>
    /// Set to true only by EndTurn when one side has run out of pieces; the constructor and
    /// StartNewGame reset it to false.
    /// </summary>
    private bool turnEnded;
    /// <summary>
    /// (-1, -1) marks that no position has been resolved yet; ResolveMove overwrites it with the
    /// resolver's answer after each continuation jump.
    /// </summary>
    public Position LastPosition;
    //@ handlers
    private Action<Position> positionChanged;
    private Action<Piece> playerChanged;
    public Action<string> StatusChanged;
    /// <summary>
    /// Called by ResolveMove with each extra jump string that TryExecuteMove makes on its own
    /// during a multi-jump.
    /// </summary>
    private PositionResolver moveResolver;

    #region [Constructors]

    //@ Constructors
    public CheckersGame(PieceSlot slot)
    {
        // PiecesPerSide returns 0 for any size other than 6, 8 or 10, so both sides would start
        // with no pieces.
        int pieces = PiecesPerSide(slot.GetSize());
        this.firstPlayer = new Piece(slot.GetFirstName(), pieces, true);
        this.secondPlayer = new Piece(slot.GetSecondName(), pieces, false);
        this.Board = new Board(slot.GetSize(), this.firstPlayer, this.secondPlayer);
        this.rules = slot.GetRules();
        this.turnEnded = false;
        // Off-board sentinel, so a caller can tell that no move has been resolved yet.
        this.LastPosition = new Position(-1, -1);
    }

    #endregion [Constructors]

    #region [Subscriptions]

    public void SubscribePositionChanged(Action<Position> handler)
    {
        // Lock-free add: a new combined delegate is built from the value read, and it is stored
        // only if the field still holds that same value.
        Action<Position> current = this.positionChanged;
        Action<Position> previous;
        do
        {
            previous = current;
            Action<Position> combined = (Action<Position>)Delegate.Combine(previous, handler);
            // CompareExchange returns the field's value before the exchange. If another thread
            // changed the field meanwhile, that value differs from previous, so the loop retries
            // with the newer list and no concurrent subscription is lost.
            current = Interlocked.CompareExchange(ref this.positionChanged, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    public void UnsubscribePositionChanged(Action<Position> handler)
    {
        Action<Position> current = this.positionChanged;
        Action<Position> previous;
        do
        {
            previous = current;
            // Delegate.Remove returns the list unchanged when the handler is not in it, and
            // returns null when the last handler is removed. RaisePositionChanged checks for that
            // null.
            Action<Position> remaining = (Action<Position>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref this.positionChanged, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    public void SubscribePlayerChanged(Action<Piece> handler)
    {
        Action<Piece> current = this.playerChanged;
        Action<Piece> previous;
        do
        {
            previous = current;
            Action<Piece> combined = (Action<Piece>)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref this.playerChanged, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    public void UnsubscribePlayerChanged(Action<Piece> handler)
    {
        Action<Piece> current = this.playerChanged;
        Action<Piece> previous;
        do
        {
            previous = current;
            Action<Piece> remaining = (Action<Piece>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref this.playerChanged, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    public void SubscribeMoveResolver(PositionResolver handler)
    {
        // Same compare-and-swap pattern as above. With several resolvers combined, invoking the
        // delegate returns only the last handler's result, so only that one reaches LastPosition.
        PositionResolver current = this.moveResolver;
        PositionResolver previous;
        do
        {
            previous = current;
            PositionResolver combined = (PositionResolver)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref this.moveResolver, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    public void UnsubscribeMoveResolver(PositionResolver handler)
    {
        PositionResolver current = this.moveResolver;
        PositionResolver previous;
        do
        {
            previous = current;
            PositionResolver remaining = (PositionResolver)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref this.moveResolver, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    #endregion [Subscriptions]

    #region [Accessors]

    public Position GetLastPosition()
    {
        return this.LastPosition;
    }

    public void SetLastPosition(Position position)
    {
        this.LastPosition = position;
    }

    // Maps the board size (6, 8, 10) to the number of pieces per side
    internal int PiecesPerSide(int size)
    {
        // Example: size 8 gives 12 pieces per side, size 10 gives 20. Any size not listed keeps
        // the starting value 0.
        int pieces = 0;
        if (size == 6)
        {
            pieces = 6;
        }
        else if (size == 8)
        {
            pieces = 12;
        }
        else if (size == 10)
        {
            pieces = 20;
        }

        return pieces;
    }

    public Board GetBoard()
    {
        return this.Board;
    }

    public GameRules GetRules()
    {
        return this.rules;
    }

    public bool IsTurnEnded()
    {
        return this.turnEnded;
    }

    public void SetTurnEnded(bool ended)
    {
        this.turnEnded = ended;
    }

    public Piece GetFirstPlayer()
    {
        return this.firstPlayer;
    }

    public Piece GetSecondPlayer()
    {
        return this.secondPlayer;
    }

    protected void OnPieceMoved(Position position, PieceKind kind)
    {
    }

    protected void RaisePositionChanged(Position position)
    {
        // Skips the call when nobody has subscribed, because the field is null then.
        if (this.positionChanged != null)
        {
            this.positionChanged(position);
        }
    }

    #endregion [Accessors]

    #region [Score]

    public void ReportScore()
    {
        // When this runs after TallyScore, at most one side has a nonzero score: the leader's
        // margin. The scores can be equal only when both are 0.
        bool firstLeads = this.GetFirstPlayer().GetScore() > this.GetSecondPlayer().GetScore();
        string message;
        bool tied = this.GetFirstPlayer().GetScore() == this.GetSecondPlayer().GetScore();
        // On a tie firstLeads is false, so leaderName and leaderTotal come from the second player
        // and otherTotal from the first.
        string leaderName = firstLeads ? this.GetFirstPlayer().GetName() : this.GetSecondPlayer().GetName();
        int leaderTotal = firstLeads ? this.GetFirstPlayer().GetTotalScore() : this.GetSecondPlayer().GetTotalScore();
        int otherTotal = !firstLeads ? this.GetFirstPlayer().GetTotalScore() : this.GetSecondPlayer().GetTotalScore();
        if (tied)
        {
            message = string.Format("\n\nLogical error on reading moves!!!\n\nrow={0}: X:{1} = O:{2}", leaderName, leaderTotal, otherTotal);
        }
        else
        {
            // Prints the leader's running total first and the other side's second, whichever
            // player leads.
            message = string.Format("XO:{0} = OX:{1}", leaderTotal, otherTotal);
        }

        // Nothing is reported when StatusChanged has no handler.
        if (this.StatusChanged != null)
        {
            this.StatusChanged(message);
        }
    } // !.ReportScore

    #endregion [Score]

    #region [Moving]

    public void StartNewGame(int size)
    {
        int pieces = this.PiecesPerSide(size);
        // New Piece objects reset the per-game state, but each side's total score is passed in, so
        // totals build up across games.
        this.firstPlayer = new Piece(this.firstPlayer.GetName(), pieces, true, this.firstPlayer.GetTotalScore());
        this.secondPlayer = new Piece(this.secondPlayer.GetName(), pieces, false, this.secondPlayer.GetTotalScore());
        // The board is rebuilt around the new Piece objects, so squares and players refer to the
        // same instances again.
        this.Board = new Board(size, this.firstPlayer, this.secondPlayer);
        this.LastPosition = new Position(-1, -1);
        this.turnEnded = false;
        // Tells subscribers which side the new game starts with, using the waiting flags set by
        // the Piece constructors.
        this.RaisePlayerChanged();
    }

    // Computer move: a jump first, otherwise a single step
    public string PlayComputerMove(Board board)
    {
        bool moved = false;
        // Scans from the highest row and column down to 0. The first piece in that order with a
        // legal jump makes the move, so the choice follows board order and not the value of the
        // move.
        for (int row = this.Board.GetMaxIndex(); row >= 0; row--)
        {
            for (int column = this.Board.GetMaxIndex(); column >= 0; column--)
            {
                if (this.Board.GetSquares()[row, column].GetOccupant() != null)
                {
                    if (this.Board.GetSquares()[row, column].GetOccupant().GetKind() == PieceKind.O)
                    {
                        // Example: an O at row 2, column 3 gives "Dc>Fe". Column 3 + 65 is 'D' and
                        // row 2 + 97 is 'c'; +67 and +99 move two columns right and two rows up,
                        // to column 5, row 4.
                        string rightJump = char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97) + ">" + char.ConvertFromUtf32(column + 67) + char.ConvertFromUtf32(row + 99);
                        moved |= this.TryExecuteMove(rightJump, this.Board, false);
                        if (moved)
                        {
                            return rightJump;
                        }

                        // Column + 63 is two columns left, so the same piece gives "Dc>Be". At
                        // column 0 or 1 the letter falls below 'A', and IsWellFormedMove must
                        // reject such a string before any indexing happens.
                        string leftJump = char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97) + ">" + char.ConvertFromUtf32(column + 63) + char.ConvertFromUtf32(row + 99);
                        moved |= this.TryExecuteMove(leftJump, this.Board, false);
                        if (moved)
                        {
                            return leftJump;
                        }
                    }
                }
            }
        }

        // This second pass runs only when no O piece anywhere could jump, so a jump is always
        // preferred over a step.
        for (int row = this.Board.GetMaxIndex(); row >= 0; row--)
        {
            for (int column = this.Board.GetMaxIndex(); column >= 0; column--)
            {
                if (this.Board.GetSquares()[row, column].GetOccupant() != null)
                {
                    if (this.Board.GetSquares()[row, column].GetOccupant().GetKind() == PieceKind.O)
                    {
                        // A step moves one column and one row: row + 98 is one row higher.
                        // Example: O at row 2, column 3 gives "Dc>Ed".
                        string rightStep = char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97) + ">" + char.ConvertFromUtf32(column + 66) + char.ConvertFromUtf32(row + 98);
                        moved |= this.TryExecuteMove(rightStep, this.Board, false);
                        if (moved)
                        {
                            return rightStep;
                        }

                        string leftStep = char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97) + ">" + char.ConvertFromUtf32(column + 64) + char.ConvertFromUtf32(row + 98);
                        moved |= this.TryExecuteMove(leftStep, this.Board, false);
                        if (moved)
                        {
                            return leftStep;
                        }
                    }
                }
            }
        }

        // No jump or step worked for any O piece, so the second side is marked inactive and the
        // caller gets a message instead of a move string.
        this.secondPlayer.SetActive(false);
        return "Cpu can't move!";
    } // !.PlayComputerMove

    public bool TryExecuteMove(string move, Board board, bool isChained)
    {
        bool moved = false;
        bool continued = false;
        // Example: "Dc>Fe" gives fromColumn 3, fromRow 2, toColumn 5, toRow 4. The indexes are
        // worked out before validation but are used on the board only after IsWellFormedMove
        // passes.
        int fromColumn = Convert.ToInt32(move[0]) - 65;
        int fromRow = Convert.ToInt32(move[1]) - 97;
        int toColumn = Convert.ToInt32(move[3]) - 65;
        int toRow = Convert.ToInt32(move[4]) - 97;

        PieceKind movedKind = PieceKind.EmptyCell;
        if (MoveValidator.IsWellFormedMove(move, board.GetMaxIndex()))
        {
            Board.Square source = board.GetSquares()[fromRow, fromColumn];
            Board.Square target = board.GetSquares()[toRow, toColumn];

            // The mover is the second player when the first player's waiting flag is set, and the
            // first player otherwise. The validator gets that player's name.
            if (MoveValidator.IsLegalMove(source, target, board, this.GetFirstPlayer().GetWaiting() ? this.GetSecondPlayer().GetName() : this.GetFirstPlayer().GetName()))
            {
                moved = true;
                // Order matters: the occupant is copied to the target and its kind is read before
                // the source is cleared, since the source's occupant is null afterwards.
                target.SetOccupant(source.GetOccupant());
                target.GetOccupant().GetOwner().SetName(source.GetOccupant().GetOwner().GetName());
                movedKind = source.GetOccupant().GetKind();
                source.SetOccupant(null);
                // A row change of 2 marks a jump. Single steps change the row by 1, skip this
                // block, and capture nothing.
                if (Math.Abs(toRow - fromRow) == 2)
                {
                    // A positive row change means the piece moved to higher rows, as O pieces do;
                    // the else branch handles moves to lower rows.
                    if (toRow - fromRow == 2)
                    {
                        // A column change of +2 puts the jumped piece at the square up one row and
                        // one column right. Any other value here is taken as -2, and the left
                        // diagonal is used instead.
                        if (toColumn - fromColumn == 2)
                        {
                            // Example: "Dc>Fe" removes the piece at row 3, column 4, subtracts one
                            // from its owner's piecesLeft, and reports that square as changed.
                            Piece captured = board.GetSquares()[fromRow + 1, fromColumn + 1].GetOccupant().GetOwner();
                            captured.SetPiecesLeft(captured.GetPiecesLeft() - 1);
                            board.GetSquares()[fromRow + 1, fromColumn + 1].SetOccupant(null);
                            this.RaisePositionChanged(new Position(fromRow + 1, fromColumn + 1));
                        }
                        else
                        {
                            Piece captured = board.GetSquares()[fromRow + 1, fromColumn - 1].GetOccupant().GetOwner();
                            captured.SetPiecesLeft(captured.GetPiecesLeft() - 1);
                            board.GetSquares()[fromRow + 1, fromColumn - 1].SetOccupant(null);
                            this.RaisePositionChanged(new Position(fromRow + 1, fromColumn - 1));
                        }

                        // Tries to keep jumping from the landing square in the same row direction,
                        // right first. Example: after "Dc>Fe" it tries "Fe>Hg". Each such call can
                        // recurse again, so a whole chain of jumps is taken.
                        string nextRight = move[3].ToString() + move[4].ToString() + ">" + char.ConvertFromUtf32(Convert.ToInt32(move[3]) + 2) + char.ConvertFromUtf32(Convert.ToInt32(move[4]) + 2);
                        continued = this.TryExecuteMove(nextRight, board, false);
                        if (continued)
                        {
                            // Each extra jump made on its own is passed to the resolver, and the
                            // resolver's answer becomes LastPosition.
                            this.ResolveMove(nextRight);
                        }

                        // The left continuation is tried even when the right one succeeded. By
                        // then the piece has left the landing square, so validation of this string
                        // decides whether it moves.
                        string nextLeft = move[3].ToString() + move[4].ToString() + ">" + char.ConvertFromUtf32(Convert.ToInt32(move[3]) - 2) + char.ConvertFromUtf32(Convert.ToInt32(move[4]) + 2);
                        continued = this.TryExecuteMove(nextLeft, board, false);
                        if (continued)
                        {
                            this.ResolveMove(nextLeft);
                        }
                    }
                    else
                    {
                        if (toColumn - fromColumn == 2)
                        {
                            Piece captured = board.GetSquares()[fromRow - 1, fromColumn + 1].GetOccupant().GetOwner();
                            captured.SetPiecesLeft(captured.GetPiecesLeft() - 1);
                            board.GetSquares()[fromRow - 1, fromColumn + 1].SetOccupant(null);
                            this.RaisePositionChanged(new Position(fromRow - 1, fromColumn + 1));
                        }
                        else
                        {
                            Piece captured = board.GetSquares()[fromRow - 1, fromColumn - 1].GetOccupant().GetOwner();
                            captured.SetPiecesLeft(captured.GetPiecesLeft() - 1);
                            board.GetSquares()[fromRow - 1, fromColumn - 1].SetOccupant(null);
                            this.RaisePositionChanged(new Position(fromRow - 1, fromColumn - 1));
                        }

                        // Continuations for a move to lower rows: two rows down, right and then
                        // left, e.g. "Fe>Hc" and "Fe>Dc" after landing on "Fe".
                        string nextRight = move[3].ToString() + move[4].ToString() + ">" + char.ConvertFromUtf32(Convert.ToInt32(move[3]) + 2) + char.ConvertFromUtf32(Convert.ToInt32(move[4]) - 2);
                        continued = this.TryExecuteMove(nextRight, board, false);
                        if (continued)
                        {
                            this.ResolveMove(nextRight);
                        }

                        string nextLeft = move[3].ToString() + move[4].ToString() + ">" + char.ConvertFromUtf32(Convert.ToInt32(move[3]) - 2) + char.ConvertFromUtf32(Convert.ToInt32(move[4]) - 2);
                        continued = this.TryExecuteMove(nextLeft, board, false);
                        if (continued)
                        {
                            this.ResolveMove(nextLeft);
                        }
                    }
                }
            }
        }

        // Built even when the move failed, but used only for a move that happened.
        Position destination = new Position(toRow, toColumn);
        if (moved)
        {
            // Passes the landing square and the kind the piece had before the move.
            this.OnPieceMoved(destination, movedKind);
        }

        return moved;
    } // !.TryExecuteMove

    public void ResolveMove(string move)
    {
        // Does nothing when no resolver is subscribed, and LastPosition keeps its old value then.
        if (this.moveResolver != null)
        {
            this.LastPosition = this.moveResolver(move);
        }
    } // !.ResolveMove

    private bool CanFirstPlayerMove(Board board)
    {
        bool canMove = false;
        // Mirror of the O-side scan for X pieces: the same two passes, but it only asks
        // CanMakeMove, so the board is never changed.
        for (int row = this.Board.GetMaxIndex(); row >= 0; row--)
        {
            for (int column = this.Board.GetMaxIndex(); column >= 0; column--)
            {
                if (this.Board.GetSquares()[row, column].GetOccupant() != null)
                {
                    if (this.Board.GetSquares()[row, column].GetOccupant().GetKind() == PieceKind.X)
                    {
                        // Row + 95 is two rows lower, because X pieces move toward row 0. Example:
                        // X at row 5, column 2 gives "Cf>Ed".
                        string rightJump = char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97) + ">" + char.ConvertFromUtf32(column + 67) + char.ConvertFromUtf32(row + 95);
                        canMove |= this.CanMakeMove(rightJump, this.Board, false);
                        if (canMove)
                        {
                            return true;
                        }

                        string leftJump = char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97) + ">" + char.ConvertFromUtf32(column + 63) + char.ConvertFromUtf32(row + 95);
                        canMove |= this.CanMakeMove(leftJump, this.Board, false);
                        if (canMove)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        for (int row = this.Board.GetMaxIndex(); row >= 0; row--)
        {
            for (int column = this.Board.GetMaxIndex(); column >= 0; column--)
            {
                if (this.Board.GetSquares()[row, column].GetOccupant() != null)
                {
                    if (this.Board.GetSquares()[row, column].GetOccupant().GetKind() == PieceKind.X)
                    {
                        // Row + 96 is one row lower: a single diagonal step toward row 0.
                        string rightStep = char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97) + ">" + char.ConvertFromUtf32(column + 66) + char.ConvertFromUtf32(row + 96);
                        canMove |= this.CanMakeMove(rightStep, this.Board, false);
                        if (canMove)
                        {
                            return true;
                        }

                        string leftStep = char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97) + ">" + char.ConvertFromUtf32(column + 64) + char.ConvertFromUtf32(row + 96);
                        canMove |= this.CanMakeMove(leftStep, this.Board, false);
                        if (canMove)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    } // !.CanFirstPlayerMove

    private bool CanSecondPlayerMove(Board board)
    {
        // Answers the same question as PlayComputerMove's scan, but without moving anything.
        return this.ScanSecondPlayerMoves(board);
    } // !.CanSecondPlayerMove

    public bool CanMakeMove(string move, Board board, bool isChained)
    {
        bool canMove = false;
        Board.Square source, target;
        int fromColumn = Convert.ToInt32(move[0]) - 65;
        int fromRow = Convert.ToInt32(move[1]) - 97;
        int toColumn = Convert.ToInt32(move[3]) - 65;
        int toRow = Convert.ToInt32(move[4]) - 97;

        if (MoveValidator.IsWellFormedMove(move, board.GetMaxIndex()))
        {
            source = board.GetSquares()[fromRow, fromColumn];
            target = board.GetSquares()[toRow, toColumn];

            // Uses IsPossibleMove, not IsLegalMove, and never touches the squares, so it only
            // tests a move.
            if (MoveValidator.IsPossibleMove(source, target, board, this.GetFirstPlayer().GetWaiting() ? this.GetSecondPlayer().GetName() : this.GetFirstPlayer().GetName()))
            {
                canMove = true;
            }
        }

        return canMove;
    } // !.CanMakeMove

    private bool ScanSecondPlayerMoves(Board board)
    {
        // Same order and candidates as PlayComputerMove: every O jump, then every O step. It
        // returns on the first possible one.
        bool canMove = false;
        for (int row = this.Board.GetMaxIndex(); row >= 0; row--)
        {
            for (int column = this.Board.GetMaxIndex(); column >= 0; column--)
            {
                if (this.Board.GetSquares()[row, column].GetOccupant() != null)
                {
                    if (this.Board.GetSquares()[row, column].GetOccupant().GetKind() == PieceKind.O)
                    {
                        string rightJump = char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97) + ">" + char.ConvertFromUtf32(column + 67) + char.ConvertFromUtf32(row + 99);
                        canMove |= this.CanMakeMove(rightJump, this.Board, false);
                        if (canMove)
                        {
                            return true;
                        }

                        string leftJump = char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97) + ">" + char.ConvertFromUtf32(column + 63) + char.ConvertFromUtf32(row + 99);
                        canMove |= this.CanMakeMove(leftJump, this.Board, false);
                        if (canMove)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        for (int row = this.Board.GetMaxIndex(); row >= 0; row--)
        {
            for (int column = this.Board.GetMaxIndex(); column >= 0; column--)
            {
                if (this.Board.GetSquares()[row, column].GetOccupant() != null)
                {
                    if (this.Board.GetSquares()[row, column].GetOccupant().GetKind() == PieceKind.O)
                    {
                        string rightStep = char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97) + ">" + char.ConvertFromUtf32(column + 66) + char.ConvertFromUtf32(row + 98);
                        canMove |= this.CanMakeMove(rightStep, this.Board, false);
                        if (canMove)
                        {
                            return true;
                        }

                        string leftStep = char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97) + ">" + char.ConvertFromUtf32(column + 64) + char.ConvertFromUtf32(row + 98);
                        canMove |= this.CanMakeMove(leftStep, this.Board, false);
                        if (canMove)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    } // !.ScanSecondPlayerMoves

    public void PromotePieces(Board board)
    {
        // First row: X pieces become kings
        int row = 0;
        // X pieces move toward row 0, so any X standing on row 0 becomes a K king here.
        for (int column = 0; column <= board.GetMaxIndex(); column++)
        {
            if (board.GetSquares()[row, column].GetOccupant() != null)
            {
                if (board.GetSquares()[row, column].GetOccupant().GetKind() == PieceKind.X)
                {
                    board.GetSquares()[row, column].GetOccupant().SetKind(PieceKind.K);
                    Position position = new Position(row, column);
                    this.OnPieceMoved(position, PieceKind.K);
                }
            }
        }

        // Last row: O pieces become kings
        row = board.GetMaxIndex();
        // O pieces move toward the last row, so any O standing there becomes a U king. Pieces that
        // are already kings are left as they are.
        for (int column = 0; column <= board.GetMaxIndex(); column++)
        {
            if (board.GetSquares()[row, column].GetOccupant() != null)
            {
                if (board.GetSquares()[row, column].GetOccupant().GetKind() == PieceKind.O)
                {
                    board.GetSquares()[row, column].GetOccupant().SetKind(PieceKind.U);
                    Position position = new Position(row, column);
                    this.OnPieceMoved(position, PieceKind.U);
                }
            }
        }
    } // !.PromotePieces

    public void SwitchTurn()
    {
        // Both flags are flipped together. If exactly one side was waiting before, exactly one
        // side is waiting afterwards.
        this.firstPlayer.SetWaiting(!this.firstPlayer.GetWaiting());
        this.secondPlayer.SetWaiting(!this.secondPlayer.GetWaiting());

        this.RaisePlayerChanged();
    } // !.SwitchTurn

    private void RaisePlayerChanged()
    {
        if (this.playerChanged != null)
        {
            // Passes the first player when its waiting flag is set, and the second player
            // otherwise.
            this.playerChanged(this.GetFirstPlayer().GetWaiting() ? this.GetFirstPlayer() : this.GetSecondPlayer());
        }
    } // !.RaisePlayerChanged

    public void EndTurn()
    {
        bool firstOut, secondOut;
        // Only one side's active flag is updated per call: the first player's when its waiting
        // flag is set, otherwise the second's.
        if (this.firstPlayer.GetWaiting())
        {
            this.firstPlayer.SetActive(this.CanFirstPlayerMove(this.Board));
        }
        else
        {
            this.secondPlayer.SetActive(this.CanSecondPlayerMove(this.Board));
        }

        // The game ends only when exactly one side has no pieces left. If both counts are 0, or
        // both are above 0, play goes on.
        firstOut = this.firstPlayer.GetPiecesLeft() == 0 && this.secondPlayer.GetPiecesLeft() > 0;
        secondOut = this.secondPlayer.GetPiecesLeft() == 0 && this.firstPlayer.GetPiecesLeft() > 0;

        // Non-short-circuit OR; both flags are already computed, so the result is the same as with
        // ||.
        if (firstOut | secondOut)
        {
            this.turnEnded = true;
            this.TallyScore();
            // The per-game margin from TallyScore is added to each running total. The losing
            // side's margin is 0, so its total does not change.
            this.firstPlayer.SetTotalScore(this.firstPlayer.GetTotalScore() + this.firstPlayer.GetScore());
            this.secondPlayer.SetTotalScore(this.secondPlayer.GetTotalScore() + this.secondPlayer.GetScore());
            this.ReportScore();
        }
    } // !.EndTurn

    // Adds up the pieces of each side and keeps only the leader's margin
    private void TallyScore()
    {
        // Adds to whatever score each Piece already holds, so it should run once per game. Each
        // plain piece counts 1 and each king counts 4.
        for (int row = this.Board.GetMaxIndex(); row >= 0; row--)
        {
            for (int column = this.Board.GetMaxIndex(); column >= 0; column--)
            {
                if (this.Board.GetSquares()[row, column].GetOccupant() != null)
                {
                    if (this.Board.GetSquares()[row, column].GetOccupant().GetKind() == PieceKind.X)
                    {
                        // One point per piece
                        this.firstPlayer.SetScore(this.firstPlayer.GetScore() + 1);
                    }
                    else if (this.Board.GetSquares()[row, column].GetOccupant().GetKind() == PieceKind.K)
                    {
                        // Four points per king
                        this.firstPlayer.SetScore(this.firstPlayer.GetScore() + 4);
                    }
                    else if (this.Board.GetSquares()[row, column].GetOccupant().GetKind() == PieceKind.O)
                    {
                        this.secondPlayer.SetScore(this.secondPlayer.GetScore() + 1);
                    }
                    else if (this.Board.GetSquares()[row, column].GetOccupant().GetKind() == PieceKind.U)
                    {
                        this.secondPlayer.SetScore(this.secondPlayer.GetScore() + 4);
                    }
                }
            }
        }

        // Keeps only the difference. Example: 3 X pieces plus 1 K give 7, and 2 O pieces give 2,
        // so the first player ends with 5 and the second with 0. Equal sums leave both at 0.
        if (this.firstPlayer.GetScore() > this.secondPlayer.GetScore())
        {
            this.firstPlayer.SetScore(this.firstPlayer.GetScore() - this.secondPlayer.GetScore());
            this.secondPlayer.SetScore(0);
        }
        else if (this.firstPlayer.GetScore() < this.secondPlayer.GetScore())
        {
            this.secondPlayer.SetScore(this.secondPlayer.GetScore() - this.firstPlayer.GetScore());
            this.firstPlayer.SetScore(0);
        }
        else
        {
            this.firstPlayer.SetScore(0);
            this.secondPlayer.SetScore(0);
        }
    } // !.TallyScore

    #endregion [Moving]
} // !.CheckersGame
