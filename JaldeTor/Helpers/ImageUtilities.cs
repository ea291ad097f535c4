using System;
using System.IO;
using Xamarin.Forms;

namespace JaldeTor.Helpers
{
    public static class ImageUtilities
    {
        /// <summary>
        /// An image from base64 text; null when there is none.
        /// </summary>
        public static ImageSource Base64toImageSource(string base64)
        {
            if (string.IsNullOrEmpty(base64))
            {
                return null;
            }
            var bytes = ToBytes(base64);
            return ImageSource.FromStream(() => new MemoryStream(bytes));
        }

        public static byte[] ToBytes(this string base64) => Convert.FromBase64String(base64);
    }
}
