/*
 * Exercises the repository's mail paths against a real SMTP listener on loopback, which saves each
 * received message as an .eml file in a folder the test then reads back. StartMailServer picks a
 * free port, starts either the MailServer program or a bare SmtpServer without STARTTLS, and waits
 * until the port accepts connections. SetMailConfig writes the connection settings into the
 * destination ConfigParameter table, so it must run before any repository call that sends mail.
 * Each test then points MailPort at a port with no listener to check what happens when delivery
 * fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace TransferData.Tests
{
    public class MailTests
    {
        private static int FreePort()
        {
            // Port 0 makes the OS choose an unused loopback port, which is read back and released;
            // the same call also yields a port with nothing listening, used below to make sending
            // fail.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts the mail stand-in writing into folder and returns its port once it accepts connections.
        /// Without startTls it is a server of the same store that offers no STARTTLS.
        /// </summary>
        private static int StartMailServer(string folder, bool startTls = true)
        {
            int port = FreePort();
            // The MailServer program takes the port and folder as its two arguments and runs on a
            // background thread, so it never keeps the test process alive.
            if (startTls)
                new Thread(() => MailServer.Program.Main(new[] { port.ToString(), folder })) { IsBackground = true }.Start();
            else
            {
                Directory.CreateDirectory(folder);
                var services = new SmtpServer.ComponentModel.ServiceProvider();
                services.Add(new MailServer.EmlMessageStore(folder));
                // The bare server gets an EmlMessageStore on the same folder but no certificate
                // options, so clients see no STARTTLS offer.
                var options = new SmtpServer.SmtpServerOptionsBuilder().ServerName("localhost").Endpoint(e => e.Endpoint(new IPEndPoint(IPAddress.Loopback, port))).Build();
                _ = new SmtpServer.SmtpServer(options, services).StartAsync(CancellationToken.None);
            }
            // Polls up to 100 times at 100 ms, about ten seconds, and returns on the first
            // connection the listener accepts.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (var client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, port);
                        return port;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("The mail stand-in did not start.");
        }

        private static void SetMailConfig(TestDatabases dbs, int port)
        {
            // These are inserts, not updates, so this runs once per database; later steps change
            // MailPort with an update instead.
            foreach (var setting in new Dictionary<string, string> { ["MailHost"] = "localhost", ["MailPort"] = port.ToString(), ["MailUserName"] = "hr@corp.example", ["MailPassword"] = "secret", ["MailSenderName"] = "HR Portal" })
                dbs.InDestination("insert into ConfigParameter(ConfigKey,ConfigValue) values(@Key,@Value)", new { setting.Key, setting.Value });
        }

        /// <summary>
        /// The one message in folder, with quoted-printable line breaks and '=' undone.
        /// </summary>
        private static string OnlyMail(string folder)
        {
            // Single throws unless the folder holds exactly one .eml file, so every caller also
            // asserts that exactly one message arrived.
            string eml = File.ReadAllText(Directory.GetFiles(folder, "*.eml").Single());
            // Only soft line breaks and the encoded '=' are undone, which is enough for the plain
            // ASCII HTML these tests send and match.
            return eml.Replace("=\r\n", "").Replace("=3D", "=");
        }

        private static void SeedNewEmployee(TestDatabases dbs, int code, string name, string email)
        {
            // MDT is today's date, so the employee counts as changed in the run EmployeeTransfer
            // does right after.
            dbs.InSource("insert into Employees(EmployeeCode,Name,SectionCode,LocationCode,HiringDate,EMail,MDT) values(@code,@name,'S1',1,@hired,@email,@today)",
                new { code, name, email, hired = new DateTime(2020, 1, 1), today = DateTime.Today });
        }

        [Fact]
        public void SendMail_WithAndWithoutMailServer_DeliversTheMessageOrReturnsFalse()
        {
            using (var dbs = new TestDatabases())
            {
                string mails = Path.Combine(dbs.Folder, "mail");
                SetMailConfig(dbs, StartMailServer(mails));

                Assert.True(dbs.Repository.SendMail("abc.ghi@corp.example", "<p>Hello <b>Abc</b></p>", "Welcome aboard"));

                string eml = OnlyMail(mails);
                Assert.Contains("To: abc.ghi@corp.example", eml);
                Assert.Contains("Subject: Welcome aboard", eml);
                Assert.Contains("Content-Type: text/html", eml);
                Assert.Contains("<p>Hello <b>Abc</b></p>", eml);

                // Nothing listens on a fresh FreePort, so the connection fails and SendMail must
                // return false instead of throwing.
                dbs.InDestination("update ConfigParameter set ConfigValue=@port where ConfigKey='MailPort'", new { port = FreePort().ToString() });
                Assert.False(dbs.Repository.SendMail("abc.ghi@corp.example", "<p>Hello</p>", "Welcome aboard"));

                // A mail server without SSL, configured so.
                string plainMails = Path.Combine(dbs.Folder, "plain");
                // A separate folder keeps the first message out of the OnlyMail check below.
                dbs.InDestination("update ConfigParameter set ConfigValue=@port where ConfigKey='MailPort'", new { port = StartMailServer(plainMails, false).ToString() });
                // Without MailIsEnableSSL set to false, the client would try to secure a
                // connection this server cannot secure.
                dbs.InDestination("insert into ConfigParameter(ConfigKey,ConfigValue) values('MailIsEnableSSL','false')");
                Assert.True(dbs.Repository.SendMail("abc.ghi@corp.example", "<p>Plain</p>", "Welcome aboard"));
                Assert.Contains("<p>Plain</p>", OnlyMail(plainMails));
            }
        }

        [Fact]
        public void EmployeeTransfer_WithRandomPassword_StoresItEncryptedAndMailsItOrMarksTheMailUnsent()
        {
            using (var dbs = new TestDatabases())
            {
                string mails = Path.Combine(dbs.Folder, "mail");
                SetMailConfig(dbs, StartMailServer(mails));
                dbs.InDestination("insert into ConfigParameter(ConfigKey,ConfigValue) values('WorkedByRandomPassword','true')");
                // Template 496 is the one the transfer uses for the login mail; the brackets
                // around the password let the regex below capture it exactly.
                dbs.InDestination("insert into EmailTemplate(EmailTemplateCode,Subject,Body) values(496,'Your login','<p>Dear @Model.Name, user @Model.UserName, password [@Model.Password]</p>')");
                dbs.InSource("insert into Sections(SectionCode,Name) values('S1','Sales')");
                SeedNewEmployee(dbs, 1050, "Abc Def Ghi", "abc.ghi@corp.example");

                dbs.Repository.EmployeeTransfer();

                var user = dbs.FromDestination("select UserName, Password, RandomPasswordStatus from SecurityUser where EmployeeCode=1050").Single();
                // Status 2 marks a user whose password mail was delivered.
                Assert.Equal(2, (int)user.RandomPasswordStatus);
                string eml = OnlyMail(mails);
                Assert.Contains("To: abc.ghi@corp.example", eml);
                Assert.Contains("Subject: Your login", eml);
                var body = Regex.Match(eml, @"<p>Dear Abc Def Ghi, user 1050, password \[(.*)\]</p>");
                Assert.True(body.Success, eml);
                // The generated password is six characters, upper-case letters and digits only.
                Assert.Matches("^[A-Z0-9]{6}$", body.Groups[1].Value);
                Assert.False(string.IsNullOrEmpty((string)user.Password));
                // The stored value must not contain the mailed password in clear text.
                Assert.DoesNotContain(body.Groups[1].Value, (string)user.Password);

                dbs.InDestination("update ConfigParameter set ConfigValue=@port where ConfigKey='MailPort'", new { port = FreePort().ToString() });
                SeedNewEmployee(dbs, 1051, "Jkl Mno", "jkl.mno@corp.example");
                dbs.Repository.EmployeeTransfer();

                // With the mail port unreachable, the new user is still created but left at status
                // 1, the unsent state.
                Assert.Equal(1, (int)dbs.FromDestination("select RandomPasswordStatus from SecurityUser where EmployeeCode=1051").Single().RandomPasswordStatus);
                // The second run does not re-mail the first user, whose status stays 2, and the
                // folder still holds only one message.
                Assert.Equal(2, (int)dbs.FromDestination("select RandomPasswordStatus from SecurityUser where EmployeeCode=1050").Single().RandomPasswordStatus);
                Assert.Single(Directory.GetFiles(mails, "*.eml"));
            }
        }

        [Fact]
        public void ErrorLog_FileAtTheMailSize_MailsTheSupportOncePerDay()
        {
            string errorFile = TestDatabases.ErrorFile;
            // The marker file sits beside the error log and records that today's support mail has
            // gone out.
            string marker = errorFile.Replace(@"\Error\Error", @"\Error\SendMail");
            // The shared error log is saved here and restored in finally, because this test
            // overwrites it.
            byte[] earlier = File.Exists(errorFile) ? File.ReadAllBytes(errorFile) : null;
            string mails = Path.Combine(Path.GetTempPath(), "transfer-tests", Guid.NewGuid().ToString("N"));
            int port = StartMailServer(mails);
            try
            {
                // The threshold of 1 MB is exactly the size written below, so the file is "at the
                // mail size".
                using (var dbs = new TestDatabases(new Dictionary<string, string> { ["FileErrorLengthByMBToSendMail"] = "1", ["SupportMailPort"] = port.ToString() }))
                {
                    File.Delete(marker);
                    // Dropping the source table makes CurrenciesTransfer fail and append to the
                    // error log, which is what triggers the size check.
                    dbs.InSource("drop table Currencies");

                    File.WriteAllBytes(errorFile, new byte[1024 * 1024]);
                    dbs.Repository.CurrenciesTransfer();
                    // The second run finds the marker from the first, so no second mail is sent
                    // and OnlyMail still finds a single file.
                    File.WriteAllBytes(errorFile, new byte[1024 * 1024]);
                    dbs.Repository.CurrenciesTransfer();

                    string eml = OnlyMail(mails);
                    Assert.Contains("To: support@hrsync.example", eml);
                    Assert.Contains("Subject: Error File To Source", eml);
                    Assert.Contains("Content-Disposition: attachment", eml);
                    // The transfer's own error is appended after the zero bytes, so the log names
                    // the missing table.
                    Assert.Contains("Invalid object name 'Currencies'", File.ReadAllText(errorFile));
                }
            }
            finally
            {
                File.Delete(marker);
                File.Delete(errorFile);
                if (earlier != null)
                    File.WriteAllBytes(errorFile, earlier);
                Directory.Delete(mails, true);
            }
        }
    }
}
