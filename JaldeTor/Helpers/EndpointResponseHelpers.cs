/*
 * Builds the response DTO in a fixed order. The status is mapped first, and the body is read as
 * text unless the payload is binary. A firewall reply then replaces the code and message;
 * otherwise the JSON body is merged into the DTO. Non-success responses other than 302 Found are
 * then logged with the DTO's message.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using JaldeTor.Models;
using Newtonsoft.Json;

namespace JaldeTor.Helpers
{
    /// <summary>
    /// Turns an HTTP response into the app's DTO: the status becomes the response code, a JSON body
    /// (bare payload or wrapped with apiErrors) the payload and errors, and a firewall reply WafError.
    /// </summary>
    public static class EndpointResponseHelpers
    {
        public static async Task<TDto> EvaluateResponse<TDto, TPayload>(HttpResponseMessage response, string url, ILogging logger, LoggingEventArgs loggingArgs)
            where TDto : BaseDto<TPayload>, new()
            where TPayload : new()
        {
            var dto = new TDto { ResponseCode = MapStatus(response.StatusCode) };
            // Binary bodies (a MemoryStream payload or a PDF) are left unread here, so neither the
            // firewall check nor JSON parsing sees them.
            var isBinary = typeof(TPayload) == typeof(MemoryStream) || response.Content?.Headers.ContentType?.MediaType == "application/pdf";
            var body = response.Content == null || isBinary ? string.Empty : await response.Content.ReadAsStringAsync();

            if (IsWafReply(body))
            {
                dto.ResponseCode = DataStoreResponseCode.WafError;
                dto.ResponseMessage = body;
            }
            else
            {
                dto.ResponseMessage = $"{(int)response.StatusCode} {response.ReasonPhrase} {url}";
                if (!string.IsNullOrWhiteSpace(body))
                {
                    try
                    {
                        dto.DeserializeJson<TDto>(body);
                    }
                    catch (JsonException ex)
                    {
                        // Bad JSON on a success status propagates to the caller; on an error
                        // status it is kept on loggingArgs and reported by the error log below.
                        if (response.IsSuccessStatusCode)
                        {
                            throw;
                        }
                        loggingArgs.Exception = ex;
                    }
                }
            }

            if (!response.IsSuccessStatusCode && response.StatusCode != HttpStatusCode.Found)
            {
                loggingArgs.Message = dto.ResponseMessage;
                logger.LogError(loggingArgs);
            }

            return dto;
        }

        private static DataStoreResponseCode MapStatus(HttpStatusCode status)
        {
            var code = (int)status;
            // A defined code is used as it is; otherwise the range decides. With no matching
            // member, 204 maps to Ok, 418 to BadRequest and 503 to ServerError. Values under 100
            // are never taken directly.
            if (Enum.IsDefined(typeof(DataStoreResponseCode), code) && code >= 100)
            {
                return (DataStoreResponseCode)code;
            }
            if (code >= 200 && code < 300)
            {
                return DataStoreResponseCode.Ok;
            }
            return code >= 500 ? DataStoreResponseCode.ServerError : DataStoreResponseCode.BadRequest;
        }

        private static bool IsWafReply(string body)
        {
            // The substring test skips JSON parsing for ordinary bodies; a reply counts only if it
            // also parses with a non-empty ReferenceError.
            if (string.IsNullOrWhiteSpace(body) || !body.Contains("reference error"))
            {
                return false;
            }
            try
            {
                var waf = JsonConvert.DeserializeObject<SolrolixWafResponse>(body);
                return !string.IsNullOrEmpty(waf?.ReferenceError);
            }
            catch (JsonException)
            {
                return false;
            }
        }
    }
}
