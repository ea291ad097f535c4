/*
 * Checks the helpers that turn HTTP replies and exceptions into DTOs, plus the accumulator lookup
 * and the version comparison, with no page involved. Each test builds its input in memory (a
 * response message, an exception or a model) and asserts on the resulting response code, message
 * or payload. Evaluate is the shared route for the response tests: it wraps a status, a body and a
 * media type in an HttpResponseMessage and passes it to EndpointResponseHelpers.EvaluateResponse
 * with new logging objects. The class holds no fields, so its tests rely on no order.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using JaldeTor.Helpers;
using JaldeTor.Models;
using Xunit;

namespace JaldeTor.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// The body goes in as UTF-8 StringContent, so the media type argument is the content type
        /// the helper sees. The default makes every caller a JSON reply unless it passes another
        /// type.
        /// </summary>
        private static Task<TDto> Evaluate<TDto, TPayload>(HttpStatusCode status, string body, string mediaType = "application/json")
            where TDto : BaseDto<TPayload>, new() where TPayload : new()
        {
            var response = new HttpResponseMessage(status) { Content = new StringContent(body, Encoding.UTF8, mediaType) };
            return EndpointResponseHelpers.EvaluateResponse<TDto, TPayload>(response, "https://api.example/x", new Logging(), new LoggingEventArgs());
        }

        /// <summary>
        /// Each row pairs an HTTP status with the code the helper gives it, and the body is empty
        /// so only the status decides: 401 maps to Unauthorized, 409 to BadRequest and 501 to
        /// ServerError.
        /// </summary>
        [Theory]
        [InlineData(HttpStatusCode.Unauthorized, DataStoreResponseCode.Unauthorized)]
        [InlineData(HttpStatusCode.Conflict, DataStoreResponseCode.BadRequest)]
        [InlineData(HttpStatusCode.NotImplemented, DataStoreResponseCode.ServerError)]
        public async Task EvaluateResponseMapsTheStatus(HttpStatusCode status, DataStoreResponseCode expected)
        {
            var dto = await Evaluate<SubmitDTO, bool>(status, "");
            Assert.Equal(expected, dto.ResponseCode);
        }

        [Fact]
        public async Task EvaluateResponseReadsBareAndWrappedJson()
        {
            // A 200 body with no wrapper is read straight into the payload, with the camel-case
            // key sessionToken landing in SessionToken.
            var bare = await Evaluate<AuthnResponseDto, AuthnResponse>(HttpStatusCode.OK, "{\"sessionToken\":\"abc\"}");
            Assert.Equal("abc", bare.Payload.SessionToken);

            // A wrapped body is still read on a 400, and GetApiErrors joins each error as code,
            // colon and description, giving "E1: bad plan".
            var wrapped = await Evaluate<SubmitDTO, bool>(HttpStatusCode.BadRequest,
                "{\"payload\":false,\"apiErrors\":[{\"code\":\"E1\",\"description\":\"bad plan\"}]}");
            Assert.Equal(DataStoreResponseCode.BadRequest, wrapped.ResponseCode);
            Assert.Equal("E1: bad plan", HelperUtils.GetApiErrors(wrapped.ApiErrors));
        }

        [Fact]
        public async Task EvaluateResponseRecognisesAFirewallReplyAndLeavesPdfUnparsed()
        {
            // A 403 whose body has the message, reference and client IP keys comes back as
            // WafError rather than a plain status mapping. ResponseMessage keeps enough of the
            // body for the formatter's message to include the reference.
            var waf = await Evaluate<DashboardDTO, DashboardRs>(HttpStatusCode.Forbidden,
                "{\"message\":\"Request blocked\",\"reference error\":\"18.abc\",\"client IP\":\"127.0.0.1\"}");
            Assert.Equal(DataStoreResponseCode.WafError, waf.ResponseCode);
            Assert.Contains("18.abc", HelperUtils.WafMessageFormatter(waf.ResponseMessage, "t").Message);

            // The body is not JSON, yet an OK reply with a PDF media type still yields Ok, so a
            // non-JSON media type does not turn the reply into a failure code.
            var pdf = await Evaluate<EobDto, System.IO.MemoryStream>(HttpStatusCode.OK, "%PDF-1.4 not json", "application/pdf");
            Assert.Equal(DataStoreResponseCode.Ok, pdf.ResponseCode);
        }

        [Fact]
        public void AnExceptionFoldsIntoTheDtoAndATlsRejectionCountsAsCertificatePinning()
        {
            var dto = new DashboardDTO();
            new Logging().LogExceptionWithDto<DashboardDTO, DashboardRs>(new HttpRequestException("no route"), ref dto, new LoggingEventArgs(), "#Test");
            Assert.Equal((DataStoreResponseCode.Exception, "no route"), (dto.ResponseCode, dto.ResponseMessage));

            // The same dto is passed by ref again, so this call overwrites the first result. An
            // HttpRequestException whose inner AuthenticationException reports the callback's
            // certificate rejection is classed as CertPinning, not Exception.
            var rejected = new HttpRequestException("The SSL connection could not be established",
                new System.Security.Authentication.AuthenticationException("The remote certificate was rejected by the provided RemoteCertificateValidationCallback."));
            new Logging().LogExceptionWithDto<DashboardDTO, DashboardRs>(rejected, ref dto, new LoggingEventArgs(), "#Test");
            Assert.Equal(DataStoreResponseCode.CertPinning, dto.ResponseCode);
        }

        [Fact]
        public void GetAccumulatorFindsEachAccumulatorByItsTitle()
        {
            var plan = new MedicalPlan
            {
                Accumulators = AppConstants.AccumulatorHelpTxtTitle.Values.Select(t => new Accumulator { Name = t, IsVisible = true }).ToList()
            };
            // Each enum value's title is looked up by casting the value to int, so the enum order
            // and the keys of AccumulatorHelpTxtTitle must stay in step.
            foreach (AccumulatorEnums position in System.Enum.GetValues(typeof(AccumulatorEnums)))
            {
                Assert.Equal(AppConstants.AccumulatorHelpTxtTitle[(int)position], plan.GetAccumulator(position).Name);
            }
            Assert.Equal("Family In-Network Deductible", plan.GetAccumulator(AccumulatorEnums.FamilyInNetworkDeductible).Name);
            // A plan with no accumulators still returns an accumulator object, hidden, so callers
            // can read IsVisible without a null check.
            Assert.False(new MedicalPlan().GetAccumulator(AccumulatorEnums.FamilyDeductible).IsVisible);
        }

        [Theory]
        [InlineData("1.0.0", "1.0.0", true)]
        [InlineData("1.0.0", "1.2.0", false)]
        public void IsUsingLatestVersionComparesTheVersionNumbers(string installed, string latest, bool expected)
        {
            Assert.Equal(expected, new VersionInfo { InstalledVersionNumber = installed, LatestVersionNumber = latest }.IsUsingLatestVersion);
        }
    }
}
