/*
 * Event data carrying a cell's row and column plus a notation string.
 */
using System;

public sealed class MoveEventArgs : EventArgs
{
    public MoveEventArgs()
    {
    }

    public int Row;
    public int Column;
    public string Notation;
}
