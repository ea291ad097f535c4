/*
 * Contract with one method, which opens the device settings screen.
 */
namespace JaldeTor.Interfaces
{
    public interface IOpenSettings
    {
        void OpenSettings();
    }
}
