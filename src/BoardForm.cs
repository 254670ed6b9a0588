/*
 * Shows a checkers board as a grid of buttons and turns clicks into moves for a CheckersGame. A
 * first click picks a square and a second click builds a move text, which is handed to the game.
 * After a legal move, PlayTurn advances the turn and repaints every square, and in computer mode
 * the computer answers at once. The game calls back into ShowPosition, ShowPlayer and
 * ResolveChainedMove through subscriptions made when a game object is created. squares and buttons
 * are parallel arrays that BuildGrid rebuilds together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class BoardForm : Form
{
    private const int SquareSize = 48;
    private static readonly Font PieceFont = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
    /// <summary>
    /// This is the board's own array, not a copy; BuildGrid refreshes it whenever a game starts.
    /// </summary>
    internal Board.Square[,] squares;
    internal CheckersGame game;
    private BoardSquareButton[,] buttons = new BoardSquareButton[0, 0];
    /// <summary>
    /// Holds the button picked by the first click; it is null while no square is selected.
    /// </summary>
    private BoardSquareButton selected;
    internal TextBox firstName = new TextBox();
    internal TextBox secondName = new TextBox();
    internal ComboBox sizeChoice = new ComboBox();
    internal CheckBox againstComputer = new CheckBox();
    internal Button newGame = new Button();
    internal Label turnLine = new Label();
    internal Label messageLine = new Label();

    public BoardForm()
    {
        Text = TextHelper.GetHeaderText();
        firstName.SetBounds(8, 8, 110, 24);
        firstName.Text = MoveValidator.Placeholder;
        secondName.SetBounds(124, 8, 110, 24);
        secondName.Text = StringResolver.GetString(-1218472727);
        sizeChoice.SetBounds(240, 8, 48, 24);
        sizeChoice.DropDownStyle = ComboBoxStyle.DropDownList;
        sizeChoice.Items.AddRange(new object[] { 6, 8, 10 });
        sizeChoice.SelectedItem = 8;
        againstComputer.SetBounds(296, 8, 168, 24);
        againstComputer.Text = "Against the computer";
        againstComputer.Checked = true;
        newGame.SetBounds(472, 8, 80, 24);
        newGame.Text = "New game";
        newGame.Click += OnNewGame;
        turnLine.SetBounds(8, 40, 480, 20);
        Controls.AddRange(new Control[] { firstName, secondName, sizeChoice, againstComputer, newGame, turnLine, messageLine });
        // A game starts at once, and with the computer box checked the window opens after the
        // computer's first move.
        OnNewGame(this, EventArgs.Empty);
    }

    // Left click: the first click selects a piece, the next one moves it there
    internal void ClickSquare(int row, int column)
    {
        if (game.IsTurnEnded())
        {
            return;
        }

        // Only an occupied square can be picked; whose piece it is gets decided by the game's move
        // check.
        if (selected == null)
        {
            if (squares[row, column].GetOccupant() != null)
            {
                selected = buttons[row, column];
                ShowSquare(row, column);
            }

            return;
        }

        BoardSquareButton from = selected;
        string move = SquareName(from.Row, from.Column) + ">" + SquareName(row, column);
        // The selection is cleared and its square repainted before the move is tried, so a refused
        // move also drops the highlight and the next click starts afresh.
        selected = null;
        ShowSquare(from.Row, from.Column);
        if (!game.TryExecuteMove(move, game.GetBoard(), false))
        {
            messageLine.Text = "Illegal move: " + move;
            return;
        }

        PlayTurn(move);
        // The computer replies only if the player's move did not end the turn.
        if (game.GetRules() == GameRules.AgainstComputer && !game.IsTurnEnded())
        {
            PlayTurn(game.PlayComputerMove(game.GetBoard()));
        }
    }

    // New game: the same players and mode go on with their score, others make a new game
    private void OnNewGame(object sender, EventArgs e)
    {
        // A bad name returns before anything changes, so the current game and board stay as they
        // were.
        if (!MoveValidator.IsValidName(firstName.Text) || !MoveValidator.IsValidName(secondName.Text))
        {
            messageLine.Text = "A name is letters only, 20 at the most.";
            return;
        }

        GameRules mode = againstComputer.Checked ? GameRules.AgainstComputer : GameRules.TwoPlayers;
        // When names and mode match, this CheckersGame object is kept and a fresh board of the
        // chosen size is started on it.
        if (game != null && game.GetFirstPlayer().GetName() == firstName.Text && game.GetSecondPlayer().GetName() == secondName.Text && game.GetRules() == mode)
        {
            game.StartNewGame((int)sizeChoice.SelectedItem);
        }
        else
        {
            PieceSlot slot = new PieceSlot();
            slot.SetSize((int)sizeChoice.SelectedItem);
            slot.SetFirstName(firstName.Text);
            slot.SetSecondName(secondName.Text);
            slot.SetRules(mode);
            game = new CheckersGame(slot);
            // These are wired once per game object; a game kept by the branch above already has
            // them.
            game.SubscribePositionChanged(ShowPosition);
            game.SubscribePlayerChanged(ShowPlayer);
            game.SubscribeMoveResolver(ResolveChainedMove);
            game.StatusChanged += status => messageLine.Text = status;
            ShowPlayer(game.GetFirstPlayer());
        }

        selected = null;
        BuildGrid();
        messageLine.Text = TextHelper.GetFooterText();
        // In computer mode, the computer makes the opening move of each game.
        if (game.GetRules() == GameRules.AgainstComputer)
        {
            PlayTurn(game.PlayComputerMove(game.GetBoard()));
        }
    }

    private void PlayTurn(string move)
    {
        messageLine.Text = move;
        game.PromotePieces(game.GetBoard());
        game.EndTurn();
        game.SwitchTurn();
        // Every square is repainted because a move can change more than its two ends: captures
        // empty squares and pieces change kind.
        for (int row = 0; row <= game.GetBoard().GetMaxIndex(); row++)
        {
            for (int column = 0; column <= game.GetBoard().GetMaxIndex(); column++)
            {
                ShowSquare(row, column);
            }
        }
    }

    private void BuildGrid()
    {
        // Disposing the old buttons also takes them off the form's controls.
        foreach (BoardSquareButton button in buttons)
        {
            button.Dispose();
        }

        squares = game.GetBoard().GetSquares();
        int size = game.GetBoard().GetMaxIndex() + 1;
        buttons = new BoardSquareButton[size, size];
        for (int row = 0; row < size; row++)
        {
            for (int column = 0; column < size; column++)
            {
                buttons[row, column] = new BoardSquareButton(this, row, column);
                buttons[row, column].FlatStyle = FlatStyle.Flat;
                buttons[row, column].Font = PieceFont;
                // Each 48-pixel button sits at x = 8 + column * 48, y = 64 + row * 48, below the
                // top bar.
                buttons[row, column].SetBounds(8 + column * SquareSize, 64 + row * SquareSize, SquareSize, SquareSize);
                Controls.Add(buttons[row, column]);
                ShowSquare(row, column);
            }
        }

        // The width is at least 544 so the window still fits the top controls, which end at 552. A
        // 10 board is only 480 wide, so 544 is used.
        messageLine.SetBounds(8, 72 + size * SquareSize, Math.Max(544, size * SquareSize), 88);
        ClientSize = new Size(16 + Math.Max(544, size * SquareSize), 168 + size * SquareSize);
    }

    private void ShowSquare(int row, int column)
    {
        Occupant occupant = squares[row, column].GetOccupant();
        buttons[row, column].Text = occupant == null ? string.Empty : occupant.ToString();
        // Gold marks the picked square. Otherwise squares with an odd row + column, where pieces
        // stand, are Peru and the rest are Wheat.
        buttons[row, column].BackColor = buttons[row, column] == selected ? Color.Gold : (row + column) % 2 == 1 ? Color.Peru : Color.Wheat;
    }

    private void ShowPosition(Position position)
    {
        ShowSquare(position.GetRow(), position.GetColumn());
    }

    // The game hands over the player who waits: the other one moves
    private void ShowPlayer(Piece waiting)
    {
        Piece next = waiting == game.GetFirstPlayer() ? game.GetSecondPlayer() : game.GetFirstPlayer();
        turnLine.Text = next.GetName() + (next == game.GetFirstPlayer() ? " (X)" : " (O)") + " to move";
    }

    // A chained jump: shows its two squares and hands back where it ends
    private Position ResolveChainedMove(string move)
    {
        // Reads the end square from characters 3 and 4 of a SquareName-style text. For "Cf>Ed",
        // 'E' - 65 = 4 is the column and 'd' - 97 = 3 is the row, giving (3, 4).
        Position destination = new Position(Convert.ToInt32(move[4]) - 97, Convert.ToInt32(move[3]) - 65);
        // The start square is repainted too, so the piece that left it disappears.
        ShowSquare(Convert.ToInt32(move[1]) - 97, Convert.ToInt32(move[0]) - 65);
        ShowPosition(destination);
        return destination;
    }

    private static string SquareName(int row, int column)
    {
        // The column becomes a capital letter counted from A and the row a small letter counted
        // from a, so (5, 2) becomes "Cf".
        return char.ConvertFromUtf32(column + 65) + char.ConvertFromUtf32(row + 97);
    }
}
