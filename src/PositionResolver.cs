/// <summary>
/// Callback that takes a move text and returns the position it ends on.
/// </summary>
public delegate Position PositionResolver(string move);
