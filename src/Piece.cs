public sealed class Piece
{
    private string name;
    private int points;
    private int moves;
    private int offset;
    private bool white;
    private bool active;

    internal Piece(string name, int points, bool white)
    {
        this.name = name;
        this.points = points;
        this.white = white;
        moves = 0;
        offset = 0;
        active = true;
    }

    internal Piece(string name, int points, bool white, int offset)
    {
        this.name = name;
        this.points = points;
        this.white = white;
        moves = 0;
        this.offset += offset;
        active = true;
    }

    public string GetName()
    {
        string value = name;
        return value;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public int GetMoves()
    {
        int value = moves;
        return value;
    }

    public void SetMoves(int value)
    {
        moves = value;
    }

    public int GetOffset()
    {
        int value = offset;
        return value;
    }

    public void SetOffset(int value)
    {
        offset = value;
    }

    public int GetPoints()
    {
        int value = points;
        return value;
    }

    public void SetPoints(int value)
    {
        points = value;
    }

    public bool GetWhite()
    {
        bool value = white;
        return value;
    }

    public void SetWhite(bool value)
    {
        white = value;
    }

    public bool GetActive()
    {
        bool value = active;
        return value;
    }

    public void SetActive(bool value)
    {
        active = value;
    }
}
