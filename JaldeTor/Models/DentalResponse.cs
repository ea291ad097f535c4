/*
 * Binds dental card data for the front and back sides, each with a standard and a federal
 * DentalResponse. DentalResponse exposes the raw fields plus three computed JsonIgnore properties
 * that reshape BackDisclaimer and the address for display. PlanId and PlanName are not read from
 * JSON. Properties without JsonProperty bind by their own names.
 */
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace JaldeTor.Models
{
    public class DentalResponse
    {
        [JsonIgnore]
        public string PlanId { get; set; }
        [JsonIgnore]
        public string PlanName { get; set; }
        [JsonIgnore]
        public string BackDisclaimerTxt
        {
            get
            {
                var backdisclaimer = string.Empty;
                // A null or empty BackDisclaimer yields an empty string before StripHtml is ever
                // called.
                if (string.IsNullOrEmpty(BackDisclaimer))
                    return backdisclaimer;
                backdisclaimer = BackDisclaimer.StripHtml();
                // Keeps only the text before the first " Connection Dental Plus", leading space
                // included. For example, "Valid card Connection Dental Plus network" becomes
                // "Valid card". With no occurrence, the stripped text is returned whole.
                var substrings = Regex.Split(backdisclaimer, " Connection Dental Plus");
                if (substrings.Length > 1)
                {
                    backdisclaimer = substrings[0];
                }
                return backdisclaimer;
            }
        }

        [JsonIgnore]
        public string BackDisclaimerTxt1
        {
            get
            {
                var backdisclaimer = string.Empty;
                if (string.IsNullOrEmpty(BackDisclaimer))
                    return backdisclaimer;
                backdisclaimer = BackDisclaimer.StripHtml();
                // Escaping is needed because the parentheses and period are regex metacharacters.
                // The result is a fixed sentence plus the text after the first "(NEA). ". For
                // example, "A (NEA). B" gives the sentence followed by "B". Text after a second
                // occurrence is dropped, and with no occurrence only the sentence remains.
                var match = Regex.Escape("(NEA). ");
                var substrings = Regex.Split(backdisclaimer, match);
                backdisclaimer = "This information is for identification purposes only and not a guarantee of coverage. " + (substrings.Length > 1 ? substrings[1] : string.Empty);
                return backdisclaimer;
            }
        }

        [JsonIgnore]
        public string CityStateCode => City + ", " + State + " " + Zip;

        public string MemberId { get; set; }
        public string GroupId { get; set; }
        public string PlanType { get; set; }
        public string CoverageType { get; set; }
        public string DisplayName { get; set; }
        public string SolrolixTitle { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string ContactInfo { get; set; }
        public object WebUrl { get; set; }
        public string BackDisclaimer { get; set; }
        public string CdLogo { get; set; }
        public string CignaLogo { get; set; }

    }

    public class DentalPayload
    {
        public FrontResponse FrontResponse { get; set; }
        public BackResponse BackResponse { get; set; }
    }

    public class FrontResponse
    {
        public DentalResponse DentalResponse { get; set; }
        public DentalResponse DentalFederalResponse { get; set; }
    }
    public class BackResponse
    {
        public DentalResponse DentalResponse { get; set; }
        public DentalResponse DentalFederalResponse { get; set; }
    }
}
