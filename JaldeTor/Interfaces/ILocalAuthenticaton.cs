/*
 * Contract for biometric sign-in, sensor identification and the last error text.
 */
namespace JaldeTor.Interfaces
{
    public interface ILocalAuthenticaton
    {
        bool AuthenticateMe();

        string IdentifyBiometry();

        string GetError();
    }
}
