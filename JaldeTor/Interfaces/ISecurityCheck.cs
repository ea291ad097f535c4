namespace JaldeTor.Interfaces
{
    /// <summary>
    /// Contract with one check, which reports whether the device is rooted or jailbroken.
    /// </summary>
    public interface ISecurityCheck
    {
        bool CheckRootedJailBroke();
    }
}
