/// <summary>
/// Kinds an occupant can take; a new board holds only X and O.
/// </summary>
public enum PieceKind
{
    EmptyCell,
    X,
    O,
    K,
    U
}
