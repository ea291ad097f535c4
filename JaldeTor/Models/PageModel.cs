/*
 * Pairs a page title with the Command to run and an AutomationId; the constructor sets all three,
 * and the public setters allow later changes.
 */
using Xamarin.Forms;

namespace JaldeTor.Models
{
    public class PageModel
    {
        public string PageTitle { get; set; }
        public Command PageCommand { get; set; }
        public string AutomationId { get; set; }

        public PageModel(string pageTitle, Command pageCommand, string automationId)
        {
            this.PageTitle = pageTitle;
            this.PageCommand = pageCommand;
            this.AutomationId = automationId;
        }
    }
}
