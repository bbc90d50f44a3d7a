    /*
     * Keeps one shared HttpClient, created on first use of Client with AuthHeaderHandler in its
     * pipeline and a 30-second timeout. SetBaseAddress turns a bare host into an API root URL.
     * When that URL differs from the current base address, it drops the client and sets the
     * address on a freshly built one. Set the address before requests are made, since every caller
     * reads the same static field.
     */
    using System;
    using System.Net.Http;
    using System.Text;
    using System.Text.RegularExpressions;
    using BabySleepTracker.Rest.Infrastructure.Handlers;

    namespace BabySleepTracker.Rest.Infrastructure;

    /// <summary>
    /// Фасад http-клиента.
    /// </summary>
    public static class HttpClientFacade
    {
        /// <summary>
        /// Null means there is no client yet or Reset has dropped it, and Client rebuilds it on
        /// demand.
        /// </summary>
        private static HttpClient? _client;

        /// <summary>
        /// Установить базовый адрес.
        /// </summary>
        /// <param name="input">Адрес сервера вида "user.server.ru".</param>
        public static void SetBaseAddress(string? input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return;
            }

            var correctInput = TransformToApiUrl(input);

            if (string.IsNullOrWhiteSpace(correctInput))
            {
                return;
            }

            // Если адреса клиента и параметров не равны, пересоздать..
            var clientBaseUrl = _client?.BaseAddress?.AbsoluteUri;
            if (correctInput != clientBaseUrl)
            {
                Reset();

                try
                {
                    Client.BaseAddress = new Uri(correctInput, UriKind.Absolute);
                }
                catch (Exception)
                {
                    // If Uri rejects the URL, the new client is discarded too, and the next Client
                    // access builds one with no base address.
                    Reset();
                }
            }
        }

        /// <summary>
        /// Сбросить клиента пересоздав его при следующем обращении.
        /// </summary>
        /// <param name="withDispose">Вызывать ли Dispose()</param>
        private static void Reset(bool withDispose = true)
        {
            if (withDispose)
            {
                _client?.Dispose();
            }

            _client = null;
        }

        /// <summary>
        /// Клиент.
        /// </summary>
        public static HttpClient Client => _client ??= InitClient();

        /// <summary>
        /// Инициализация клиента.
        /// </summary>
        /// <returns></returns>
        private static HttpClient InitClient()
        {
            // This constructor gives the client ownership of the handler, so disposing the client
            // in Reset also disposes the handler.
            return new HttpClient(new AuthHeaderHandler())
            {
                Timeout = TimeSpan.FromSeconds(30)
            };
        }

        private static string TransformToApiUrl(string input)
        {
            var stringBuilder = new StringBuilder();

            if (string.IsNullOrWhiteSpace(input)) return stringBuilder.ToString();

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
