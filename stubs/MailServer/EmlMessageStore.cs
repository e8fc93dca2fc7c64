// Stand-in mail server for tests and local runs: stores each message as it was received.
using System;
using System.Buffers;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using SmtpServer;
using SmtpServer.Protocol;
using SmtpServer.Storage;

namespace MailServer
{
    public class EmlMessageStore : MessageStore
    {
        private readonly string folder;

        public EmlMessageStore(string folder)
        {
            this.folder = folder;
        }

        /// <summary>
        /// Writes the raw message to &lt;folder&gt;/&lt;UTC time&gt;-&lt;guid&gt;.eml.
        /// </summary>
        public override async Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
        {
            string name = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N") + ".eml";
            await File.WriteAllBytesAsync(Path.Combine(folder, name), buffer.ToArray(), cancellationToken);
            return SmtpResponse.Ok;
        }
    }
}
