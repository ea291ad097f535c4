/*
 * One link entry with href, rel and method strings; ClaimsList holds a list of these.
 */
using Newtonsoft.Json;

namespace JaldeTor.Models
{
    public class PaginationLink
    {
        [JsonProperty("href")]
        public string Href { get; set; }

        [JsonProperty("rel")]
        public string Rel { get; set; }

        [JsonProperty("method")]
        public string Method { get; set; }
    }
}
