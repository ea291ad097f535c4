/*
 * Distinguishes medical from dental claims, with implicit values of 0 and 1.
 */
namespace JaldeTor.Models
{
    public enum ClaimType
    {
        Medical,
        Dental
    }
}
