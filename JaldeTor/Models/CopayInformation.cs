/*
 * Holds copay rows and their disclaimer; NullValueHandling.Ignore skips null values when reading
 * and omits them when writing.
 */
using Newtonsoft.Json;

namespace JaldeTor.Models
{
    public class CopayInformation
    {
        [JsonProperty("copays", NullValueHandling = NullValueHandling.Ignore)]
        public Copay[] Copays { get; set; }

        [JsonProperty("disclaimerCopay", NullValueHandling = NullValueHandling.Ignore)]
        public string DisclaimerCopay { get; set; }
    }
}
