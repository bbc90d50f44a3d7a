using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using BabySleepTracker.Infrastructure.Services;

namespace BabySleepTracker.Infrastructure.Helpers
{
    /// <summary>
    /// An abstraction to work with an encrypted storage.
    /// </summary>
    public static class SecureStorageFacade
    {
        /// <summary>
        /// Adds a secure value to the encrypted storage.
        /// </summary>
        /// <param name="key">The key of the value.</param>
        /// <param name="value">The value to store.</param>
        public static async Task SetValue(string key, string value)
        {
            // The value is never passed through as null; null is stored as an empty string.
            value ??= string.Empty;

            // Storage errors are logged and swallowed, so a failed write is silent to the caller.
            try
            {
                await SecureStorage.SetAsync(key, value);
            }
            catch (Exception exception)
            {
                LogService.Current.Error(exception);
            }
        }

        /// <summary>
        /// Gets a value from the encrypted storage by key or an empty string.
        /// </summary>
        /// <param name="key">The key of the value.</param>
        public static async Task<string> GetValue(string key)
        {
            string value;
            try
            {
                // A missing key and a read failure both yield an empty string, so callers cannot
                // tell them apart.
                value = await SecureStorage.GetAsync(key) ?? string.Empty;
            }
            catch (Exception exception)
            {
                LogService.Current.Error(exception);
                value = string.Empty;
            }

            return value;
        }

        /// <summary>
        /// Removes a value from the encrypted storage by key.
        /// </summary>
        /// <param name="key">The key of the value.</param>
        public static void ClearValue(string key)
        {
            try
            {
                SecureStorage.Remove(key);
            }
            catch (Exception exception)
            {
                LogService.Current.Error(exception);
            }
        }

        /// <summary>
        /// Сhecks if such key exists in the encrypted storage.
        /// </summary>
        /// <param name="key">The key of the value.</param>
        public static async Task<bool> HasKey(string key)
        {
            var result = false;
            try
            {
                var value = await GetValue(key);
                // A key holding only whitespace or an empty string reports false, the same as a
                // missing key.
                result = !string.IsNullOrWhiteSpace(value);
            }
            catch (Exception exception)
            {
                LogService.Current.Error(exception);
            }

            return result;
        }
    }
}
