public struct PieceSlot
{
    private int index;

    public int GetIndex()
    {
        int value = index;
        return value;
    }

    public void SetIndex(int value)
    {
        index = value;
    }
    private GameRules kind;
    private string label;

    public string GetLabel()
    {
        string value = label;
        return value;
    }

    public void SetLabel(string value)
    {
        label = value;
    }
    private string tag;

    public string GetTag()
    {
        string value = tag;
        return value;
    }

    public void SetTag(string value)
    {
        tag = value;
    }

    public GameRules GetKind()
    {
        GameRules value = kind;
        return value;
    }

    public void SetKind(GameRules value)
    {
        kind = value;
    }
}
