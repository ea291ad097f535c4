/*
 * Two boolean flags, multiOptionalFactorEnroll and warnBeforePasswordExpired, serialized as the
 * request's options object.
 */
using Newtonsoft.Json;

namespace JaldeTor.Models {
    public class AuthnOptions {
        [JsonProperty("multiOptionalFactorEnroll")]
        public bool MultiOptionalFactorEnroll { get; set; }

        [JsonProperty("warnBeforePasswordExpired")]
        public bool WarnBeforePasswordExpired { get; set; }
    }
}
