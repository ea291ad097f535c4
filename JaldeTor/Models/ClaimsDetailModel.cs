/*
 * Binds one claim's detail JSON, including billed, paid and owed totals and an EOB flag with its
 * link. ClaimDetail itself derives from BaseDto<bool>, and ClaimDetailDto binds BaseDto to
 * ClaimDetail.
 */
using System;
using Newtonsoft.Json;

namespace JaldeTor.Models
{
    public class ClaimDetail : BaseDto<bool>
    {
        [JsonProperty("claimNumber")]
        public string ClaimNumber { get; set; }

        [JsonProperty("memberFullName")]
        public string MemberFullName { get; set; }

        [JsonProperty("claimStatus")]
        public string ClaimStatus { get; set; }

        /// <summary>
        /// The property name differs from its key "totalOwedAmount"; the attribute, not the name,
        /// decides binding. The amount stays null when absent.
        /// </summary>
        [JsonProperty("totalOwedAmount")]
        public decimal? TotalAmountOwed { get; set; }

        [JsonProperty("eob")]
        public bool Eob { get; set; }

        /// <summary>
        /// Non-nullable, so an absent key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("dateOfService")]
        public DateTime DateOfService { get; set; }

        [JsonProperty("providerName")]
        public string ProviderName { get; set; }

        [JsonProperty("totalAmountBilled")]
        public decimal? TotalAmountBilled { get; set; }

        [JsonProperty("totalAmountPaid")]
        public decimal? TotalAmountPaid { get; set; }

        [JsonProperty("eobLink")]
        public string EobLink { get; set; }

    }

    public class ClaimDetailDto : BaseDto<ClaimDetail> { }

}
