public sealed class Occupant
{
    private PieceKind kind;
    public Piece owner;

    internal Occupant(PieceKind kind, Piece owner)
    {
        this.kind = kind;
        this.owner = owner;
    }

    internal Occupant(Piece owner, PieceKind kind)
    {
        this.owner = owner;
        this.kind = kind;
    }

    public Piece GetOwner()
    {
        Piece value = owner;
        return value;
    }

    internal PieceKind GetKind()
    {
        PieceKind value = kind;
        return value;
    }

    internal void SetKind(PieceKind value)
    {
        kind = value;
    }

    public override string ToString()
    {
        string text = kind.ToString();
        return text;
    }
}
