/// <summary>
/// Holds a square grid of squares, each pairing a fixed position with an occupant that can be
/// replaced or null. The constructor fills the grid once. GetSquares hands out the live array, so
/// any SetOccupant through it changes this board.
/// </summary>
public sealed class Board
{
    private Square[,] squares;

    internal Board(int size, Piece first, Piece second)
    {
        squares = new Square[size, size];
        for (int row = 0; row < size; row++)
        {
            for (int column = 0; column < size; column++)
            {
                Occupant occupant = null;
                // Pieces go only on squares whose row + column is odd. For size 8, rows below 3 (0
                // to 2) get second's O and rows above 4 (5 to 7) get first's X, four per row, so
                // each side has 12 and rows 3 and 4 stay empty.
                if ((row + column) % 2 == 1 && row < size / 2 - 1)
                {
                    occupant = new Occupant(PieceKind.O, second);
                }
                else if ((row + column) % 2 == 1 && row > size / 2)
                {
                    occupant = new Occupant(PieceKind.X, first);
                }

                squares[row, column] = new Square(new Position(row, column), occupant);
            }
        }
    }

    public int GetMaxIndex()
    {
        return squares.GetLength(0) - 1;
    }

    public Square[,] GetSquares()
    {
        return squares;
    }

    public sealed class Square
    {
        private Position position;
        private Occupant occupant;

        internal Square(Position position, Occupant occupant)
        {
            this.position = position;
            this.occupant = occupant;
        }

        public Occupant GetOccupant()
        {
            return occupant;
        }

        public void SetOccupant(Occupant value)
        {
            occupant = value;
        }

        internal Position GetPosition()
        {
            return position;
        }
    }
}
