namespace Utils.Web
{
    /// <summary>URL and HTML decoding of texts that come from the web.</summary>
    public static class WebUtility
    {
        public static string UrlDecode(string encodedValue)
        {
            return System.Net.WebUtility.UrlDecode(encodedValue);
        }

        public static string HtmlDecode(string value)
        {
            return System.Net.WebUtility.HtmlDecode(value);
        }
    }
}
