/// <summary>
/// Pairs a piece kind with the Piece that owns it; both constructors store the same two values,
/// SetKind can change the kind later, and ToString prints the kind's enum name.
/// </summary>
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
        return owner;
    }

    internal PieceKind GetKind()
    {
        return kind;
    }

    internal void SetKind(PieceKind value)
    {
        kind = value;
    }

    public override string ToString()
    {
        return kind.ToString();
    }
}
