/*
 * Checks whether the server can be reached. CheckServerAsync returns null on success, or else an
 * Exception for the first step that fails: no internet, no HttpClient base address, or a health
 * check that fails or throws. IsServerAlive logs any such exception and turns the result into a
 * bool.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class NetworkHelper
    {
        /// <summary>
        /// True only for full Internet access, not for the local or constrained values
        /// Xamarin.Essentials can report.
        /// </summary>
        public static bool HasConnection => Connectivity.NetworkAccess == NetworkAccess.Internet;

        public static async Task<Exception> CheckServerAsync(int timeout = 5)
        {
            Exception exception = null;
            if (HasConnection)
            {
                if (Rest.Infrastructure.HttpClientFacade.Client?.BaseAddress != null)
                {
                    // The token is cancelled after timeout seconds, 5 by default, and using
                    // disposes the source once the check ends.
                    using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeout));
                    try
                    {
                        var result = await Rest.Services.SystemApi.Current.HealthCheck(cts.Token)
                                               .ConfigureAwait(false);
                        if (!result.IsSuccess)
                            exception = result.Exception ?? new Exception("HealthCheck unknown error");
                    }
                    catch (Exception e)
                    {
                        // Exceptions from the health call, including a cancellation it raises, are
                        // returned rather than thrown.
                        exception = e;
                    }
                }
                else
                {
                    exception = new Exception("No base address for HttpClient");
                }
            }
            else
            {
                exception = new Exception("No internet access");
            }

            return exception;
        }

        public static async Task<bool> IsServerAlive(int timeout = 5)
        {
            var exception = await CheckServerAsync(timeout)
                .ConfigureAwait(false);

            if (exception != null)
                Services.LogService.Current.Error(exception);

            // Null means every check passed.
            return exception == null;
        }
    }
}
