/*
 * Sets up a sandbox for one test. It copies the schema scripts into a new temporary folder and
 * points the source and destination connection strings at that folder. It then rewrites the test
 * executable's appSettings with default values plus the caller's overrides, and builds the
 * repository from both strings. Helpers run commands or queries against either database through
 * Dapper. The error-file helpers let a test record the log length before an action and read only
 * what was added afterwards. Test parallelization is disabled for the whole assembly, so instances
 * never rewrite the shared configuration file at the same time.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using BLL.TransferData;
using Dapper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TransferData.Tests
{
    /// <summary>
    /// A fresh source and destination database made from the schema scripts in a folder of its
    /// own, the program's settings for one test, and the repository joined to both as the
    /// program joins it.
    /// </summary>
    public class TestDatabases : IDisposable
    {
        public string Folder { get; }
        public string Source { get; }
        public string Destination { get; }
        public TransferBasicDataRepositry Repository { get; }

        public TestDatabases(IDictionary<string, string> settings = null)
        {
            // A GUID in "N" format gives each instance its own folder, so one test's scripts and
            // data never mix with another's.
            Folder = Path.Combine(Path.GetTempPath(), "transfer-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            foreach (var script in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "DBScript"), "*.sql"))
                File.Copy(script, Path.Combine(Folder, Path.GetFileName(script)));
            // Both connection strings name the same folder as their data source and differ only in
            // catalog.
            Source = "Data Source=" + Folder + ";Initial Catalog=Source";
            Destination = "Data Source=" + Folder + ";Initial Catalog=Destination";
            var values = new Dictionary<string, string>
            {
                ["Country"] = "SA", ["Close"] = "2", ["WorkedByTrigger"] = "false", ["StartTransferDate"] = "",
                ["WorkedByActiveDirectory"] = "false", ["AddNewUserInActivDirectory"] = "false", ["IsSyncTwoWayWithActivDirectory"] = "false",
                ["DomainName"] = "corp.example", ["DirectoryFolder"] = Folder, ["EncryptionKey"] = "test-key",
                ["SendMail"] = "true", ["EmailSupport"] = "support@hrsync.example", ["DatabaseNameSource"] = "Source",
                ["SupportMailHost"] = "localhost", ["SupportMailPort"] = "1", ["FileErrorLengthByMBToSendMail"] = "10", ["MaxFileErrorLengthByMB"] = "100"
            };
            // Caller entries replace defaults key by key, so passing Country=EG turns "SA" into
            // "EG". Passing null keeps only the defaults.
            foreach (var setting in settings ?? new Dictionary<string, string>())
                values[setting.Key] = setting.Value;
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Clearing first removes keys left over from an earlier test's overrides.
            config.AppSettings.Settings.Clear();
            foreach (var value in values)
                config.AppSettings.Settings.Add(value.Key, value.Value);
            config.Save();
            // Without the refresh, ConfigurationManager.AppSettings would keep serving its cached
            // values instead of the file just saved.
            ConfigurationManager.RefreshSection("appSettings");
            // The repository is created only after the new settings are visible.
            Repository = new TransferBasicDataRepositry(Source, Destination);
        }

        public void InSource(string sql, object param = null) => Execute(Source, sql, param);

        public void InDestination(string sql, object param = null) => Execute(Destination, sql, param);

        public List<dynamic> FromDestination(string sql, object param = null) => Query(Destination, sql, param);

        public List<dynamic> FromSource(string sql, object param = null) => Query(Source, sql, param);

        /// <summary>
        /// Today's error file, beside the test assembly.
        /// </summary>
        public static string ErrorFile => AppDomain.CurrentDomain.BaseDirectory + @"\Error\Error" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";

        /// <summary>
        /// The characters in today's error file, for ErrorsSince.
        /// </summary>
        public static int ErrorLength() => File.Exists(ErrorFile) ? File.ReadAllText(ErrorFile).Length : 0;

        /// <summary>
        /// What was logged after the error file had the given length.
        /// </summary>
        public static string ErrorsSince(int length)
        {
            var text = File.Exists(ErrorFile) ? File.ReadAllText(ErrorFile) : "";
            // If length is 10 and the file now holds 25 characters, this returns the last 15. If
            // the file is unchanged or shorter, it returns an empty string.
            return length < text.Length ? text.Substring(length) : "";
        }

        private static void Execute(string connection, string sql, object param)
        {
            // Every call opens and disposes its own connection.
            using (IDbConnection db = new SqlConnection(connection))
                db.Execute(sql, param);
        }

        private static List<dynamic> Query(string connection, string sql, object param)
        {
            // ToList reads every row before the connection is disposed.
            using (IDbConnection db = new SqlConnection(connection))
                return db.Query(sql, param).ToList();
        }

        public void Dispose()
        {
            // The recursive delete also removes whatever the program wrote into DirectoryFolder.
            Directory.Delete(Folder, true);
        }
    }
}
