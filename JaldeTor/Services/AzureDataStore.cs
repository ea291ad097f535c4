/*
 * Fetches member data from a remote HTTP API: dashboard, ID cards and card details, card sharing,
 * claims, the latest app version and PDF downloads. Each public method follows the same path: it
 * builds an endpoint, stamps session and correlation IDs (and, for most methods, a bearer token)
 * onto the shared HttpClient's default headers, sends the request, and passes the response to
 * EndpointResponseHelpers.EvaluateResponse to build a DTO. Exceptions thrown inside each try are
 * not rethrown; the DTO is handed by ref to the logger, so callers inspect the DTO rather than
 * catching. Because the headers live on the one injected client, each call overwrites what the
 * previous call left there.
 */
using JaldeTor.Models;
using JaldeTor.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace JaldeTor.Services
{
    public class AzureDataStore : IDataStore
    {
        private readonly ILogging _logger;
        /// <summary>
        /// Relative endpoints resolve against this client's BaseAddress. Every call changes its
        /// default headers, so those headers are state shared by all requests.
        /// </summary>
        private readonly HttpClient _client;
        /// <summary>
        /// Prefixes the method name stored in each LoggingEventArgs, for example
        /// "AzureDataStore.GetClaims".
        /// </summary>
        private readonly string _className = "AzureDataStore";

        private const string ApiVersionPath = "api/v1.0/";
        /// <summary>
        /// Starts every method's hashtag string and the token-failure message, for example
        /// "#AzureDataStore #GetDashboard".
        /// </summary>
        private const string ClassHashTags = "#AzureDataStore";

        public AzureDataStore(HttpClient solrolixApiClient, ILogging logger)
        {
            _client = solrolixApiClient;
            _logger = logger;
        }

        /// <summary>
        /// Replaces the tracing headers on the shared client rather than adding to them, so every
        /// later request carries this call's IDs.
        /// </summary>
        private void SetSessionCorrelationIdHeaders(Guid sessionId, Guid correlationId)
        {
            // The removal is needed because HttpHeaders.Add appends; without it, a reused client
            // would send one more SessionId and CorrelationId value on each call.
            _client.DefaultRequestHeaders.Remove("SessionId");
            _client.DefaultRequestHeaders.Remove("CorrelationId");

            _client.DefaultRequestHeaders.Add("SessionId", sessionId.ToString());
            _client.DefaultRequestHeaders.Add("CorrelationId", correlationId.ToString());
        }

        /// <summary>
        /// Reads the stored token and sets it as the bearer Authorization header for later requests
        /// on the client.
        /// </summary>
        private async Task SetAccessToken(Guid sessionId, Guid correlationId)
        {
            string accessToken = await IdentityStorage.GetAccessTokenAsync();
            // A null or empty token is logged as an error, but the method carries on: the header
            // is still set with that value and the caller's request is still sent.
            if(String.IsNullOrEmpty(accessToken))
            {
                LoggingEventArgs args = new LoggingEventArgs
                {
                    Exception = new Exception("Access token retrieval failed."),
                    LogLevel = LogLevel.Error,
                    Method = nameof(SetAccessToken),
                    Message = "Access token retrieval failed. " + ClassHashTags + " #AccessTokenStorage",
                    SessionId = sessionId,
                    CorrelationId = correlationId
                };
                _logger.LogException(args);
            }
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        }

        /// <summary>
        /// Calls GetAsync on the member-info endpoint and converts the response into a
        /// DashboardDTO. It is the only method here that also logs an info entry once evaluation
        /// finishes without throwing.
        /// </summary>
        public async Task<DashboardDTO> GetDashboard(Guid sessionId, Guid correlationId)
        {
            string methodHashTags = ClassHashTags + " #GetDashboard";
            string endpointName = "api/v1.0/MemberInfo";
            // Starting from a new DTO means that a throw inside the try before the assignment
            // leaves this default object as the one passed to the logger.
            DashboardDTO dashboard = new DashboardDTO();

            // The args carry the full URL (base address plus relative endpoint) and the qualified
            // method name. The same args are used for both the success log and the failure log.
            LoggingEventArgs loggingArgs = new LoggingEventArgs($"{_client.BaseAddress}{endpointName}", sessionId, correlationId, $"{_className}.GetDashboard");
            SetSessionCorrelationIdHeaders(sessionId, correlationId);
            // The headers and the token are set before the try, so an exception from token storage
            // here reaches the caller instead of being logged into the DTO.
            await SetAccessToken(sessionId, correlationId);

            try
            {
                HttpResponseMessage response = await _client.GetAsync(endpointName);
                // The second type argument is the payload type read from the response body.
                // EvaluateResponse also receives the logger and the logging args.
                dashboard = await EndpointResponseHelpers.EvaluateResponse<DashboardDTO, DashboardRs>(
                    response, $"{_client.BaseAddress}{endpointName}", _logger, loggingArgs);
                loggingArgs.Message = "Finished retrieving Dashboard";
                _logger.LogInfo(loggingArgs);

            }
            catch (HttpRequestException rex)
            {
                // The DTO is passed by ref so the logger can update or replace it. Both catch
                // branches do the same work; only the exception type differs.
                _logger.LogExceptionWithDto<DashboardDTO, DashboardRs>(rex, ref dashboard, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<DashboardDTO, DashboardRs>(ex, ref dashboard, loggingArgs, methodHashTags);
            }
            return dashboard;
        }

        /// <summary>
        /// planId is appended to the query string without escaping, so planId "ABC" gives
        /// "api/v1.0/idCard?planId=ABC".
        /// </summary>
        public async Task<CardDTO> GetIdCards(string planId, Guid sessionId, Guid correlationId)
        {
            string methodHashTags = ClassHashTags + " #GetIdCards";
            string endpointName = "api/v1.0/idCard?planId=" + planId;
            CardDTO idCard = new CardDTO();

            LoggingEventArgs loggingArgs = new LoggingEventArgs($"{_client.BaseAddress}{endpointName}", sessionId, correlationId, $"{_className}.GetIdCards");
            SetSessionCorrelationIdHeaders(sessionId, correlationId);
            await SetAccessToken(sessionId, correlationId);

            try
            {
                HttpResponseMessage response = await _client.GetAsync(endpointName);
                idCard = await EndpointResponseHelpers.EvaluateResponse<CardDTO, CardRs>(
                    response, $"{_client.BaseAddress}{endpointName}", _logger, loggingArgs);
            }
            catch (HttpRequestException rex)
            {
                _logger.LogExceptionWithDto<CardDTO, CardRs>(rex, ref idCard, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<CardDTO, CardRs>(ex, ref idCard, loggingArgs, methodHashTags);
            }
            return idCard;
        }

        /// <summary>
        /// Same flow as GetIdCards, but against the idCard-details endpoint, and the body is read
        /// as PayloadMed.
        /// </summary>
        public async Task<CardDetailMedicalDto> GetCardDetailMedical(string planId, Guid sessionId, Guid correlationId)
        {
            string methodHashTags = ClassHashTags + " #GetCardDetailMedical";
            string endpointName = "api/v1.0/idCard-details?planId=" + planId;
            CardDetailMedicalDto cardDetails = new CardDetailMedicalDto();

            LoggingEventArgs loggingArgs = new LoggingEventArgs($"{_client.BaseAddress}{endpointName}", sessionId, correlationId, $"{_className}.GetCardDetailMedical");
            SetSessionCorrelationIdHeaders(sessionId, correlationId);
            await SetAccessToken(sessionId, correlationId);

            try
            {
                HttpResponseMessage response = await _client.GetAsync(endpointName);
                cardDetails = await EndpointResponseHelpers.EvaluateResponse<CardDetailMedicalDto, PayloadMed>(
                    response, $"{_client.BaseAddress}{endpointName}", _logger, loggingArgs);
            }
            catch (HttpRequestException rex)
            {
                _logger.LogExceptionWithDto<CardDetailMedicalDto, PayloadMed>(rex, ref cardDetails, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<CardDetailMedicalDto, PayloadMed>(ex, ref cardDetails, loggingArgs, methodHashTags);
            }
            return cardDetails;
        }

        /// <summary>
        /// Uses the same idCard-details URL as GetCardDetailMedical. The only difference is that
        /// the body is read as DentalPayload into a CardDetailDentalDto.
        /// </summary>
        public async Task<CardDetailDentalDto> GetCardDetailDental(string planId, Guid sessionId, Guid correlationId)
        {
            string methodHashTags = ClassHashTags + " #GetCardDetailDental";
            string endpointName = "api/v1.0/idCard-details?planId=" + planId;
            CardDetailDentalDto cardDetails = new CardDetailDentalDto();

            LoggingEventArgs loggingArgs = new LoggingEventArgs($"{_client.BaseAddress}{endpointName}", sessionId, correlationId, $"{_className}.GetCardDetailDental");
            SetSessionCorrelationIdHeaders(sessionId, correlationId);
            await SetAccessToken(sessionId, correlationId);

            try
            {
                HttpResponseMessage response = await _client.GetAsync(endpointName);
                cardDetails = await EndpointResponseHelpers.EvaluateResponse<CardDetailDentalDto, DentalPayload>(
                    response, $"{_client.BaseAddress}{endpointName}", _logger, loggingArgs);
            }
            catch (HttpRequestException rex)
            {
                _logger.LogExceptionWithDto<CardDetailDentalDto, DentalPayload>(rex, ref cardDetails, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<CardDetailDentalDto, DentalPayload>(ex, ref cardDetails, loggingArgs, methodHashTags);
            }
            return cardDetails;
        }

        /// <summary>
        /// Sends a PUT to the submit-idCard endpoint with the plan and a recipient (an email
        /// address or fax number). The result payload is read as a bool.
        /// </summary>
        public async Task<SubmitDTO> ShareCard(string planId, string faxOrEmail, Guid sessionId, Guid correlationId)
        {
            string methodHashTags = ClassHashTags + " #ShareCard";
            string endpointName = "api/v1.0/submit-idCard?planId=" + planId + "&emailOrFaxNumber=" + Uri.EscapeDataString(faxOrEmail ?? "");
            SubmitDTO submitResult = new SubmitDTO();

            LoggingEventArgs loggingArgs = new LoggingEventArgs($"{_client.BaseAddress}{endpointName}", sessionId, correlationId, $"{_className}.ShareCard");
            SetSessionCorrelationIdHeaders(sessionId, correlationId);
            await SetAccessToken(sessionId, correlationId);

            try
            {
                // PutAsync with null content sends a PUT request with no body.
                HttpResponseMessage response = await _client.PutAsync(endpointName, null);
                submitResult = await EndpointResponseHelpers.EvaluateResponse<SubmitDTO, bool>(
                    response, $"{_client.BaseAddress}{endpointName}", _logger, loggingArgs);
            }
            catch (HttpRequestException rex)
            {
                _logger.LogExceptionWithDto<SubmitDTO, bool>(rex, ref submitResult, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<SubmitDTO, bool>(ex, ref submitResult, loggingArgs, methodHashTags);
            }
            return submitResult;
        }

        /// <summary>
        /// Requests one page of claims. pageNumber and pageSize are placed in the query unchecked,
        /// so 2 and 20 give "api/v1.0/claims?pageNumber=2&amp;pageSize=20".
        /// </summary>
        public async Task<ClaimsListDto> GetClaims(int pageNumber, int pageSize, Guid sessionId, Guid correlationId)
        {
            string methodHashTags = ClassHashTags + " #GetClaims";
            string endpointName = "api/v1.0/claims?pageNumber=" + pageNumber + "&pageSize=" + pageSize;
            // Built with a non-null Payload and Pagination, so if this default object is returned
            // unchanged, reading its pagination does not hit null.
            ClaimsListDto claimsList = new ClaimsListDto
            {
                Payload = new ClaimsList
                {
                    Pagination = new PaginationMetadata()
                }
            };

            LoggingEventArgs loggingArgs = new LoggingEventArgs($"{_client.BaseAddress}{endpointName}", sessionId, correlationId, $"{_className}.GetClaims");
            SetSessionCorrelationIdHeaders(sessionId, correlationId);
            await SetAccessToken(sessionId, correlationId);

            try
            {
                HttpResponseMessage response = await _client.GetAsync(endpointName);
                claimsList = await EndpointResponseHelpers.EvaluateResponse<ClaimsListDto, ClaimsList>(
                    response, $"{_client.BaseAddress}{endpointName}", _logger, loggingArgs);

                // Fills in empty pagination metadata when the response had none. If Payload itself
                // is null, this line throws and the general catch logs the exception into the DTO.
                if (claimsList.Payload.Pagination == null)
                {
                    claimsList.Payload.Pagination = new PaginationMetadata();
                }
            }
            catch (HttpRequestException rex)
            {
                _logger.LogExceptionWithDto<ClaimsListDto, ClaimsList>(rex, ref claimsList, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<ClaimsListDto, ClaimsList>(ex, ref claimsList, loggingArgs, methodHashTags);
            }
            return claimsList;
        }

        /// <summary>
        /// claimNumber is used as a path segment as it stands, so "123" gives
        /// "api/v1.0/claims/123".
        /// </summary>
        public async Task<ClaimDetailDto> GetClaimDetail(string claimNumber, Guid sessionId, Guid correlationId)
        {
            string methodHashTags = ClassHashTags + " #GetClaimDetail";
            string endpointName = "api/v1.0/claims/" + claimNumber;
            ClaimDetailDto claimDetail = new ClaimDetailDto();

            LoggingEventArgs loggingArgs = new LoggingEventArgs($"{_client.BaseAddress}{endpointName}", sessionId, correlationId, $"{_className}.GetClaimDetail");
            SetSessionCorrelationIdHeaders(sessionId, correlationId);
            await SetAccessToken(sessionId, correlationId);

            try
            {
                HttpResponseMessage response = await _client.GetAsync(endpointName);
                claimDetail = await EndpointResponseHelpers.EvaluateResponse<ClaimDetailDto, ClaimDetail>(
                    response, $"{_client.BaseAddress}{endpointName}", _logger, loggingArgs);

            }
            catch (HttpRequestException rex)
            {
                _logger.LogExceptionWithDto<ClaimDetailDto, ClaimDetail>(rex, ref claimDetail, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<ClaimDetailDto, ClaimDetail>(ex, ref claimDetail, loggingArgs, methodHashTags);
            }
            return claimDetail;
        }

        /// <summary>
        /// Asks the server for version information for the installed version and the device
        /// platform, then writes the running app's version into the result.
        /// </summary>
        public async Task<VersionInfoDto> GetCurrentAppVersion(string installedVersion, Guid sessionId, Guid correlationId)
        {
            string methodHashTags = ClassHashTags + " #GetCurrentAppVersion";
            var platform = DeviceInfo.Platform;

            VersionInfoDto versionInfDto = new VersionInfoDto();
            // Unlike the other endpoints, this path has no "v1.0" segment. The platform is placed
            // in the path through its string form.
            string endpointName = $"api/GetAppVersion/{installedVersion}/{platform}";

            LoggingEventArgs loggingArgs = new LoggingEventArgs($"{_client.BaseAddress}{endpointName}", sessionId, correlationId, $"{_className}.GetCurrentAppVersion");
            // No access token is fetched here, so the Authorization header is whatever an earlier
            // call left on the shared client, if any.
            SetSessionCorrelationIdHeaders(sessionId, correlationId);

            try
            {
                HttpResponseMessage response = await _client.GetAsync(endpointName);
                versionInfDto = await EndpointResponseHelpers.EvaluateResponse<VersionInfoDto, VersionInfo>(
                    response, $"{_client.BaseAddress}{endpointName}", _logger, loggingArgs);
            }
            catch (HttpRequestException rex)
            {
                _logger.LogExceptionWithDto<VersionInfoDto, VersionInfo>(rex, ref versionInfDto, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<VersionInfoDto, VersionInfo>(ex, ref versionInfDto, loggingArgs, methodHashTags);
            }

            // Runs after the try/catch, so any result that is not Ok, whether a failed response or
            // a caught exception, has its latest version set to "999.999.999".
            if (versionInfDto.ResponseCode != DataStoreResponseCode.Ok)
            {
                versionInfDto.Payload.LatestVersionNumber = "999.999.999";
            }
            // The installed version in the result is always AppInfo.VersionString, not the
            // installedVersion argument sent in the URL.
            versionInfDto.Payload.InstalledVersionNumber = AppInfo.VersionString;

            return versionInfDto;
        }

        /// <summary>
        /// Downloads from an absolute URI instead of a relative endpoint. Like the version check,
        /// it sets the tracing headers but fetches no token.
        /// </summary>
        public async Task<EobDto> DownloadPdf(Uri uri, Guid sessionId, Guid correlationId)
        {
            string methodHashTags = ClassHashTags + " #DownloadPdf";
            EobDto eob = new EobDto();

            // AbsoluteUri is used only for logging; the request itself uses the Uri object. A null
            // uri throws here, before the try, so that exception reaches the caller.
            string endpointName = uri.AbsoluteUri;
            LoggingEventArgs loggingArgs = new LoggingEventArgs(endpointName, sessionId, correlationId, $"{_className}.DownloadPdf");
            SetSessionCorrelationIdHeaders(sessionId, correlationId);

            try
            {
                HttpResponseMessage response = await _client.GetAsync(uri);
                eob = await EndpointResponseHelpers.EvaluateResponse<EobDto, MemoryStream>(
                    response, endpointName ?? "", _logger, loggingArgs);

                // Only when the result is Ok is the body read as bytes and wrapped in a new
                // MemoryStream, which becomes the DTO's payload.
                if (eob.ResponseCode == DataStoreResponseCode.Ok)
                {
                    eob.Payload = new MemoryStream(await response.Content.ReadAsByteArrayAsync());
                }
            }
            catch (HttpRequestException rex)
            {
                _logger.LogExceptionWithDto<EobDto, MemoryStream>(rex, ref eob, loggingArgs, methodHashTags);
            }
            catch (Exception ex)
            {
                _logger.LogExceptionWithDto<EobDto, MemoryStream>(ex, ref eob, loggingArgs, methodHashTags);
            }
            return eob;
        }
    }
}
