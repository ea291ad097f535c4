/*
 * Binds an error body whose keys contain spaces; JsonProperty maps them because C# property names
 * cannot contain spaces.
 */
using Newtonsoft.Json;

namespace JaldeTor.Models
{
    public class SolrolixWafResponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("reference error")]
        public string ReferenceError { get; set; }

        [JsonProperty("client IP")]
        public string ClientIp { get; set; }
    }
}
