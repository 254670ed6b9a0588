/*
 * Checks move text, player names and piece moves for a board whose pieces move diagonally.
 * IsWellFormedMove and IsValidName look only at strings, while IsLegalMove and IsPossibleMove take
 * two Board.Square objects and read row and column from their positions. The two move checks share
 * the same step and jump patterns, chosen by the moving piece's kind, and use the board's square
 * grid only to inspect the cell being jumped over. IsLegalMove also requires the piece to belong
 * to the named owner, while IsPossibleMove accepts a piece of either side. Both start from false
 * and return true only when one pattern matches, so anything unlisted is rejected.
 */
using System;

public static class MoveValidator
{
    /// <summary>
    /// Filled from StringResolver when the class is initialised.
    /// </summary>
    public static string Placeholder = StringResolver.GetString(-1218531195);
    /// <summary>
    /// Accepts only five characters shaped upper letter, lower letter, '&gt;', upper letter, lower
    /// letter, each letter at most maxIndex past 'A' or 'a'; with maxIndex 7, "Cb&gt;Dc" passes but
    /// "Ci&gt;Dc" fails because 'i' lies past 'h'. The move must not be null, because its Length is
    /// read.
    /// </summary>
    internal static bool IsWellFormedMove(string move, int maxIndex) {
        bool result = true;
        // The length test comes first in this chain, so the indexing after it never runs on a
        // string shorter than five characters.
        if (move.Length != 5 || move[2] != '>' || move[0] < 'A' || move[0] > Convert.ToChar((65 + maxIndex)) || move[3] < 'A' || move[3] > Convert.ToChar((65 + maxIndex)) || move[1] < 'a' || move[1] > Convert.ToChar((97 + maxIndex)) || move[4] < 'a' || move[4] > Convert.ToChar((97 + maxIndex))) {
            result = false;
        }
        else {
            result = true;
        }
        return result;
    }
    /// <summary>
    /// Returns true for an empty string, because the loop never runs, and stops at the first
    /// non-letter; char.IsLetter accepts letters from any script, not only A to Z.
    /// </summary>
    private static bool IsAllLetters(string text) {
        bool result = true;
        foreach (char letter in text) {
            if (char.IsLetter(letter) == false) {
                result = false;
                break;
            }
        }
        return result;
    }
    public static bool IsValidName(string name) {
        // One special name from StringResolver passes both checks whatever its content or length.
        // Any other name must be all letters and at most 20 characters long, so 20 letters pass
        // and 21 fail, and an empty name passes both tests.
        bool lettersOk = IsAllLetters(name) || name == StringResolver.GetString(-1218472727);
        bool lengthOk = name.Length <= 20 || name == StringResolver.GetString(-1218472727);
        return lengthOk && lettersOk;
    }
    /// <summary>
    /// Returns true only when from holds a piece, that piece's owner has exactly this name, and to
    /// is reached by a pattern allowed for the piece's kind. Every pattern needs an empty target,
    /// and a jump also needs the cell halfway between to hold a piece whose owner has a different
    /// name. An empty middle cell, or one holding a piece of the same owner name, blocks the jump.
    /// </summary>
    internal static bool IsLegalMove(Board.Square from, Board.Square to, Board board, string name) {
        bool result = false;
        // A move from an empty cell is never legal.
        if (from.GetOccupant() == null) {
            result = false;
        }
        else if (name == from.GetOccupant().GetOwner().GetName()) {
            if (from.GetOccupant().GetKind() == PieceKind.O || from.GetOccupant().GetKind() == PieceKind.X) {
                if (from.GetOccupant().GetKind() == PieceKind.O) {
                    // For kind O, only moves to a higher row count: a one-row step to an empty
                    // cell one column to either side, or a two-row, two-column jump over the cell
                    // at row+1 and column±1. For example, from (2,3) to (4,5) needs (4,5) empty
                    // and an opposing piece on (3,4). Each pattern checks the row and column
                    // deltas before it looks up the grid, so the middle cell is indexed only for a
                    // real jump; keep this && order.
                    if ((Math.Abs((to.GetPosition().GetColumn() - from.GetPosition().GetColumn())) == 1 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == 1 && to.GetOccupant() == null) || (to.GetPosition().GetColumn() - from.GetPosition().GetColumn()) == 2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == 2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() + 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() + 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false || (to.GetPosition().GetColumn() - from.GetPosition().GetColumn()) == -2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == 2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() - 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() - 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false) {
                        result = true;
                    }
                }
                else {
                    // The mirror of the O case toward lower rows: a step to row-1, or a jump to
                    // row-2 over the cell at row-1 and column±1. For example, from (5,4) to (3,2)
                    // the middle cell is (4,3).
                    if ((Math.Abs((to.GetPosition().GetColumn() - from.GetPosition().GetColumn())) == 1 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == -1 && to.GetOccupant() == null) || (to.GetPosition().GetColumn()) - (from.GetPosition().GetColumn()) == -2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == -2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() - 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() - 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false || (to.GetPosition().GetColumn() - from.GetPosition().GetColumn()) == 2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == -2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() + 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() + 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false) {
                        result = true;
                    }
                }
            }
            else {
                // Any other kind may step or jump in all four diagonal directions under the same
                // empty-target and opposing-middle rules, with the middle cell always halfway
                // between from and to.
                if ((Math.Abs((to.GetPosition().GetColumn() - from.GetPosition().GetColumn())) == 1 && Math.Abs(to.GetPosition().GetRow() - from.GetPosition().GetRow()) == 1 && to.GetOccupant() == null) || (to.GetPosition().GetColumn() - from.GetPosition().GetColumn()) == 2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == 2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() + 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() + 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false || (to.GetPosition().GetColumn()) - (from.GetPosition().GetColumn()) == -2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == 2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() - 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() - 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false || (to.GetPosition().GetColumn() - from.GetPosition().GetColumn()) == -2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == -2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() - 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() - 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false || (to.GetPosition().GetColumn() - from.GetPosition().GetColumn()) == 2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == -2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() + 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() + 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false) {
                    result = true;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Applies the same patterns as IsLegalMove, branch for branch, but skips the ownership test.
    /// It therefore reports whether the geometry allows the move for whichever piece stands on
    /// from.
    /// </summary>
    internal static bool IsPossibleMove(Board.Square from, Board.Square to, Board board, string name) {
        bool result = false;
        // An empty source cell yields false, as in IsLegalMove.
        if (from.GetOccupant() == null) {
            result = false;
        }
        else if (from.GetOccupant().GetKind() == PieceKind.O || from.GetOccupant().GetKind() == PieceKind.X) {
            if (from.GetOccupant().GetKind() == PieceKind.O) {
                if ((Math.Abs((to.GetPosition().GetColumn() - from.GetPosition().GetColumn())) == 1 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == 1 && to.GetOccupant() == null) || (to.GetPosition().GetColumn() - from.GetPosition().GetColumn()) == 2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == 2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() + 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() + 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false || (to.GetPosition().GetColumn() - from.GetPosition().GetColumn()) == -2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == 2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() - 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() - 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false) {
                    result = true;
                }
            }
            else {
                if ((Math.Abs((to.GetPosition().GetColumn() - from.GetPosition().GetColumn())) == 1 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == -1 && to.GetOccupant() == null) || (to.GetPosition().GetColumn()) - (from.GetPosition().GetColumn()) == -2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == -2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() - 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() - 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false || (to.GetPosition().GetColumn() - from.GetPosition().GetColumn()) == 2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == -2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() + 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() + 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false) {
                    result = true;
                }
            }
        }
        else {
            // The all-direction patterns for kinds other than O and X, identical to those in
            // IsLegalMove.
            if ((Math.Abs((to.GetPosition().GetColumn() - from.GetPosition().GetColumn())) == 1 && Math.Abs(to.GetPosition().GetRow() - from.GetPosition().GetRow()) == 1 && to.GetOccupant() == null) || (to.GetPosition().GetColumn() - from.GetPosition().GetColumn()) == 2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == 2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() + 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() + 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false || (to.GetPosition().GetColumn()) - (from.GetPosition().GetColumn()) == -2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == 2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() - 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() + 1, from.GetPosition().GetColumn() - 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false || (to.GetPosition().GetColumn() - from.GetPosition().GetColumn()) == -2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == -2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() - 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() - 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false || (to.GetPosition().GetColumn() - from.GetPosition().GetColumn()) == 2 && (to.GetPosition().GetRow() - from.GetPosition().GetRow()) == -2 && to.GetOccupant() == null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() + 1].GetOccupant() != null && board.GetSquares()[from.GetPosition().GetRow() - 1, from.GetPosition().GetColumn() + 1].GetOccupant().GetOwner().GetName().Equals(from.GetOccupant().GetOwner().GetName()) == false) {
                result = true;
            }
        }
        return result;
    }
}
