namespace RenviRia.SharpWebBrowser
{
    /// <summary>
    /// A search provider of the General settings page: its name and its address template, whose {0}
    /// takes the search term. SearchProvidersList.config keeps these through XmlSerializer.
    /// </summary>
    public class SearchProviderInfo
    {
        public SearchProviderInfo()
        {
        }

        public SearchProviderInfo(string query, string name)
        {
            Query = query;
            Name = name;
        }

        public string Query { get; set; }

        public string Name { get; set; }
    }
}
