namespace BrileRia.Analytics
{
    /// <summary>
    /// Versions of the javascript components the platform app ships (html app, cook and hob controller).
    /// </summary>
    public interface IJavascriptComponentsVersion
    {
        string HtmlApp { get; }

        string CookController { get; }

        string HobController { get; }
    }
}
