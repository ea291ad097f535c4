using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using JaldeTor.Models;
using Newtonsoft.Json;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace JaldeTor.Helpers
{
    public static class HelperUtils
    {
        private const string RandomChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// A crypto-random string of letters and digits.
        /// </summary>
        public static string GetRandomString(int length)
        {
            var bytes = new byte[length];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return new string(bytes.Select(b => RandomChars[b % RandomChars.Length]).ToArray());
        }

        /// <summary>
        /// Builds the alert for a firewall reply (the JSON body kept in ResponseMessage): its message
        /// with the reference error, so the member can quote it.
        /// </summary>
        public static DisplayMessage WafMessageFormatter(string wafResponse, string title)
        {
            SolrolixWafResponse waf = null;
            try
            {
                waf = JsonConvert.DeserializeObject<SolrolixWafResponse>(wafResponse ?? string.Empty);
            }
            catch (JsonException)
            {
            }

            if (waf == null)
            {
                return new DisplayMessage { MessageTitle = title, Message = LocaleConstants.ERROR_MESSAGE };
            }

            return new DisplayMessage
            {
                MessageTitle = title,
                Message = $"{waf.Message}{Environment.NewLine}{Environment.NewLine}Reference error: {waf.ReferenceError}"
            };
        }

        public static string GetApiErrors(List<ApiError> apiErrors) =>
            apiErrors == null ? string.Empty : string.Join("; ", apiErrors.Select(e => $"{e.Code}: {e.Description}"));

        public static bool IsValidEmail(string email) =>
            !string.IsNullOrWhiteSpace(email) &&
            Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[A-Za-z]{2,}$");

        /// <summary>
        /// A ten-digit number, written plain or as (555) 123-4567.
        /// </summary>
        public static bool IsValidPhone(string phone) =>
            !string.IsNullOrWhiteSpace(phone) &&
            Regex.IsMatch(phone.Trim(), @"^(\(\d{3}\) ?|\d{3}[-. ]?)\d{3}[-. ]?\d{4}$");

        /// <summary>
        /// Formats a number held as text; text that isn't a number is returned as it is.
        /// </summary>
        public static string FormatDecimalString(string format, string value) =>
            decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var number)
                ? string.Format(format, number)
                : value;

        public static string GetBioMetricAuthenticationType(AuthenticationType authenticationType)
        {
            var isApple = Device.RuntimePlatform == Device.iOS;
            if (authenticationType == AuthenticationType.Face)
            {
                return isApple ? LocaleConstants.BIOMETRIC_TYPE_APPLE_FACE : LocaleConstants.BIOMETRIC_TYPE_ANDROID_FACE;
            }
            return isApple ? LocaleConstants.BIOMETRIC_TYPE_APPLE_TOUCH : LocaleConstants.BIOMETRIC_TYPE_ANDROID_TOUCH;
        }

        /// <summary>
        /// Opens the app's page in the platform's store.
        /// </summary>
        public static Task OpenAppInStore() =>
            Browser.OpenAsync(new Uri(Device.RuntimePlatform == Device.iOS
                ? $"itms-apps://itunes.apple.com/app/{AppInfo.PackageName}"
                : $"market://details?id={AppInfo.PackageName}"), BrowserLaunchMode.External);
    }
}
