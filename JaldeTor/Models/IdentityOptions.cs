/*
 * Identity-related settings held as plain strings; nothing here validates them or sets defaults,
 * so each stays null until assigned.
 */
namespace JaldeTor.Models
{
    public class IdentityOptions
    {
        public string IdpDomain { get; set; }
        public string CacheControl { get; set; }
        public string ApplicationJson { get; set; }
        public string IdpMetadata { get; set; }
        public string AuthServerId { get; set; }
        public string ClientId { get; set; }
        public string RedirectUri { get; set; }
    }
}
