/*
 * Holds one ID card tile's plan ID, title, base64 card images and two commands, and decodes both
 * images once in the constructor.
 */
using JaldeTor.Helpers;

using Xamarin.Forms;

namespace JaldeTor.Models
{
    class IdCardsModel
    {
        public string CardPlanId { get; set; }
        public string CardFrontImage { get; set; }
        public string CardBackImage { get; set; }
        public string Title { get; set; }
        public Command OpenIdCardViewPage { get; set; }
        public Command ShareDentalCardCommand { get; set; }
        public ImageSource FrontCard { get; set; }
        public ImageSource BackCard { get; set; }

        public IdCardsModel(string planId, string title, string cardFrontImageStr, string cardBackImageStr, Command openIdCardViewPage, Command shareDentalCardCommand)
        {
            this.CardPlanId = planId;
            this.CardFrontImage = cardFrontImageStr;
            this.CardBackImage = cardBackImageStr;
            this.Title = title;
            this.OpenIdCardViewPage = openIdCardViewPage;
            this.ShareDentalCardCommand = shareDentalCardCommand;
            // Both ImageSources are built only here, through ImageUtilities.Base64toImageSource,
            // so later changes to CardFrontImage or CardBackImage leave FrontCard and BackCard
            // unchanged. The class has no access modifier, so it is internal to its assembly.
            FrontCard = ImageUtilities.Base64toImageSource(CardFrontImage);
            BackCard = ImageUtilities.Base64toImageSource(CardBackImage);
        }
    }
}
