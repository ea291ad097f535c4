/*
 * Decides whether an HTTPS server certificate is accepted, using a signature that matches
 * HttpClientHandler.ServerCertificateCustomValidationCallback. A null certificate, an empty
 * subject name or an empty public key is reported to App Center Crashes and rejected. One case is
 * pinned: a certificate whose common name is exactly CN=*.memberportal.example, while
 * App.CertPinningWarningHasShown is false. That certificate is accepted only if its Base64 public
 * key is in TlsKeys. Every other certificate is accepted only when the platform reports no SSL
 * policy errors.
 */
namespace JaldeTor.Security
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using Microsoft.AppCenter.Crashes;

    public static class SslValidator
    {
        /// <summary>The X509 certificate public keys formatted as base-64 encoded strings.</summary>
        private static readonly List<string> TlsKeys = @"MIIBCgKCAQEAtUtbVgfnbrTRwpnmIlXv Yq0E8wTL4DHQCnK0ANmtSnUMA+jxreInAbmkWG3jKVRcN/GyJe2u5C/odtH5N7Xo Pst+mS894pWLH5grj5Y7FjEXjqdWKzAOAWdVQn6fMIyoxiM0gC1GtPq3ZNfWk+h/ L01K5p1yf9wvH/haS0ME8yjPyy9ObZvYd1xnP6Pcm6TYDeZ/syjYma0QEZL26pvj wlrLLaRnHLhk/Bi9551wOLtA85PAgdHARh0bVcrtZQYHAmMVQZHWEJKa7SDNux1L fQK/izdD7yFOxN9Xqq31KugnFETMvsN9Jw1hg8Zi6rpTDzgQeAXNbrFkJDxYD2dH LwIDAQAB,MIIBCgKCAQEArrOvDKXhq8kz+7vIJyuG vJ92PP1AarpRZBAdShmxplUM/Po+oeLFQjvkPcsw/7Bn8KwtYA+89WiDCwO1SFiv KtVORMQyFnK74UPYRPt0Lcz4izneteC90tz0kLVb3fOSxBxHckZ6Gy5jf8r9FVaJ 1yPS2PaGgkTCq2ptT/m4AaQWCDO1+W1PxUDX3LjgK+Pzvw3rqjtEDPzqfAKd8xOA wrZFLgStCeoS3md9EvtIQw1DOFQiyW5VRq/U+vuyJURP/YmgXzqtzDv90ahuCRfu xgs+WWJpXe1hJtpduRXViXCozBzQudk56hr/m//8I9YiY4PhKDG3sJrLcm+M4zdn mwIDAQAB"
                .Replace(" ", "").Split(Convert.ToChar(",")).ToList();

        public static bool OnValidateCertificate(HttpRequestMessage message, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors sslErrors)
        {
            if (certificate == null)
            {
                // Returning false rejects the connection; each rejection path first reports to
                // Crashes.TrackError, tagged with the method name.
                Crashes.TrackError(new ArgumentNullException(nameof(certificate), "X509 certificate missing."), new Dictionary<string, string> { { "MethodName", "OnValidateCertificate" } });
                return false;
            }

            if (string.IsNullOrEmpty(certificate.SubjectName.Name))
            {
                Crashes.TrackError(new InvalidOperationException("The X509 certificate is missing the SubjectName.Name value."), new Dictionary<string, string>
                { { "MethodName", "OnValidateCertificate" } });
                return false;
            }

            // The subject is split at commas and the first part starting with CN= is kept. For
            // example, "CN=a.example, O=Org" yields "CN=a.example" and " O=Org". orgName is null
            // when no part starts that way.
            var orgName = certificate.SubjectName.Name.Split(Convert.ToChar(",")).ToList().Find(n => n.StartsWith("CN="));

            var publicKey = certificate.GetPublicKey();
            if (publicKey.Length == 0)
            {
                Crashes.TrackError(new InvalidOperationException("The X509 certificate is missing public key."),
                    new Dictionary<string, string>
                    {
                        { "MethodName", "OnValidateCertificate" },
                        { "OrgName", orgName },
                    });
                return false;
            }

            // TlsKeys is matched exactly and case-sensitively against this string. Its literal has
            // spaces removed and is split at the comma into one entry per key, so any added entry
            // must be the Base64 of the same GetPublicKey bytes.
            var publicKeyBase64String = Convert.ToBase64String(publicKey);

            // A null orgName or any other common name takes this branch, so pinning applies to
            // that single exact name only.
            if (App.CertPinningWarningHasShown || orgName != "CN=*.memberportal.example")
            {
                return sslErrors == SslPolicyErrors.None;
            }
            else
            {
                // Return true if the server certificate is one that is expected.
                // Otherwise False will kill the connection to the server.
                var result = TlsKeys.Contains(publicKeyBase64String);

                if (!result)
                {
                    // The unmatched key goes into the report so the logged value can be compared
                    // with the TlsKeys entries.
                    Crashes.TrackError(new Exception("The X509 certificate public key did not match any known public key."),
                        new Dictionary<string, string>
                        {
                            { "MethodName", "OnValidateCertificate" },
                            { "OrgName", orgName },
                            { "PublicKey", publicKeyBase64String },
                        });
                }

                return result;
            }
        }
    }
}
