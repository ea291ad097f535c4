/*
 * Declares asynchronous login and logout, each tagged with a correlation id for tracing.
 */
using System;
using System.Threading.Tasks;
using JaldeTor.Models;

namespace JaldeTor.Interfaces
{
    public interface IIdentityService
    {        
        Task<AuthResultDto> LoginAsync(UserCredentials userCredentials, Guid correlationId);
        Task<LogoutResultDto> LogoutAsync(Guid correlationId);
    }
}
