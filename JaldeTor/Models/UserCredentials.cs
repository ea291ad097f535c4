namespace JaldeTor.Models
{
    /// <summary>
    /// The e-mail and password a member signs in with.
    /// </summary>
    public class UserCredentials
    {
        public UserCredentials(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
