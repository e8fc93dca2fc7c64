// Stand-in mail server for tests and local runs: an SMTP server on 127.0.0.1 that offers STARTTLS,
// accepts any AUTH and writes each message into a folder as a .eml file.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Net;

namespace MailServer
{
    public static class Program
    {
        /// <summary>
        /// Usage: MailServer &lt;port&gt; &lt;folder&gt;. Runs until the process is ended.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: MailServer <port> <folder>");
                return 2;
            }
            int port = int.Parse(args[0]);
            string folder = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(folder);
            X509Certificate2 certificate = LocalhostCertificate.LoadOrCreate();

            ISmtpServerOptions options = new SmtpServerOptionsBuilder()
                .ServerName("localhost")
                .Endpoint(builder => builder
                    .Endpoint(new IPEndPoint(IPAddress.Loopback, port))
                    .Certificate(certificate))
                .Build();

            EndpointListenerFactory listenerFactory = new EndpointListenerFactory();
            listenerFactory.EndpointStarted += (sender, e) =>
                Console.WriteLine("Mail server listening on 127.0.0.1:" + port + ", writing to " + folder);

            SmtpServer.ComponentModel.ServiceProvider services = new SmtpServer.ComponentModel.ServiceProvider();
            services.Add(listenerFactory);
            services.Add(new DelegatingUserAuthenticator((user, password) => true));
            services.Add(new EmlMessageStore(folder));

            new SmtpServer.SmtpServer(options, services).StartAsync(CancellationToken.None).GetAwaiter().GetResult();
            return 0;
        }
    }
}
