/*
 * Reads a stream fully into a string or a byte array.
 */
using System.IO;
using System.Threading.Tasks;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class StreamHelper
    {
        public static async Task<string> StringFromStreamAsync(Stream fileStream)
        {
            // Disposing the reader also closes fileStream, so the caller cannot use it afterwards.
            using var sr = new StreamReader(fileStream);
            return await sr.ReadToEndAsync();
        }

        public static async Task<byte[]> GetByteArrayFromStreamAsync(Stream inputStream)
        {
            // A MemoryStream is returned through ToArray, which copies its whole contents
            // regardless of Position. Other streams are copied from their current position onward.
            if (inputStream is MemoryStream memoryStream)
            {
                return memoryStream.ToArray();
            }

            using (memoryStream = new MemoryStream())
            {
                await inputStream.CopyToAsync(memoryStream).ConfigureAwait(false);
                return memoryStream.ToArray();
            }
        }
    }
}
