/*
 * LoginRq carries the sign-in request fields, and LoginRs carries the returned token and
 * SecondTimeout; LoginDTO binds BaseDto to LoginRs.
 */
namespace JaldeTor.Models
{
    public class LoginDTO : BaseDto<LoginRs> { }

    public class LoginRq
    {
        public string UserId { get; set; }

        public string Password { get; set; }

        public string VersionNumber { get; set; }
    }

    public class LoginRs
    {
        public string Token { get; set; }

        public int SecondTimeout { get; set; }
    }
}
