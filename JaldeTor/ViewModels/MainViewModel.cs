/*
 * Supplies the main screen's tab list, which holds a single Dashboard entry that names
 * DashboardPage and carries a glyph character as its icon.
 */
using System.Collections.Generic;
using JaldeTor.Models;
using JaldeTor.Views;

namespace JaldeTor.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        public MainViewModel()
        {
            NavigationPageList = new List<TabbedNavigationPage>
            {
                new TabbedNavigationPage() {
                    Title = "Dashboard",
                    Glyph = "\uF200",
                    PageName = nameof(DashboardPage)
                }
            };
        }

        public IList<TabbedNavigationPage> NavigationPageList { get; }
    }
}
