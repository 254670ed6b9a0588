/// <summary>
/// A mutable value type bundling an integer size, a GameRules value and two name strings, each
/// behind a Get/Set pair. As a struct it is copied on assignment, so calling a setter on a copy
/// leaves the original unchanged.
/// </summary>
public struct PieceSlot
{
    private int size;

    public int GetSize()
    {
        return size;
    }

    public void SetSize(int value)
    {
        size = value;
    }
    private GameRules rules;
    private string firstName;

    public string GetFirstName()
    {
        return firstName;
    }

    public void SetFirstName(string value)
    {
        firstName = value;
    }
    private string secondName;

    public string GetSecondName()
    {
        return secondName;
    }

    public void SetSecondName(string value)
    {
        secondName = value;
    }

    public GameRules GetRules()
    {
        return rules;
    }

    public void SetRules(GameRules value)
    {
        rules = value;
    }
}
