/*
 * xUnit tests of MoveValidator's checks on move text, names and moves, the last on a hand-set 8
 * board.
 */
using Xunit;

// The rules that every move rests on
public class MoveValidatorTests
{
    [Fact]
    public void MoveTextMustBeFiveCharactersOnTheBoard()
    {
        Assert.True(MoveValidator.IsWellFormedMove("Aa>Hh", 7));
        Assert.False(MoveValidator.IsWellFormedMove("Aa->Bb", 7));
        Assert.False(MoveValidator.IsWellFormedMove("Aa-Bb", 7));
        Assert.False(MoveValidator.IsWellFormedMove("Ia>Bb", 7));
        Assert.False(MoveValidator.IsWellFormedMove("Aa>Bi", 7));
    }

    [Fact]
    public void NamesAreLettersUpToTwentyButTheComputersNamePasses()
    {
        Assert.True(MoveValidator.IsValidName("Player"));
        Assert.False(MoveValidator.IsValidName("Player1"));
        Assert.False(MoveValidator.IsValidName(new string('a', 21)));
        // The computer's default name passes even though it holds a space and parentheses.
        Assert.True(MoveValidator.IsValidName("Cpu (computer)"));
    }

    [Fact]
    public void MenMoveForwardKingsBothWaysAndJumpsTakeOnlyTheOtherSide()
    {
        Piece first = new Piece("First", 12, true);
        Piece second = new Piece("Second", 12, false);
        Board board = new Board(8, first, second);
        foreach (Board.Square square in board.GetSquares())
        {
            square.SetOccupant(null);
        }

        Board.Square[,] at = board.GetSquares();
        at[3, 2].SetOccupant(new Occupant(PieceKind.O, second));
        // An O steps to a higher row only, and only for its owner's name. A jump needs an X in
        // between, not an empty square or another O.
        Assert.True(MoveValidator.IsLegalMove(at[3, 2], at[4, 3], board, "Second"));
        Assert.False(MoveValidator.IsLegalMove(at[3, 2], at[2, 3], board, "Second"));
        Assert.False(MoveValidator.IsLegalMove(at[3, 2], at[4, 3], board, "First"));
        Assert.False(MoveValidator.IsLegalMove(at[3, 2], at[5, 4], board, "Second"));
        at[4, 3].SetOccupant(new Occupant(PieceKind.O, second));
        Assert.False(MoveValidator.IsLegalMove(at[3, 2], at[5, 4], board, "Second"));
        at[4, 3].SetOccupant(new Occupant(PieceKind.X, first));
        Assert.True(MoveValidator.IsLegalMove(at[3, 2], at[5, 4], board, "Second"));

        // An X man goes only to lower rows. As K it goes both ways and can jump the O at (3, 2),
        // but cannot land on it.
        Assert.False(MoveValidator.IsLegalMove(at[4, 3], at[5, 4], board, "First"));
        Assert.True(MoveValidator.IsLegalMove(at[4, 3], at[3, 4], board, "First"));
        at[4, 3].GetOccupant().SetKind(PieceKind.K);
        Assert.True(MoveValidator.IsLegalMove(at[4, 3], at[5, 4], board, "First"));
        Assert.True(MoveValidator.IsLegalMove(at[4, 3], at[2, 1], board, "First"));
        Assert.False(MoveValidator.IsLegalMove(at[4, 3], at[3, 2], board, "First"));
    }
}
