/*
 * Combines app-specific outcome codes with HTTP status codes in one enum. The custom codes take
 * the values 0 to 4, below any HTTP status.
 */
using System.Net;

namespace JaldeTor.Models
{
    public enum DataStoreResponseCode
    {
        None = 0,
        /// <summary>
        /// WafError resolves to 1.
        /// </summary>
        WafError = None + 1,
        CertPinning = 2,
        Exception = 3,
        Ok = (int)HttpStatusCode.OK,
        /// <summary>
        /// Found and Redirect both come from HttpStatusCode 302, so the two compare equal.
        /// </summary>
        Found = (int)HttpStatusCode.Found,
        Redirect = (int)HttpStatusCode.Redirect,
        BadRequest = (int)HttpStatusCode.BadRequest,
        Unauthorized = (int)HttpStatusCode.Unauthorized,
        /// <summary>
        /// Placed among the HTTP members, but its value of 4 is a custom code.
        /// </summary>
        TokensNotFound = 4,
        Forbidden = (int)HttpStatusCode.Forbidden,
        NotFound = (int)HttpStatusCode.NotFound,
        ServerError = (int)HttpStatusCode.InternalServerError,
        BadGateway = (int)HttpStatusCode.BadGateway,
        ServiceUnavailable = (int)HttpStatusCode.ServiceUnavailable,
        GatewayTimeout = (int)HttpStatusCode.GatewayTimeout
    }
}
