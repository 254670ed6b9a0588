/// <summary>
/// Holds the state of an occupant's owner: a name, a count of pieces left, a current score, a
/// running total score and two flags. The move checks compare owners through this name. Both
/// constructors start the current score at zero and the active flag at true. The four-argument
/// constructor adds its argument to a total that starts at zero, so the total equals that argument.
/// Every field is read and written only through its Get/Set pair, with no range checks, so negative
/// counts or scores are stored as given.
/// </summary>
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
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public int GetScore()
    {
        return score;
    }

    public void SetScore(int value)
    {
        score = value;
    }

    public int GetTotalScore()
    {
        return totalScore;
    }

    public void SetTotalScore(int value)
    {
        totalScore = value;
    }

    public int GetPiecesLeft()
    {
        return piecesLeft;
    }

    public void SetPiecesLeft(int value)
    {
        piecesLeft = value;
    }

    public bool GetWaiting()
    {
        return waiting;
    }

    public void SetWaiting(bool value)
    {
        waiting = value;
    }

    public bool GetActive()
    {
        return active;
    }

    public void SetActive(bool value)
    {
        active = value;
    }
}
