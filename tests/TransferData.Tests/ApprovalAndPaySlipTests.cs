/*
 * Checks two repository jobs against paired test databases. RequstApproval copies payroll approval
 * decisions from the source onto the matching workflow requests in the destination. PaySlip copies
 * a pay period's result tables and changed extension rows, which GetEmployeeResultNet can then
 * read. Seeding helpers write workflow rows with InDestination and payroll rows with InSource, and
 * the reader helpers flatten a destination row into one slash-joined string, so a single
 * Assert.Equal checks every approval column. Tests that expect logged errors take ErrorLength()
 * before the call, so ErrorsSince sees only that call's messages.
 */
using System;
using System.Linq;
using Xunit;

namespace TransferData.Tests
{
    public class ApprovalAndPaySlipTests
    {
        /// <summary>
        /// Every seeded vacation and permission uses these dates, so source and destination rows
        /// always agree on dates. Only the employee, the type or the start time decides whether two
        /// rows match.
        /// </summary>
        private static readonly DateTime From = DateTime.Today.AddDays(10);
        private static readonly DateTime To = DateTime.Today.AddDays(14);
        /// <summary>
        /// Eight equals the '08:30:00' that PayrollPermission always writes, so a workflow
        /// permission starting at Eight has a matching decision and one starting at 9:00 has none.
        /// </summary>
        private static readonly TimeSpan Eight = new TimeSpan(8, 30, 0);
        private static readonly TimeSpan Ten = new TimeSpan(10, 0, 0);

        /// <summary>
        /// Seeds a pending workflow vacation with DepartmentApproval 0. HRApproval is 1 only when
        /// hrDate is given, and that date then acts as the vacation watermark in the second test.
        /// </summary>
        private static void WorkflowVacation(TestDatabases dbs, double id, int employee, byte type = 1, DateTime? hrDate = null)
        {
            dbs.InDestination("insert into WF_VacationRequest(VacationRequestId,EmployeeId,VacationTypeId,FromDate,ToDate,MainType,UnitNumber,DepartmentApproval,HRApproval,HRApprovalDate) values(@id,@employee,@type,@From,@To,1,3,0,@hr,@hrDate)",
                new { id, employee, type, From, To, hr = hrDate == null ? 0 : 1, hrDate });
        }

        /// <summary>
        /// Approved becomes Approved2 and is expected to reach both approval columns. The Hijri
        /// date is always the same literal, so assertions can include it. A non-null cancel fills
        /// CalcelLink, which marks a decision the copy must skip.
        /// </summary>
        private static void PayrollVacation(TestDatabases dbs, double serial, int employee, byte approved, DateTime approvedDate, string comment = null, double? cancel = null)
        {
            dbs.InSource("insert into VacationRequest(Serial,EmployeeCode,VacationCode,FromDate,ToDate,Approved2,Approved2Date,Approved2Comment,Approved2DateHijri,MainType,CalcelLink,UnitNumber) values(@serial,@employee,1,@From,@To,@approved,@approvedDate,@comment,'1446/01/01',1,@cancel,3)",
                new { serial, employee, From, To, approved, approvedDate, comment, cancel });
        }

        private static void WorkflowPermission(TestDatabases dbs, int id, int employee, TimeSpan timeFrom)
        {
            dbs.InDestination("insert into WF_PermissionRequest(PermissionRequestId,EmployeeId,PermissionsDate,TimeFrom,TimeTo,DepartmentApproval,HRApproval) values(@id,@employee,@From,@timeFrom,@Ten,0,0)",
                new { id, employee, From, timeFrom, Ten });
        }

        /// <summary>
        /// The time range is fixed in the SQL rather than passed in, so every payroll permission
        /// covers the same 08:30 to 10:00 span.
        /// </summary>
        private static void PayrollPermission(TestDatabases dbs, int serial, int employee, byte approved, DateTime approvedDate, string comment = null)
        {
            dbs.InSource("insert into TimePermissions(MySerial,EmployeeCode,PermissionsDate,TimeFrom,TimeTo,Approved2,Approved2Date,Approved2Comment) values(@serial,@employee,@From,'08:30:00','10:00:00',@approved,@approvedDate,@comment)",
                new { serial, employee, From, approved, approvedDate, comment });
        }

        /// <summary>
        /// Builds "HRApproval/DepartmentApproval/comment/Hijri/date". Null columns concatenate as
        /// empty text, so an untouched request reads "0/0///" and a copied one reads
        /// "1/1/ok/1446/01/01/" plus the decision time to the minute. Single throws unless exactly
        /// one request has the id.
        /// </summary>
        private static string VacationApproval(TestDatabases dbs, double id)
        {
            var row = dbs.FromDestination("select HRApproval, HRApprovalDate, HRApprovalComment, HRApprovalDateHijri, DepartmentApproval from WF_VacationRequest where VacationRequestId=@id", new { id }).Single();
            return row.HRApproval + "/" + row.DepartmentApproval + "/" + row.HRApprovalComment + "/" + row.HRApprovalDateHijri + "/" + row.HRApprovalDate?.ToString("yyyy-MM-dd HH:mm");
        }

        /// <summary>
        /// Same shape without the Hijri part, so an untouched permission reads "0/0//".
        /// </summary>
        private static string PermissionApproval(TestDatabases dbs, int id)
        {
            var row = dbs.FromDestination("select HRApproval, HRApprovalDate, HRApprovalComment, DepartmentApproval from WF_PermissionRequest where PermissionRequestId=@id", new { id }).Single();
            return row.HRApproval + "/" + row.DepartmentApproval + "/" + row.HRApprovalComment + "/" + row.HRApprovalDate?.ToString("yyyy-MM-dd HH:mm");
        }

        [Fact]
        public void RequstApproval_CopiesPayrollDecisionsIntoTheMatchingRequests()
        {
            using (var dbs = new TestDatabases())
            {
                // All decisions in this test are dated today at 09:00, and no workflow request
                // carries an HR approval date.
                var decided = DateTime.Today.AddHours(9);
                WorkflowVacation(dbs, 100, 7);
                WorkflowVacation(dbs, 101, 8);
                // Same employee as request 100 but type 2, while PayrollVacation always writes
                // VacationCode 1. This request therefore has no matching decision and must stay
                // "0/0///".
                WorkflowVacation(dbs, 102, 7, type: 2);
                PayrollVacation(dbs, 500, 7, 1, decided, "ok");
                PayrollVacation(dbs, 501, 8, 2, decided, "no");
                WorkflowPermission(dbs, 1, 7, Eight);
                WorkflowPermission(dbs, 2, 8, Eight);
                // Starts at 9:00 against the payroll's 08:30, so this permission must stay
                // untouched.
                WorkflowPermission(dbs, 3, 7, new TimeSpan(9, 0, 0));
                PayrollPermission(dbs, 900, 7, 1, decided, "ok");
                PayrollPermission(dbs, 901, 8, 2, decided, "no");

                dbs.Repository.RequstApproval();

                // Formatting to minutes makes the expected text match the date part that
                // VacationApproval and PermissionApproval produce.
                var day = decided.ToString("yyyy-MM-dd HH:mm");
                Assert.Equal("1/1/ok/1446/01/01/" + day, VacationApproval(dbs, 100));
                Assert.Equal("2/2/no/1446/01/01/" + day, VacationApproval(dbs, 101));
                Assert.Equal("0/0///", VacationApproval(dbs, 102));
                Assert.Equal("1/1/ok/" + day, PermissionApproval(dbs, 1));
                Assert.Equal("2/2/no/" + day, PermissionApproval(dbs, 2));
                Assert.Equal("0/0//", PermissionApproval(dbs, 3));
            }
        }

        [Fact]
        public void RequstApproval_DecisionsBeforeTheWatermarkDayOrCancelled_AreLeftAlone()
        {
            using (var dbs = new TestDatabases())
            {
                var yesterday = DateTime.Today.AddDays(-1);
                // The vacation watermark is yesterday 14:30; permissions have none, so theirs is now.
                WorkflowVacation(dbs, 100, 7, hrDate: yesterday.AddHours(14.5));
                WorkflowVacation(dbs, 101, 8);
                WorkflowVacation(dbs, 102, 9);
                WorkflowVacation(dbs, 103, 10);
                // 08:00 yesterday is earlier than the 14:30 watermark, yet this decision is
                // expected to be copied, so the cutoff compares by day rather than by time of day.
                PayrollVacation(dbs, 501, 8, 1, yesterday.AddHours(8), "same day");
                // Three days before today is a day earlier than the watermark day, so this request
                // stays untouched.
                PayrollVacation(dbs, 502, 9, 1, yesterday.AddDays(-2), "too old");
                // Dated today, after the watermark, but CalcelLink is set, so the decision is
                // still left alone.
                PayrollVacation(dbs, 503, 10, 1, DateTime.Today, "cancelled", cancel: 1);
                WorkflowPermission(dbs, 1, 7, Eight);
                // Yesterday at midnight falls before today, which is the permission watermark day,
                // so this decision is skipped.
                PayrollPermission(dbs, 900, 7, 1, yesterday, "too old");

                dbs.Repository.RequstApproval();

                Assert.Equal("1/1/same day/1446/01/01/" + yesterday.AddHours(8).ToString("yyyy-MM-dd HH:mm"), VacationApproval(dbs, 101));
                Assert.Equal("0/0///", VacationApproval(dbs, 102));
                Assert.Equal("0/0///", VacationApproval(dbs, 103));
                Assert.Equal("0/0//", PermissionApproval(dbs, 1));
            }
        }

        [Fact]
        public void RequstApproval_FailingVacationStep_IsLoggedAndPermissionsStillCopied()
        {
            using (var dbs = new TestDatabases())
            {
                WorkflowPermission(dbs, 1, 7, Eight);
                PayrollPermission(dbs, 900, 7, 1, DateTime.Today, "ok");
                // No workflow vacation is seeded here. The nulled FromDate on the next line is
                // what makes the vacation step log an error.
                PayrollVacation(dbs, 500, 7, 1, DateTime.Today);
                dbs.InSource("update VacationRequest set FromDate=null");
                var length = TestDatabases.ErrorLength();

                dbs.Repository.RequstApproval();

                Assert.Contains("In RequestVacationApproval", TestDatabases.ErrorsSince(length));
                // The permission decision still lands, so the failing vacation step is caught and
                // logged without stopping the permission step.
                Assert.StartsWith("1/1/ok/", PermissionApproval(dbs, 1));
            }
        }

        /// <summary>
        /// The payroll's own tables of the year; the destination gets its tables from PaySlip.
        /// </summary>
        private static void CreateSourceYearTables(TestDatabases dbs, int year)
        {
            // The year is part of the table name, so a PaySlip for a date in another year finds no
            // such table. The keys allow only one row per employee, year and period, plus band
            // code in Results.
            dbs.InSource("CREATE TABLE [dbo].[ResultNet" + year + "]([EmployeeCode] [int] NOT NULL, [PYear] [int] NOT NULL, [Period] [int] NOT NULL, [Net] [float] NULL, PRIMARY KEY ([EmployeeCode], [PYear], [Period]))");
            dbs.InSource("CREATE TABLE [dbo].[Results" + year + "]([EmployeeCode] [int] NOT NULL, [PYear] [int] NOT NULL, [Period] [int] NOT NULL, [BandCode] [int] NOT NULL, [Amount] [float] NULL, PRIMARY KEY ([EmployeeCode], [PYear], [Period], [BandCode]))");
        }

        /// <summary>
        /// Always year 2024, period 3 and Net2 1. Net3 and the MDT stamp vary, and MDT decides
        /// whether the row counts as changed.
        /// </summary>
        private static void Extension(TestDatabases dbs, int employee, double net3, DateTime mdt)
        {
            dbs.InSource("insert into ResultNetExtension(EmployeeCode,PYear,Period,Net2,Net3,MDT) values(@employee,2024,3,1,@net3,@mdt)", new { employee, net3, mdt });
        }

        [Fact]
        public void PaySlip_CopiesTheSalaryPeriodAndChangedExtensions_AndGetEmployeeResultNetReadsThem()
        {
            using (var dbs = new TestDatabases())
            {
                CreateSourceYearTables(dbs, 2024);
                // Periods 3 and 2 are seeded, but PaySlip runs with a March date and only period 3
                // is expected in the destination.
                dbs.InSource("insert into ResultNet2024(EmployeeCode,PYear,Period,Net) values(7,2024,3,1000.5),(7,2024,2,900)");
                dbs.InSource("insert into Results2024(EmployeeCode,PYear,Period,BandCode,Amount) values(7,2024,3,1,800),(7,2024,3,2,200.5),(7,2024,2,1,700)");
                Extension(dbs, 7, 1100, DateTime.Now);
                // Stamped in 2020, so employee 8's extension is expected to be skipped as
                // unchanged.
                Extension(dbs, 8, 5, new DateTime(2020, 1, 1));
                var length = TestDatabases.ErrorLength();

                dbs.Repository.PaySlip(new DateTime(2024, 3, 25));
                // Changing the source and running PaySlip again checks that the destination rows
                // take the new values (1200 and 850) instead of being duplicated.
                dbs.InSource("update ResultNet2024 set Net=1200 where Period=3");
                dbs.InSource("update Results2024 set Amount=850 where Period=3 and BandCode=1");
                dbs.Repository.PaySlip(new DateTime(2024, 3, 25));

                Assert.Equal("", TestDatabases.ErrorsSince(length));
                Assert.Equal(new[] { "7/3/1200" }, dbs.FromDestination("select * from ResultNet2024").Select(r => r.EmployeeCode + "/" + r.Period + "/" + r.Net));
                Assert.Equal(new[] { "1/850", "2/200.5" }, dbs.FromDestination("select * from Results2024 order by BandCode").Select(r => r.BandCode + "/" + r.Amount));
                Assert.Equal(new[] { 7 }, dbs.FromDestination("select EmployeeCode from ResultNetExtension").Select(r => (int)r.EmployeeCode));
                // With a last argument of 1 the call returns the copied Net (1200); with 3 it
                // returns the extension's Net3 (1100). Period 2 was never copied, so its lookup
                // gives 0 rather than failing.
                Assert.Equal(1200m, dbs.Repository.GetEmployeeResultNet(7, 2024, 3, 1));
                Assert.Equal(1100m, dbs.Repository.GetEmployeeResultNet(7, 2024, 3, 3));
                Assert.Equal(0m, dbs.Repository.GetEmployeeResultNet(7, 2024, 2, 1));
            }
        }

        [Fact]
        public void PaySlip_YearWithoutResultTables_IsLoggedAndExtensionsStillCopied()
        {
            using (var dbs = new TestDatabases())
            {
                Extension(dbs, 7, 1100, DateTime.Now);
                var length = TestDatabases.ErrorLength();

                // No 2023 tables are created in the source, so both result steps fail and log
                // their own messages while the extension step still runs.
                dbs.Repository.PaySlip(new DateTime(2023, 3, 25));

                var errors = TestDatabases.ErrorsSince(length);
                Assert.Contains("In ResultNetTransfer", errors);
                Assert.Contains("In ResultsTransfer", errors);
                Assert.Single(dbs.FromDestination("select * from ResultNetExtension"));
                // Reading a year whose result table was never copied still returns 0 instead of
                // throwing.
                Assert.Equal(0m, dbs.Repository.GetEmployeeResultNet(7, 2023, 3, 1));
            }
        }
    }
}
