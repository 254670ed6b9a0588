/// <summary>
/// A name and score pair in public fields; GetName returns Name.
/// </summary>
public sealed class PlayerRecord
{
    public PlayerRecord()
    {
    }

    public string Name;
    public int Score;

    public string GetName() {
        return Name;
    }
}
