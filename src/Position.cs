/// <summary>
/// A mutable row and column pair set through its constructor or setters. ToString places the two
/// numbers among three strings from StringResolver, one before the row, one between the numbers and
/// one after the column.
/// </summary>
public struct Position
{
    private int row;

    public int GetRow()
    {
        return row;
    }

    public void SetRow(int value)
    {
        row = value;
    }
    private int column;

    public int GetColumn()
    {
        return column;
    }

    public void SetColumn(int value)
    {
        column = value;
    }

    public Position(int row, int column)
    {
        this.row = row;
        this.column = column;
    }

    public override string ToString()
    {
        return StringResolver.GetString(-1218531152) + row.ToString() + StringResolver.GetString(-1218531144) + column.ToString() + StringResolver.GetString(-1218531168);
    }
}
