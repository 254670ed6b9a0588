/*
 * A Windows Forms button bound to one board cell: a right-button press reads that cell's occupant
 * from the owning form's squares grid, and any other press calls the form's ClickSquare with the
 * cell's row and column.
 */
using System.Windows.Forms;

internal sealed class BoardSquareButton : Button
{
    private BoardForm form;
    public int Row;

    public int Column;

    public BoardSquareButton(BoardForm owner, int row, int column)
    {
        form = owner;
        Row = row;
        Column = column;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            _ = form.squares[Row, Column].GetOccupant();
        }
        else
        {
            form.ClickSquare(Row, Column);
        }
    }
}
