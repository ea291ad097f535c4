/*
 * Binds one claim summary row from JSON; ClaimsList deserializes a list of these under its "value"
 * key.
 */
using System;
using Newtonsoft.Json;

namespace JaldeTor.Models
{
    public class Claim
    {
        [JsonProperty("claimNumber")]
        public string ClaimNumber { get; set; }

        /// <summary>
        /// The key is "dateofService" with a lowercase o, unlike ClaimDetail's "dateOfService". The
        /// property is a non-nullable DateTime, so an absent key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("dateofService")]
        public DateTime DateOfService { get; set; }

        [JsonProperty("providerName")]
        public string ProviderName { get; set; }

        [JsonProperty("memberFirstName")]
        public string MemberFirstName { get; set; }

        [JsonProperty("memberLastName")]
        public string MemberLastName { get; set; }

        [JsonProperty("claimStatus")]
        public string ClaimStatus { get; set; }

        [JsonProperty("planId")]
        public string PlanId { get; set; }

        /// <summary>
        /// Nullable, so an absent or null amount stays null instead of reading as zero.
        /// </summary>
        [JsonProperty("totalAllowedAmount")]
        public decimal? TotalAllowedAmount { get; set; }

        [JsonProperty("totalOwedAmount")]
        public decimal? TotalOwedAmount { get; set; }

        [JsonProperty("planType")]
        public string PlanType { get; set; }

    }


}
