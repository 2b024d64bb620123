/*
 * Copies one stream into another in chunks of a given buffer size. After every chunk it reports
 * the running total of bytes written, so callers can show download progress.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace FenreTor.AppService.RestServices.Clients
{
    public static class StreamExtensions
    {
        public static async Task CopyToAsync(this Stream source, Stream destination, int bufferSize, IProgress<long> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (!source.CanRead)
                throw new ArgumentException("Has to be readable", "source");
            if (destination == null)
                throw new ArgumentNullException("destination");
            if (!destination.CanWrite)
                throw new ArgumentException("Has to be writable", "destination");
            if (bufferSize < 0)
                throw new ArgumentOutOfRangeException("bufferSize");

            var buffer = new byte[bufferSize];
            long totalBytesRead = 0;
            int bytesRead;
            // Reading stops only when ReadAsync returns 0, which marks the end of the source.
            // ConfigureAwait(false) lets continuations run off the caller's context.
            while ((bytesRead = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false)) != 0)
            {
                await destination.WriteAsync(buffer, 0, bytesRead, cancellationToken).ConfigureAwait(false);
                totalBytesRead += bytesRead;
                // Reports cumulative bytes, for example 81920 and then 163840, not the size of
                // each chunk.
                progress?.Report(totalBytesRead);
            }
        }
    }
}
