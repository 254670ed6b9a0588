public sealed class Occupant
{
    private PieceKind side;
    public Piece piece;

    internal Occupant(PieceKind kind, Piece owner)
    {
        side = kind;
        piece = owner;
    }

    internal Occupant(Piece owner, PieceKind kind)
    {
        piece = owner;
        side = kind;
    }

    public Piece GetPiece()
    {
        Piece value = piece;
        return value;
    }

    internal PieceKind GetSide()
    {
        PieceKind value = side;
        return value;
    }

    internal void SetSide(PieceKind value)
    {
        side = value;
    }

    public override string ToString()
    {
        string text = side.ToString();
        return text;
    }
}
