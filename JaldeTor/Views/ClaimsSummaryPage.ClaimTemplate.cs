/*
 * Builds the cell template for a list of claims: each cell stacks the provider name, claim status
 * and date of service as labels bound to a Claim, with the member's first and last names side by
 * side on the last row.
 */
using JaldeTor.Models;
using Xamarin.Forms;

namespace JaldeTor.Views {
    public partial class ClaimsSummaryPage : BasePage {
        private static DataTemplate CreateClaimTemplate() {
            // The factory runs once for each cell created, so every cell gets its own labels, and
            // their bindings resolve against whichever claim that cell is showing.
            return new DataTemplate(() => {
                var providerName = new Label();
                providerName.SetBinding(Label.TextProperty, nameof(Claim.ProviderName));

                var claimStatus = new Label();
                claimStatus.SetBinding(Label.TextProperty, nameof(Claim.ClaimStatus));

                var dateOfService = new Label();
                dateOfService.SetBinding(Label.TextProperty, nameof(Claim.DateOfService));

                var memberFirstName = new Label();
                memberFirstName.SetBinding(Label.TextProperty, nameof(Claim.MemberFirstName));

                var memberLastName = new Label();
                memberLastName.SetBinding(Label.TextProperty, nameof(Claim.MemberLastName));

                // Keeping the first and last name on one horizontal line puts them in that order.
                var memberName = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    Children = { memberFirstName, memberLastName }
                };

                return new ViewCell {
                    View = new StackLayout {
                        Children = { providerName, claimStatus, dateOfService, memberName }
                    }
                };
            });
        }
    }
}
