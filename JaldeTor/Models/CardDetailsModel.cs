/*
 * Maps the JSON for a medical ID card's front and back into typed objects through Newtonsoft.Json
 * attributes. CardDetailMedicalDto binds the shared BaseDto generic to PayloadMed, which holds one
 * Response per card side. Each Response carries a typed MedicalResponse, while its two dental
 * members stay untyped. MedicalResponse mirrors the card's JSON keys one to one and adds three
 * JsonIgnore members that are never read from or written to JSON: PlanId and PlanName, which other
 * code must assign, and DisclaimerTxt, which is computed from Disclaimer. Contacts groups the
 * authorization and helpful phone entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JaldeTor.Models
{
    public class CardDetailMedicalDto : BaseDto<PayloadMed> { }
    public class PayloadMed
    {
        [JsonProperty("frontResponse")]
        public Response FrontResponse { get; set; }

        [JsonProperty("backResponse")]
        public Response BackResponse { get; set; }
    }
    /// <summary>
    /// Shared shape for both card sides; the dental members are typed object, so they keep whatever
    /// JSON they hold without a typed model.
    /// </summary>
    public class Response
    {
        [JsonProperty("medicalResponse")]
        public MedicalResponse MedicalResponse { get; set; }

        [JsonProperty("dentalResponse")]
        public object DentalResponse { get; set; }

        [JsonProperty("dentalFederalResponse")]
        public object DentalFederalResponse { get; set; }
    }

    public class MedicalResponse
    {
        /// <summary>
        /// Not bound from JSON; it stays null until code outside the deserializer assigns it.
        /// </summary>
        [JsonIgnore]
        public string PlanId { get; set; }
        [JsonIgnore]
        public string PlanName { get; set; }
        /// <summary>
        /// Recomputed on every read by passing Disclaimer through StripHtml; nothing is cached, and
        /// JsonIgnore keeps it out of serialization.
        /// </summary>
        [JsonIgnore]
        public string DisclaimerTxt =>  Disclaimer.StripHtml();

        [JsonProperty("memberNetwork")]
        public string MemberNetwork { get; set; }

        [JsonProperty("fullName")]
        public string FullName { get; set; }

        [JsonProperty("planOption")]
        public string PlanOption { get; set; }

        [JsonProperty("memberId")]
        public string MemberId { get; set; }

        [JsonProperty("cardStock")]
        public string CardStock { get; set; }

        [JsonProperty("rxGRP")]
        public string RxGrp { get; set; }

        [JsonProperty("rxPCN")]
        public string RxPcn { get; set; }

        [JsonProperty("rxBIN")]
        public string RxBin { get; set; }

        [JsonProperty("uhcGroup")]
        public string UhcGroup { get; set; }

        [JsonProperty("group")]
        public string Group { get; set; }

        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty("headerIconUrl")]
        public string HeaderIconUrl { get; set; }

        [JsonProperty("issuer")]
        public string Issuer { get; set; }

        [JsonProperty("centerText")]
        public string CenterText { get; set; }

        [JsonProperty("solrolixFrontAddress1")]
        public string SolrolixFrontAddress1 { get; set; }

        [JsonProperty("solrolixFrontAddress2")]
        public string SolrolixFrontAddress2 { get; set; }

        [JsonProperty("solrolixAddress1")]
        public string SolrolixAddress1 { get; set; }

        [JsonProperty("solrolixAddress2")]
        public string SolrolixAddress2 { get; set; }

        [JsonProperty("contacts")]
        public Contacts Contacts { get; set; }

        /// <summary>
        /// Each array entry is a free-form map of string keys to string values, so different
        /// entries may carry different keys.
        /// </summary>
        [JsonProperty("submitClaimInfo")]
        public Dictionary<string, string>[] SubmitClaimInfo { get; set; }

        [JsonProperty("ediSubmitter")]
        public string EdiSubmitter { get; set; }

        [JsonProperty("dialysis")]
        public string Dialysis { get; set; }

        [JsonProperty("disclaimer")]
        public string Disclaimer { get; set; }

        [JsonProperty("networkLogoList")]
        public string[] NetworkLogoList { get; set; }

        [JsonProperty("cvsLogo")]
        public string CvsLogo { get; set; }

        [JsonProperty("solrolixLogo")]
        public string SolrolixLogo { get; set; }

        [JsonProperty("uhcLogo")]
        public string UhcLogo { get; set; }

        [JsonProperty("cdNetworkLogo")]
        public string CdNetworkLogo { get; set; }

        [JsonProperty("uhcId")]
        public string UhcId { get; set; }

    }

    public class Contacts
    {
        /// <summary>
        /// The JSON key is spelled "autorizationContacts" and must match the payload as sent; with
        /// any other spelling, AuthorizationContact would stay null.
        /// </summary>
        [JsonProperty("autorizationContacts")]
        public List<AuthorizationContact> AuthorizationContact { get; set; }

        [JsonProperty("helpfulContacts")]
        public List<HelpfulContact> HelpfulContact { get; set; }
    }

    public class AuthorizationContact
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }
    }

    /// <summary>
    /// Has the same two fields as AuthorizationContact but is a separate type, so the two lists are
    /// not interchangeable.
    /// </summary>
    public class HelpfulContact
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }
    }
}
