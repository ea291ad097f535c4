using System.Net;

namespace JaldeTor.Models
{
    /**
     * Model Class for Logout Result
     */
    public class LogoutResult
    {
        public string Location { get; set; }

        /// <summary>
        /// The HTTP status of the logout call; Location holds the redirect target, if any.
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }

        public string ErrorMessage { get; set; }
    }

    // Custom DTO Wrappers
    public class LogoutResultDto : BaseDto<LogoutResult> { }
}
