/*
 * Declares the asynchronous data calls for the dashboard, ID cards, claims, version checks and PDF
 * downloads. Every call takes a session id and a correlation id, so each request can be tied to a
 * session and traced.
 */
using System;
using System.Threading.Tasks;
using JaldeTor.Models;

namespace JaldeTor.Services
{
    public interface IDataStore
    {
        Task<DashboardDTO> GetDashboard(Guid sessionId, Guid correlationId);

        Task<CardDTO> GetIdCards(string planId, Guid sessionId, Guid correlationId);

        /// <summary>
        /// A single string carries either a fax number or an email address for sharing the card.
        /// </summary>
        Task<SubmitDTO> ShareCard(string planId, string faxOrEmail, Guid sessionId, Guid correlationId);

        Task<CardDetailMedicalDto> GetCardDetailMedical(string planId, Guid sessionId, Guid correlationId);

        Task<CardDetailDentalDto> GetCardDetailDental(string planId, Guid sessionId, Guid correlationId);

        /// <summary>
        /// Takes a page number and a page size, so callers fetch claims one page at a time.
        /// </summary>
        Task<ClaimsListDto> GetClaims(int pageNumber, int pageSize, Guid sessionId, Guid correlationId);

        Task<ClaimDetailDto> GetClaimDetail(string claimNumber, Guid sessionId, Guid correlationId);

        /// <summary>
        /// Sends the installed version so the result can be compared against it.
        /// </summary>
        Task<VersionInfoDto> GetCurrentAppVersion(string installedVersion, Guid sessionId, Guid correlationId);
        
        /// <summary>
        /// Fetches the PDF from the given URI and returns it as an EobDto.
        /// </summary>
        Task<EobDto> DownloadPdf(Uri uri, Guid sessionId, Guid correlationId);
    }
}
