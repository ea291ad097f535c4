namespace JaldeTor.Models
{
    /// <summary>
    /// One tab of the main page: its title, icon glyph and the page it opens.
    /// </summary>
    public class TabbedNavigationPage
    {
        public string Title { get; set; }

        public string Glyph { get; set; }

        public string PageName { get; set; }
    }
}
