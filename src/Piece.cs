public sealed class Piece
{
    private string name;
    private int piecesLeft;
    private int score;
    private int totalScore;
    private bool waiting;
    private bool active;

    internal Piece(string name, int piecesLeft, bool waiting)
    {
        this.name = name;
        this.piecesLeft = piecesLeft;
        this.waiting = waiting;
        score = 0;
        totalScore = 0;
        active = true;
    }

    internal Piece(string name, int piecesLeft, bool waiting, int totalScore)
    {
        this.name = name;
        this.piecesLeft = piecesLeft;
        this.waiting = waiting;
        score = 0;
        this.totalScore += totalScore;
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

    public int GetScore()
    {
        int value = score;
        return value;
    }

    public void SetScore(int value)
    {
        score = value;
    }

    public int GetTotalScore()
    {
        int value = totalScore;
        return value;
    }

    public void SetTotalScore(int value)
    {
        totalScore = value;
    }

    public int GetPiecesLeft()
    {
        int value = piecesLeft;
        return value;
    }

    public void SetPiecesLeft(int value)
    {
        piecesLeft = value;
    }

    public bool GetWaiting()
    {
        bool value = waiting;
        return value;
    }

    public void SetWaiting(bool value)
    {
        waiting = value;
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
