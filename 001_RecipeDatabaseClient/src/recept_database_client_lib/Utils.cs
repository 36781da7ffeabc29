using System.Text.RegularExpressions;

namespace RecipeDatabaseClient;

/// <summary>
/// Text helpers of the client.
/// </summary>
public class Utils
{
    private static readonly Regex HtmlTag = new Regex("<[^>]*>");

    public static Utils Instance { get; } = new Utils();

    /// <summary>
    /// Returns the text without its html tags.
    /// </summary>
    public string RemoveHtmlTags(string text)
    {
        return text == null ? null : HtmlTag.Replace(text, string.Empty);
    }
}
