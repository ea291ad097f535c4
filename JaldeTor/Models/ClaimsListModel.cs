/*
 * Binds a page of claims and its pagination links; ClaimsListDto binds BaseDto to ClaimsList.
 */
using Microsoft.AppCenter.Analytics;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JaldeTor.Models
{
    public class ClaimsList
    {
        [JsonProperty("value")]
        public IList<Claim> Claims { get; set; }

        [JsonProperty("paginationLink")]
        public IList<PaginationLink> PaginationLinks { get; set; }

        /// <summary>
        /// Never filled by deserialization, so it stays null until other code sets it.
        /// </summary>
        [JsonIgnore]
        public PaginationMetadata Pagination { get; set; }
    }


    public class ClaimsListDto : BaseDto<ClaimsList> { }
}
