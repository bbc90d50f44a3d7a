/*
 * Holds one lazily created HttpClient that every caller shares, and lets the server address be
 * changed from typed text. SetBaseAddress turns the input into an absolute API URL. When that URL
 * differs from the current one, it disposes the old client so that Client builds a fresh one with
 * the new address. Each new client sends through AuthHeaderHandler and times out after 30 seconds.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure
{
    public static class HttpClientFacade
    {
        private static HttpClient _client;

        public static void SetBaseAddress(string input)
        {
            // исправляем входящую строку для удобного набора
            // добавляем префикс "https://" при необходимости
            // добавляем путь "/api"
            if (string.IsNullOrWhiteSpace(input))
            {
                return;
            }

            var outputAddress = TransformToApiUrl(input);
            if (string.IsNullOrWhiteSpace(outputAddress))
            {
                return;
            }

            // The existing client's AbsoluteUri is compared as a string, so an unchanged address
            // returns early and keeps the live client.
            var newBaseAddress = _client?.BaseAddress?.AbsoluteUri;
            if (outputAddress == newBaseAddress)
            {
                return;
            }

            // A fresh client is used because HttpClient does not allow BaseAddress to change once
            // it has started sending requests.
            Reset();
            try
            {
                Client.BaseAddress = new Uri(outputAddress, UriKind.Absolute);
            }
            catch (Exception)
            {
                // If the Uri cannot be built, the new client is dropped and has no base address
                // until the next call.
                Reset();
            }
        }

        private static void Reset(bool withDispose = true)
        {
            if (withDispose)
            {
                _client?.Dispose();
            }

            _client = default;
        }

        public static HttpClient Client => _client ?? (_client = InitClient());

        private static HttpClient InitClient()
        {
            return new HttpClient(new AuthHeaderHandler())
            {
                Timeout = TimeSpan.FromSeconds(30)
            };
        }

        private static string TransformToApiUrl(string input)
        {
            var stringBuilder = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(input))
            {
                if (!HasHttpPrefix(input))
                {
                    stringBuilder.Append("https://");
                }

                stringBuilder.Append(input);
                if (!input.EndsWith("/", StringComparison.OrdinalIgnoreCase))
                {
                    stringBuilder.Append("/");
                }

                stringBuilder.Append("api");
            }

            return stringBuilder.ToString();
        }

        private static bool HasCyrillic(string input)
        {
            return Regex.Matches(input, "[а-яА-Я]").Count > 0;
        }

        private static bool HasHttpPrefix(string input)
        {
            return input.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || input.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }
    }
}
