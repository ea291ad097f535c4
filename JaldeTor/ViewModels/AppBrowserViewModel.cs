/*
 * Backs a modal in-app browser page. The constructor takes the URL to show and the page that
 * presented it. ClosePageCommand pops the modal stack of that stored page, so the browser must
 * have been shown with PushModalAsync.
 */
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    public class AppBrowserViewModel : BaseViewModel
    {
        readonly Page _page;
        private string _webURL;
        public string WebURL
        {
            get { return _webURL; }
            set
            {
                _webURL = value;
                SetProperty(ref _webURL, value);
            }
        }
        public AppBrowserViewModel(string url, Page page)
        {
            _page = page;
            WebURL = url;
        }

        public Command ClosePageCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _page.Navigation.PopModalAsync();
                });
            }
        }
    }
}
