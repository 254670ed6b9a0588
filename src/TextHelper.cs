/// <summary>
/// Static helpers: two return fixed strings from StringResolver, and one returns a new
/// three-element object array whose slots are all null.
/// </summary>
internal sealed class TextHelper
{
    public TextHelper()
    {
    }

    public static string GetHeaderText()
    {
        return StringResolver.GetString(-1218472744);
    }
    public static string GetFooterText()
    {
        return StringResolver.GetString(-1218472781);
    }
    public static object CreateBuffer()
    {
        return new object[3];
    }
}
