public struct PieceSlot
{
    private int size;

    public int GetSize()
    {
        int value = size;
        return value;
    }

    public void SetSize(int value)
    {
        size = value;
    }
    private GameRules rules;
    private string firstName;

    public string GetFirstName()
    {
        string value = firstName;
        return value;
    }

    public void SetFirstName(string value)
    {
        firstName = value;
    }
    private string secondName;

    public string GetSecondName()
    {
        string value = secondName;
        return value;
    }

    public void SetSecondName(string value)
    {
        secondName = value;
    }

    public GameRules GetRules()
    {
        GameRules value = rules;
        return value;
    }

    public void SetRules(GameRules value)
    {
        rules = value;
    }
}
