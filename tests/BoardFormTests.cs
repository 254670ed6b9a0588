/*
 * xUnit tests that drive BoardForm by calling ClickSquare and clicking its controls, then read the
 * button texts, the message and turn lines and the game's state. Most tests empty the board
 * through the live squares array and place pieces by hand before clicking, so the position is
 * known. The helpers at the end read and write that array directly.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// Games played through the window as a user plays them: clicks go to ClickSquare(row, column)
public class BoardFormTests
{
    [Fact]
    public void StartsWithTheBoardAfterTheComputersOpeningMove()
    {
        BoardForm form = new BoardForm();

        Assert.Equal("Checkers", form.Text);
        Assert.Equal(12, Count(form, PieceKind.X));
        Assert.Equal(12, Count(form, PieceKind.O));
        // The computer's opening "Hc>Gd" moved an O from (2, 7) to (3, 6), since H is column 7 and
        // c is row 2.
        Assert.Equal("O", ButtonText(form, 0, 1));
        Assert.Equal("X", ButtonText(form, 7, 0));
        Assert.Equal("", ButtonText(form, 2, 7));
        Assert.Equal("O", ButtonText(form, 3, 6));
        Assert.Equal("Hc>Gd", form.messageLine.Text);
        Assert.Equal("Player (X) to move", form.turnLine.Text);
    }

    [Fact]
    public void MovesByTwoClicksAndTheComputerAnswers()
    {
        BoardForm form = new BoardForm();

        // X moves Af>Be, and the computer answers "Gd>He", from (3, 6) to (4, 7).
        form.ClickSquare(5, 0);
        form.ClickSquare(4, 1);

        Assert.Equal("X", ButtonText(form, 4, 1));
        Assert.Equal("", ButtonText(form, 5, 0));
        Assert.Equal("Gd>He", form.messageLine.Text);
        Assert.Equal("O", ButtonText(form, 4, 7));
        Assert.Equal("Player (X) to move", form.turnLine.Text);
    }

    [Fact]
    public void RefusesAnIllegalMoveOrThePieceOfThePlayerWhoWaits()
    {
        BoardForm form = new BoardForm();
        string before = Snapshot(form);

        // Moving two rows straight ahead is refused, and so is moving an O while X is to move.
        // Neither changes the board, and the cleared selection lets a legal move go through
        // afterwards.
        form.ClickSquare(5, 2);
        form.ClickSquare(3, 2);
        Assert.Equal("Illegal move: Cf>Cd", form.messageLine.Text);
        form.ClickSquare(2, 1);
        form.ClickSquare(3, 2);
        Assert.Equal("Illegal move: Bc>Cd", form.messageLine.Text);

        Assert.Equal(before, Snapshot(form));
        form.ClickSquare(5, 2);
        form.ClickSquare(4, 3);
        Assert.Equal("X", ButtonText(form, 4, 3));
    }

    [Fact]
    public void ChainedCaptureRemovesBothPiecesAndEndsWhereTheResolverSays()
    {
        BoardForm form = new BoardForm();
        // Clear and Place write to the live array without repainting; the repaint after the clicks
        // shows the new position.
        Clear(form);
        Place(form, 5, 2, PieceKind.X);
        Place(form, 4, 3, PieceKind.O);
        Place(form, 2, 5, PieceKind.O);
        List<string> changed = new List<string>();
        // An extra subscriber records the squares the game reports. The jump from (5, 2) over (4,
        // 3) goes on over (2, 5) to (1, 6), and the second player's count ends at 10.
        form.game.SubscribePositionChanged(position => changed.Add(position.ToString()));

        form.ClickSquare(5, 2);
        form.ClickSquare(3, 4);

        Assert.Equal(new[] { "(4, 3)", "(2, 5)" }, changed);
        Assert.Equal("", ButtonText(form, 4, 3));
        Assert.Equal("", ButtonText(form, 2, 5));
        Assert.Equal("X", ButtonText(form, 1, 6));
        Assert.Equal("(1, 6)", form.game.LastPosition.ToString());
        Assert.Equal(10, form.game.GetSecondPlayer().GetPiecesLeft());
    }

    [Fact]
    public void PiecesOnTheFarRowBecomeKingsThatMoveBack()
    {
        BoardForm form = new BoardForm();
        Clear(form);
        Place(form, 1, 2, PieceKind.X);
        Place(form, 6, 5, PieceKind.O);

        // X reaching row 0 shows K, and the computer's O reaching (7, 6) on row 7 shows U; the K
        // then steps back to row 1.
        form.ClickSquare(1, 2);
        form.ClickSquare(0, 1);
        Assert.Equal("K", ButtonText(form, 0, 1));
        Assert.Equal("U", ButtonText(form, 7, 6));

        form.ClickSquare(0, 1);
        form.ClickSquare(1, 0);
        Assert.Equal("K", ButtonText(form, 1, 0));
    }

    [Fact]
    public void ComputerJumpsFirstAndSaysWhenItCannotMove()
    {
        BoardForm form = new BoardForm();
        Clear(form);
        Place(form, 7, 6, PieceKind.X);
        Place(form, 3, 4, PieceKind.X);
        Place(form, 2, 3, PieceKind.O);
        Place(form, 5, 0, PieceKind.O);

        // After X's move, the computer jumps from (2, 3) over (3, 4), "Dc>Fe", rather than
        // stepping with its O at (5, 0).
        form.ClickSquare(7, 6);
        form.ClickSquare(6, 7);
        Assert.Equal("Dc>Fe", form.messageLine.Text);
        Assert.Equal("", ButtonText(form, 3, 4));

        // The lone O at (6, 1) can only step to row 7, where both squares hold X. So the computer
        // reports that it cannot move, and the first player stays active.
        Clear(form);
        Place(form, 7, 0, PieceKind.X);
        Place(form, 7, 2, PieceKind.X);
        Place(form, 6, 1, PieceKind.O);
        Place(form, 5, 6, PieceKind.X);
        form.ClickSquare(5, 6);
        form.ClickSquare(4, 5);
        Assert.Equal("Cpu can't move!", form.messageLine.Text);
        Assert.Equal("O", ButtonText(form, 6, 1));
        Assert.True(form.game.GetFirstPlayer().GetActive());

        // Each O on row 6 faces an X or the board edge on both of its forward squares in row 7.
        Clear(form);
        for (int column = 0; column < 8; column += 2)
        {
            Place(form, 7, column, PieceKind.X);
            Place(form, 6, column + 1, PieceKind.O);
        }

        Place(form, 1, 2, PieceKind.X);
        form.ClickSquare(1, 2);
        form.ClickSquare(0, 1);
        Assert.Equal("Cpu can't move!", form.messageLine.Text);
        Assert.True(form.game.GetFirstPlayer().GetActive());
    }

    [Fact]
    public void TakingTheLastPieceReportsTheScoreAndTakesNoMoreMoves()
    {
        BoardForm form = new BoardForm();
        TakeTheLastPieceWithAKing(form);

        Assert.True(form.game.IsTurnEnded());
        // With the last O taken, the turn stays ended and the score is shown; the K at (3, 4) then
        // ignores clicks.
        Assert.Equal("XO:4 = OX:0", form.messageLine.Text);
        form.ClickSquare(3, 4);
        form.ClickSquare(2, 3);
        Assert.Equal("K", ButtonText(form, 3, 4));
    }

    [Fact]
    public void NewGameRefusesABadNameAndCarriesTheScoreForTheSamePlayers()
    {
        BoardForm form = new BoardForm();
        // The form is shown because PerformClick raises Click only when the button can be
        // selected, which needs a visible form.
        form.Show();
        CheckersGame started = form.game;
        string before = Snapshot(form);
        form.firstName.Text = "Ann1";
        form.newGame.PerformClick();
        Assert.Same(started, form.game);
        Assert.Equal(before, Snapshot(form));
        Assert.Equal("A name is letters only, 20 at the most.", form.messageLine.Text);

        form.firstName.Text = "Player";
        TakeTheLastPieceWithAKing(form);
        // Same names and mode on size 10 keep the game and its score of 4. The computer's opening
        // leaves (3, 8) empty and an O at (4, 9), and a second new game keeps the score as well.
        form.sizeChoice.SelectedItem = 10;
        form.newGame.PerformClick();

        Assert.Same(started, form.game);
        Assert.False(form.game.IsTurnEnded());
        Assert.Equal(4, form.game.GetFirstPlayer().GetTotalScore());
        Assert.Equal(100, form.Controls.OfType<BoardSquareButton>().Count());
        Assert.Equal(20, Count(form, PieceKind.X));
        Assert.Equal(20, Count(form, PieceKind.O));
        Assert.Equal("", ButtonText(form, 3, 8));
        Assert.Equal("O", ButtonText(form, 4, 9));
        form.newGame.PerformClick();
        Assert.Equal(4, form.game.GetFirstPlayer().GetTotalScore());
    }

    [Fact]
    public void TwoPlayersMoveInTurnOnASmallBoard()
    {
        BoardForm form = new BoardForm();
        form.Show();
        form.secondName.Text = "Bob";
        form.againstComputer.Checked = false;
        form.sizeChoice.SelectedItem = 6;
        form.newGame.PerformClick();
        Assert.Equal(6, Count(form, PieceKind.X));
        Assert.Equal(6, Count(form, PieceKind.O));
        // Without the computer, O still moves first, and then turns alternate.
        Assert.Equal("Bob (O) to move", form.turnLine.Text);

        form.ClickSquare(1, 0);
        form.ClickSquare(2, 1);
        Assert.Equal("Player (X) to move", form.turnLine.Text);
        form.ClickSquare(4, 1);
        form.ClickSquare(3, 2);
        Assert.Equal("Bob (O) to move", form.turnLine.Text);
        Assert.Equal("O", ButtonText(form, 2, 1));
        Assert.Equal("X", ButtonText(form, 3, 2));
    }

    private static string ButtonText(BoardForm form, int row, int column)
    {
        // Single throws unless exactly one button has that row and column.
        return form.Controls.OfType<BoardSquareButton>().Single(button => button.Row == row && button.Column == column).Text;
    }

    private static string Snapshot(BoardForm form)
    {
        // Builds a row-major string of the occupants, with a dot for each empty square, so whole
        // boards can be compared.
        return string.Concat(form.squares.Cast<Board.Square>().Select(square => square.GetOccupant() == null ? "." : square.GetOccupant().ToString()));
    }

    private static int Count(BoardForm form, PieceKind kind)
    {
        return form.squares.Cast<Board.Square>().Count(square => square.GetOccupant() != null && square.GetOccupant().GetKind() == kind);
    }

    private static void TakeTheLastPieceWithAKing(BoardForm form)
    {
        Clear(form);
        Place(form, 5, 2, PieceKind.K);
        Place(form, 4, 3, PieceKind.O);
        // Setting one piece left makes this capture the last: the K at (5, 2) jumps the O at (4,
        // 3) and lands on (3, 4).
        form.game.GetSecondPlayer().SetPiecesLeft(1);
        form.ClickSquare(5, 2);
        form.ClickSquare(3, 4);
    }

    private static void Clear(BoardForm form)
    {
        foreach (Board.Square square in form.squares)
        {
            square.SetOccupant(null);
        }
    }

    private static void Place(BoardForm form, int row, int column, PieceKind kind)
    {
        // X and K pieces belong to the first player, and all other kinds to the second.
        Piece owner = kind == PieceKind.X || kind == PieceKind.K ? form.game.GetFirstPlayer() : form.game.GetSecondPlayer();
        form.squares[row, column].SetOccupant(new Occupant(kind, owner));
    }
}
