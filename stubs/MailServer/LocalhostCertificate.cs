// Stand-in mail server for tests and local runs: the certificate it offers with STARTTLS.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace MailServer
{
    public static class LocalhostCertificate
    {
        /// <summary>
        /// Folder holding only the certificate (localhost.pem): a client trusts the server when this
        /// folder is in its SSL_CERT_DIR when it starts. The private key is kept beside the folder.
        /// </summary>
        public static string CertFolder
        {
            get
            {
                string project = typeof(LocalhostCertificate).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
                    .First(a => a.Key == "ProjectFolder").Value;
                return Path.Combine(project, "cert");
            }
        }

        /// <summary>
        /// Self-signed certificate for localhost and 127.0.0.1, made on first use and reused after. Its
        /// subject is not plain CN=localhost, which Debian's snake-oil certificate in /etc/ssl/certs has:
        /// two roots with one subject make chain building pick the wrong one.
        /// </summary>
        public static X509Certificate2 LoadOrCreate()
        {
            string certPath = Path.Combine(CertFolder, "localhost.pem");
            string keyPath = Path.Combine(CertFolder, "..", "localhost.key");
            if (!File.Exists(certPath) || !File.Exists(keyPath))
            {
                using (RSA rsa = RSA.Create(2048))
                {
                    CertificateRequest request = new CertificateRequest("CN=localhost, O=Stand-in mail server", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                    SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
                    names.AddDnsName("localhost");
                    names.AddIpAddress(IPAddress.Loopback);
                    request.CertificateExtensions.Add(names.Build());
                    using (X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(10)))
                    {
                        Directory.CreateDirectory(CertFolder);
                        File.WriteAllText(keyPath, rsa.ExportPkcs8PrivateKeyPem());
                        File.WriteAllText(certPath, certificate.ExportCertificatePem());
                    }
                }
            }
            return X509Certificate2.CreateFromPemFile(certPath, keyPath);
        }
    }
}
