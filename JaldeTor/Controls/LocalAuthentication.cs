/*
 * Declares an empty class whose only member is a constructor that does nothing.
 */
namespace JaldeTor.Controls
{
    public class LocalAuthentication
    {
        public LocalAuthentication()
        {
        }
    }
}
