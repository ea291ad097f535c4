/*
 * Pairs a name with image bytes; the constructor stores the caller's array reference, so later
 * changes to that array show here.
 */
namespace JaldeTor.Models
{
    public class ImageDetailsModel
    {
        public string imageName;
        public byte[] imageBytes;

        public ImageDetailsModel(string imageName, byte[] imageBytes)
        {
            this.imageName = imageName;
            this.imageBytes = imageBytes;
        }
    }
}
