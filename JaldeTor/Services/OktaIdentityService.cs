/*
 * Signs a user in against an Okta identity provider and signs them out, returning result DTOs
 * instead of throwing. LoginAsync runs four steps in a fixed order. GetMetadata fetches the
 * server's endpoints, and Authn posts the credentials plus a per-user device token to get a
 * session token. Authorize then trades that session token for a code using PKCE, and Token redeems
 * the code for access and ID tokens, which are saved to IdentityStorage. Authorize and Token share
 * _codeVerifier. LogoutAsync clears stored tokens, revokes the access token and calls the logout
 * endpoint.
 */
namespace JaldeTor.Services
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading.Tasks;
    using global::JaldeTor.Helpers;
    using global::JaldeTor.Interfaces;
    using global::JaldeTor.Models;
    using Microsoft.AspNetCore.Http;
    using Microsoft.IdentityModel.Tokens;
    using Newtonsoft.Json;
    using Xamarin.Essentials;

    /// <summary>
    /// Implementation of the Okta Identity service, enabling Xamarin.Forms
    /// to use authentication and token services offered by Okta.
    /// </summary>
    public class OktaIdentityService : IIdentityService
    {
        /// <summary>
        /// Added to every logged error message so this class's entries can be filtered; each method
        /// then adds its own tag.
        /// </summary>
        private const string ClassHashTags = "#OktaIdentityService #Okta";
        /// <summary>
        /// One client carries every request; SetHeaders rewrites its default headers, which then
        /// apply to all later requests through it.
        /// </summary>
        private readonly HttpClient _client;
        private readonly IdentityOptions _options;
        private readonly string _className = "OktaIdentityService";
        private const string ClientIdName = "client_id";
        private const string RedirectUriName = "redirect_uri";
        /// <summary>
        /// PKCE verifier written by CreateCodeChallenge during Authorize and read by Token. A later
        /// Authorize replaces it, so Token only succeeds with the code from the most recent
        /// Authorize.
        /// </summary>
        private string _codeVerifier;
        private readonly Guid _sessionId;
        /// <summary>
        /// Overwritten at the start of each LoginAsync or LogoutAsync and read by every helper's
        /// logging. Overlapping calls on one instance therefore all log whichever value was set
        /// last.
        /// </summary>
        private Guid _correlationId;
        private readonly ILogging _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="OktaIdentityService"/> class.
        /// </summary>
        /// <param name="httpClient">An instance of HttpClient.</param>
        /// <param name="options">An instance of <see cref="IdentityOptions"/>.</param>
        /// <param name="logger">An instance of <see cref="ILogging"/> for logging.</param>
        /// <param name="sessionId">A session identifier, appended to all log entries during a single app initialization.</param>
        public OktaIdentityService(HttpClient httpClient, IdentityOptions options, ILogging logger, Guid sessionId)
        {
            _client = httpClient;
            _options = options;
            _sessionId = sessionId;
            _logger = logger;
        }

        /// <inheritdoc/>
        public async Task<AuthResultDto> LoginAsync(UserCredentials userCredentials, Guid correlationId)
        {
            // Set before any helper runs, because each helper copies _correlationId into its
            // LoggingEventArgs.
            _correlationId = correlationId;
            var authResult = new AuthResultDto();

            // Runs before the first request so the metadata, authn, authorize and token requests
            // all carry the Host, Accept and no-cache defaults.
            SetHeaders();

            // GetMetadata
            var authServerMetadata = await GetMetadata();

            // A failing step has its code and message copied into the result and returns at once;
            // no later step runs.
            if (authServerMetadata.ResponseCode != DataStoreResponseCode.Ok)
            {
                authResult.ResponseMessage = authServerMetadata.ResponseMessage;
                authResult.ResponseCode = authServerMetadata.ResponseCode;
                return authResult;
            }

            // AuthN
            var authnResponse = await Authn(userCredentials);

            if (authnResponse.ResponseCode != DataStoreResponseCode.Ok)
            {
                authResult.ResponseMessage = authnResponse.ResponseMessage;
                authResult.ResponseCode = authnResponse.ResponseCode;
                return authResult;
            }

            // Credentials are saved as soon as Okta accepts them, before authorization and the
            // token exchange, so they stay stored even if a later step fails.
            await IdentityStorage.SetUserCredentialsAsync(userCredentials);

            // Authorize
            var authorizationResponse =
                await Authorize(authServerMetadata.Payload.AuthorizationEndpoint, authnResponse.Payload.SessionToken);

            // Only a Found (redirect) response carries the authorization code; any other code ends
            // the login here.
            if (authorizationResponse.ResponseCode != DataStoreResponseCode.Found &&
                authorizationResponse.ResponseCode != DataStoreResponseCode.Found)
            {
                authResult.ResponseMessage = authorizationResponse.ResponseMessage;
                authResult.ResponseCode = authorizationResponse.ResponseCode;
                return authResult;
            }

            // Token
            authResult = await Token(authServerMetadata.Payload.TokenEndpoint, authorizationResponse.Payload.AuthCode);

            // AuthSuccess is true only when the token endpoint answered Ok, so tokens are stored
            // only in that case.
            if (authResult.Payload.AuthSuccess)
            {
                // Store the access token and id token
                await IdentityStorage.SetAccessTokenAsync(authResult.Payload.AccessToken);
                await IdentityStorage.SetIdTokenAsync(authResult.Payload.IdToken);
            }

            return authResult;
        }

        /// <inheritdoc/>
        public async Task<LogoutResultDto> LogoutAsync(Guid correlationId)
        {
            _correlationId = correlationId;

            string methodHashTags = $"{ClassHashTags} #LogoutAsync";
            var logoutEndpointName = string.Empty;
            var logoutResultDto = new LogoutResultDto();

            var loggingArgs = new LoggingEventArgs(logoutEndpointName, _sessionId, _correlationId, _className + ".LogoutAsync");

            // Retrieve and remove tokens from local storage
            var accessToken = await IdentityStorage.GetAccessTokenAsync();
            var idToken = await IdentityStorage.GetIdTokenAsync();

            // Tokens are removed right after being read, before any check or network call. Local
            // sign-out therefore happens even when revocation or logout fails afterwards.
            IdentityStorage.RemoveTokens();

            // Check for missing tokens
            if (string.IsNullOrEmpty(accessToken) || string.IsNullOrEmpty(idToken))
            {
                // If either token is missing, the logout ends here without contacting the server
                // and reports TokensNotFound.
                logoutResultDto.ResponseCode = DataStoreResponseCode.TokensNotFound;
                logoutResultDto.ResponseMessage = "Logout could not be completed. There was a problem retrieving a token from local storage.";
                loggingArgs.Message = $"{logoutResultDto.ResponseMessage} {ClassHashTags} {methodHashTags}";
                _logger.LogError(loggingArgs);

                return logoutResultDto;
            }

            // Get the most current auth server metadata
            SetHeaders();
            // Metadata is fetched again on every logout, so the revoke and logout endpoints come
            // from the server's current document.
            var authServerMetadata = await GetMetadata();

            if (authServerMetadata.ResponseCode != DataStoreResponseCode.Ok)
            {
                logoutResultDto.ResponseMessage = authServerMetadata.ResponseMessage;
                loggingArgs.Message = $"{logoutResultDto.ResponseMessage} {ClassHashTags} {methodHashTags}";
                _logger.LogError(loggingArgs);

                return logoutResultDto;
            }

            // Get query params for revoke endpoint
            var queryParamsRevoke = new Dictionary<string, string>
            {
                { ClientIdName, _options.ClientId },
            };

            // QueryString.Create URL-encodes each pair and prefixes '?'. With client id abc it
            // yields "?client_id=abc", which is appended directly to the revoke endpoint below.
            var queryStringRevoke = QueryString.Create(queryParamsRevoke);

            // Get body params for revoke endpoint.
            // These are only used for the revoke request below.
            var bodyParamsRevoke = new Dictionary<string, string>
            {
                { "token", accessToken },
                { "token_type_hint", "access_token" },
            };

            // Get query params for logout endpoint
            var queryParamsLogout = new Dictionary<string, string>
            {
                { "id_token_hint", idToken },
            };

            // The ID token is sent as id_token_hint on the logout GET, encoded into the same
            // '?key=value' form.
            var queryStringLogout = QueryString.Create(queryParamsLogout);

            try
            {
                // So far Okta does not include a logout URL in its .well-known identitiy provider metadata.
                // This means we must revoke the token first, then send an additional GET request to the logout endpoint.

                // Revoke tokens first, as the user is still authenticated
                var revokeUri = new Uri($"{authServerMetadata.Payload.RevokeEndpoint}{queryStringRevoke}");

                // Revocation is a form-encoded POST: the access token and its type hint go in the
                // body, the client id in the query string.
                var revokeRequest = new HttpRequestMessage(HttpMethod.Post, revokeUri)
                {
                    Content = new FormUrlEncodedContent(bodyParamsRevoke),
                };

                revokeRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                var revokeResponse = await _client.SendAsync(revokeRequest);

                // Call logout AFTER revoke
                var uriLogout = new Uri($"{authServerMetadata.Payload.LogoutEndpoint}{queryStringLogout}");
                // The full logout URI, ID token included, becomes the endpoint name handed to
                // EvaluateResponse.
                logoutEndpointName = uriLogout.AbsoluteUri;

                var logoutResponse = await _client.GetAsync(uriLogout);

                logoutResultDto = await EndpointResponseHelpers.EvaluateResponse<LogoutResultDto, LogoutResult>(logoutResponse, logoutEndpointName, _logger, loggingArgs);
            }
            catch (HttpRequestException rex)
            {
                // Network failures and all other exceptions both go to LogExceptionWithDto, which
                // gets the DTO by ref and may replace it; neither catch rethrows.
                _logger.LogExceptionWithDto<LogoutResultDto, LogoutResult>(rex, ref logoutResultDto, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<LogoutResultDto, LogoutResult>(ex, ref logoutResultDto, loggingArgs, methodHashTags);
            }

            return logoutResultDto;
        }

        private async Task<AuthResultDto> Token(string tokenEndPoint, string authCode)
        {
            string methodHashTags = $"{ClassHashTags} #Token";
            string endpointName = tokenEndPoint;
            var authResultDto = new AuthResultDto();

            var loggingArgs = new LoggingEventArgs(endpointName, _sessionId, _correlationId, _className + ".Token");

            // Get request body
            var bodyParams = new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { ClientIdName, _options.ClientId },
                { RedirectUriName, _options.RedirectUri },
                { "code", authCode },
                { "code_verifier", _codeVerifier },
            };

            // The code is paired with _codeVerifier from the Authorize that produced it. The
            // server hashes the verifier and compares it with that call's code_challenge, so a
            // verifier from a different Authorize makes the exchange fail. The redirect_uri
            // matches because both calls read _options.RedirectUri.
            try
            {
                var tokenRequest = new HttpRequestMessage(HttpMethod.Post, tokenEndPoint)
                {
                    Content = new FormUrlEncodedContent(bodyParams),
                };
                tokenRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                var response = await _client.SendAsync(tokenRequest);

                authResultDto = await EndpointResponseHelpers.EvaluateResponse<AuthResultDto, AuthResult>(response, endpointName, _logger, loggingArgs);
                // LoginAsync reads this flag before storing any tokens.
                authResultDto.Payload.AuthSuccess = authResultDto.ResponseCode == DataStoreResponseCode.Ok;
            }
            catch (HttpRequestException rex)
            {
                _logger.LogExceptionWithDto<AuthResultDto, AuthResult>(rex, ref authResultDto, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<AuthResultDto, AuthResult>(ex, ref authResultDto, loggingArgs, methodHashTags);
            }

            return authResultDto;
        }

        private async Task<AuthorizeResponseDto> Authorize(string authorizationEndpoint, string sessionToken)
        {
            string methodHashTags = $"{ClassHashTags} #Authorize";
            string endpointName = authorizationEndpoint;
            var authorizeDto = new AuthorizeResponseDto();

            var loggingArgs = new LoggingEventArgs(endpointName, _sessionId, _correlationId, _className + ".Authorize");

            // State and nonce are fresh random 64-character hex strings on each call.
            var state = CreateCryptoGuid();
            var nonce = CreateCryptoGuid();
            // Also sets _codeVerifier as a side effect, which the following Token call needs.
            var codeChallenge = CreateCodeChallenge();

            // Get query params
            var queryParams = new Dictionary<string, string>
            {
                { ClientIdName, _options.ClientId },
                { "response_type", "code" },
                { "response_mode", "query" },
                { "scope", "openid" },
                { RedirectUriName, _options.RedirectUri },
                { "state", state },
                { "nonce", nonce },
                { "code_challenge_method", "S256" },
                { "code_challenge", codeChallenge },
                { "sessionToken", sessionToken },
                { "prompt", "none" },
            };

            // With prompt=none and the session token from Authn, the server answers with a
            // redirect rather than a login page; response_mode=query puts the code in that
            // redirect's query string.
            try
            {
                var queryString = QueryString.Create(queryParams);
                var uri = new Uri($"{authorizationEndpoint}{queryString}");

                // This needs the redirect response itself. If the client followed redirects
                // automatically, no Found code or Location header would reach this method.
                var response = await _client.GetAsync(uri);

                authorizeDto = await EndpointResponseHelpers.EvaluateResponse<AuthorizeResponseDto, AuthorizeResponse>(response, endpointName, _logger, loggingArgs);

                if (authorizeDto.ResponseCode == DataStoreResponseCode.Found ||
                    authorizeDto.ResponseCode == DataStoreResponseCode.Found)
                {
                    // Parse redirect URI
                    var location = response.Headers.Location;
                    // A missing or relative Location header throws here and is caught below; a
                    // redirect without a code parameter leaves AuthCode null.
                    var redirectQueryParams = System.Web.HttpUtility.ParseQueryString(location.Query);

                    // Assign auth code
                    authorizeDto.Payload.AuthCode = redirectQueryParams["code"];
                }
            }
            catch (HttpRequestException rex)
            {
                _logger.LogExceptionWithDto<AuthorizeResponseDto, AuthorizeResponse>(rex, ref authorizeDto, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<AuthorizeResponseDto, AuthorizeResponse>(ex, ref authorizeDto, loggingArgs, methodHashTags);
            }

            return authorizeDto;
        }

        /// <summary>
        /// Creates an SHA256 code challenge, encoding it into a raw URL encoded string (no padding, no plus signs, no slashes).
        /// </summary>
        /// <returns>An SHA 256 code challenge.</returns>
        private string CreateCodeChallenge()
        {
            // Generate our code verifier
            _codeVerifier = CreateCryptoGuid();

            // Example: the 64-character verifier hashes to 32 bytes. Their Base64 form is 44
            // characters with one '=' pad. Base64UrlEncoder drops the pad and replaces '+' and '/'
            // with '-' and '_', giving 43 characters.
            using (var sha256 = SHA256.Create())
            {
                // Convert the code verifier to bytes and compute the hash
                var challengeBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(_codeVerifier));

                // Base 64 encode the bytes using a helper class to get a URL encoded,
                // string with minimal length since we are using it in a query string.
                var codeChallenge = Base64UrlEncoder.Encode(challengeBytes);

                return codeChallenge;
            }
        }

        /// <summary>
        /// Creates a crypto-random 32 byte sequence encoded as a hex string.
        /// Useful for creating a random Guid in order to prevent CSRF.
        /// </summary>
        /// <returns>A random string.</returns>
        private static string CreateCryptoGuid()
        {
            var builder = new StringBuilder();

            // Using Crypto RNG
            using (var rng = RandomNumberGenerator.Create())
            {
                // Two 16-byte blocks are each formatted with Guid format N as 32 lowercase hex
                // digits without hyphens. Together they give 64 characters holding all 32 random
                // bytes; formatting reorders some bytes but drops none.
                for (int i = 0; i < 2; i++)
                {
                    // Each iteration creates a 16 byte segment
                    var randomBytes = new byte[16];
                    rng.GetBytes(randomBytes);
                    builder.Append(new Guid(randomBytes).ToString("N"));
                }

                // The Nonce and code_challenge (code_verifier) use alpha characters,
                // digits, hyphens, under scores, periods and tildes. This subset is
                // 'URL safe' and meets the minimum criteria by not containing any
                // characters needing URL encoding for the authorize and token endpoints.
                return builder.ToString();
            }
        }

        private async Task<AuthnResponseDto> Authn(UserCredentials userCredentials)
        {
            string methodHashTags = $"{ClassHashTags} #Authn";
            string endpointName = $"{"https://"}{_options.IdpDomain}{"/api/v1/authn"}";
            var authnDto = new AuthnResponseDto();

            var loggingArgs = new LoggingEventArgs(endpointName, _sessionId, _correlationId, _className + ".Authn");

            // The device token lookup is inside the try, so a secure-storage failure is handled by
            // the same catch blocks as a network error.
            try
            {
                // JSON body
                var deviceToken = await GetDeviceToken(userCredentials.UserName);

                var options = new AuthnOptions
                {
                    MultiOptionalFactorEnroll = false,
                    WarnBeforePasswordExpired = false,
                };

                // The device token is sent as Context, so repeated logins from this install
                // present the same value for the same user.
                var requestBody = new AuthnRequestBody
                {
                    Context = deviceToken,
                    Password = userCredentials.Password,
                    UserName = userCredentials.UserName,
                    Options = options,
                };

                var jsonBody = JsonConvert.SerializeObject(requestBody);

                var request = new HttpRequestMessage(HttpMethod.Post, endpointName)
                {
                    Content = new StringContent(jsonBody),
                };

                // Set explicitly because StringContent otherwise labels the body text/plain.
                request.Content.Headers.ContentType = new MediaTypeHeaderValue(_options.ApplicationJson);

                var response = await _client.SendAsync(request);

                // On success the payload holds the session token that LoginAsync passes to
                // Authorize.
                authnDto = await EndpointResponseHelpers.EvaluateResponse<AuthnResponseDto, AuthnResponse>(response, endpointName, _logger, loggingArgs);
            }
            catch (HttpRequestException rex)
            {
                _logger.LogExceptionWithDto<AuthnResponseDto, AuthnResponse>(rex, ref authnDto, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<AuthnResponseDto, AuthnResponse>(ex, ref authnDto, loggingArgs, methodHashTags);
            }

            return authnDto;
        }

        private async Task<AuthnDeviceToken> GetDeviceToken(string userName)
        {
            // Keyed by user name, so each account on the device gets its own token.
            var deviceTokenKey = $"{"DeviceToken."}{userName}";
            var deviceTokenValue = await SecureStorage.GetAsync(deviceTokenKey);

            // Null, empty or whitespace values count as absent. A new value from
            // HelperUtils.GetRandomString(32) is then stored so later logins reuse it.
            if (string.IsNullOrWhiteSpace(deviceTokenValue))
            {
                deviceTokenValue = HelperUtils.GetRandomString(32);

                await SecureStorage.SetAsync(deviceTokenKey, deviceTokenValue);
            }

            return new AuthnDeviceToken { DeviceToken = deviceTokenValue };
        }

        private async Task<AuthServerMetadataDto> GetMetadata()
        {
            string methodHashTags = $"{ClassHashTags} #GetMetadata";
            string endpointName = $"{"https://"}{_options.IdpDomain}{"/oauth2/"}{_options.AuthServerId}{"/"}{_options.IdpMetadata}";
            var metadataDto = new AuthServerMetadataDto();

            var loggingArgs = new LoggingEventArgs(endpointName, _sessionId, _correlationId, _className + ".GetMetadata");

            try
            {
                var request = new HttpRequestMessage(HttpMethod.Get, endpointName);
                var response = await _client.SendAsync(request);

                // The payload supplies the authorization, token, revoke and logout endpoints used
                // by LoginAsync and LogoutAsync.
                metadataDto = await EndpointResponseHelpers.EvaluateResponse<AuthServerMetadataDto, AuthServerMetadata>(response, endpointName, _logger, loggingArgs);
            }
            catch (HttpRequestException rex)
            {
                _logger.LogExceptionWithDto<AuthServerMetadataDto, AuthServerMetadata>(rex, ref metadataDto, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<AuthServerMetadataDto, AuthServerMetadata>(ex, ref metadataDto, loggingArgs, methodHashTags);
            }

            return metadataDto;
        }

        private void SetHeaders()
        {
            // Clear existing headers
            _client.DefaultRequestHeaders.Clear();

            // Every request through this client is sent with the identity provider's domain as its
            // Host header.
            _client.DefaultRequestHeaders.Host = _options.IdpDomain;

            // no-cache asks caches not to serve stored copies, so metadata and token replies come
            // from the server.
            _client.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue { NoCache = true };

            // Accept.Add appends to the collection, so without the Clear above each login or
            // logout would stack another Accept entry.
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(_options.ApplicationJson));
        }
    }
}
