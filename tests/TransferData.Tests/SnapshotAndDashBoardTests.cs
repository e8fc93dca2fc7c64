/*
 * Checks the repository's month-table transfers, the dashboard bulk copy and the attendance query,
 * working from a source database into a SQLite destination built by TestDatabases. The X_
 * transfers choose a month table from a year, month and day compared with the
 * StartPeriodTransaction setting, create that table in the destination and upsert rows into it.
 * DashBoard copies rows whose MDT is today from many tables, updating existing keys and skipping
 * old rows. A row the destination refuses is logged without stopping the run.
 * GetEmployeeAttendance reads one monthly attendance table and joins vacation and
 * approved-permission names onto it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TransferData.Tests
{
    public class SnapshotAndDashBoardTests
    {
        /// <summary>
        /// Rows stamped with Today count as changed and get copied; rows stamped LongAgo count as
        /// old and are left behind.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;
        private static readonly DateTime LongAgo = new DateTime(2020, 1, 1);

        // The source's monthly tables are not in the schema scripts: the payroll makes them each month.
        private static string SalaryTable(string name) =>
            "CREATE TABLE [dbo].[" + name + "]([EmployeeCode] [int] NOT NULL, [BandCode] [int] NOT NULL, [Amount] [float] NULL, [CurrencyCode] [tinyint] NULL, " +
            "[CurrencyAmount] [float] NULL, [AmountAcc] [float] NULL, [CurrencyAmountAcc] [float] NULL, [TempChangeValue] [float] NULL, [ArabicAmount] [nvarchar](255) NULL, " +
            "[CalculateNumber] [int] NULL, [EnglishAmount] [nvarchar](255) NULL, [SerialAuto] [int] IDENTITY(1,1) NOT NULL, [SpecialCostCenter] [nvarchar](50) NULL, " +
            "[StartDate] [datetime] NULL, [StartDateHijri] [nvarchar](10) NULL, [EndDate] [datetime] NULL, [EndDateHijri] [nvarchar](10) NULL, [RecordAddBy] [nvarchar](20) NULL, " +
            "[RecordAddDate] [datetime] NULL, [RecordLastChangeBy] [nvarchar](20) NULL, [RecordChangeDate] [datetime] NULL, [MDT] [datetime] NULL)";

        private static string EmployeeTable(string name) =>
            "CREATE TABLE [dbo].[" + name + "]([EmployeeCode] [int] NOT NULL, [Name] [nvarchar](100) NULL, [Arabic_Name] [nvarchar](100) NULL, [Sex] [bit] NULL, " +
            "[BirthDate] [datetime] NULL, [LevelCode] [tinyint] NULL, [LokerNumber] [float] NULL, [TotalSalary] [float] NULL, [Active] [tinyint] NULL, " +
            "[KeepHimActiveForOneMonth] [bit] NULL, [HRStatusCode] [int] NULL, [MDT] [datetime] NULL)";

        /// <summary>
        /// The start day is 20: a day before it keeps the given month, a day at or past it moves to
        /// the next month.
        /// </summary>
        private static void SetStartPeriod(TestDatabases dbs) =>
            dbs.InDestination("insert into ConfigParameter(ConfigKey,ConfigValue) values('StartPeriodTransaction','20')");

        /// <summary>
        /// The destination is SQLite, so its tables are listed from sqlite_master; under LIKE the
        /// '_' in a prefix such as "X_" matches any one character.
        /// </summary>
        private static List<string> DestinationTables(TestDatabases dbs, string prefix) =>
            dbs.FromDestination("select name from sqlite_master where type='table' and name like @prefix order by name", new { prefix = prefix + "%" })
                .Select(r => (string)r.name).ToList();

        [Fact]
        public void X_SalaryTransfer_BeforeStartDay_CreatesTheMonthTableAndUpdatesAChangedRowNotDoubled()
        {
            using (var dbs = new TestDatabases())
            {
                SetStartPeriod(dbs);
                dbs.InSource(SalaryTable("X_Salary_Details202401"));
                dbs.InSource("insert into X_Salary_Details202401(EmployeeCode,BandCode,Amount,CurrencyCode,StartDate) values(7,1,1000,1,@Today)", new { Today });
                dbs.InSource("insert into X_Salary_Details202401(EmployeeCode,BandCode,Amount) values(7,2,200)");

                // Day 19 is before the start day 20, so the month stays as given and the table
                // suffix is 202401.
                dbs.Repository.X_SalaryTransfer(2024, 1, 19, Today);
                dbs.InSource("update X_Salary_Details202401 set Amount=1500 where BandCode=1");
                // The second run finds the row it copied first and updates its Amount rather than
                // adding a copy of it.
                dbs.Repository.X_SalaryTransfer(2024, 1, 19, Today);

                var rows = dbs.FromDestination("select * from X_Salary_Details202401 order by BandCode");
                // Two rows, not four, with the changed Amount of 1500, show that rows are upserted
                // on their keys.
                Assert.Equal(new[] { "7:1:1500", "7:2:200" }, rows.Select(r => r.EmployeeCode + ":" + r.BandCode + ":" + r.Amount));
                Assert.Equal(Today, (DateTime)rows[0].StartDate);
                // Only the month table that was used is created in the destination.
                Assert.Equal(new[] { "X_Salary_Details202401" }, DestinationTables(dbs, "X_"));
            }
        }

        [Fact]
        public void X_EmployeeTransfer_BeforeStartDay_CreatesTheMonthTableAndUpdatesAChangedRowNotDoubled()
        {
            using (var dbs = new TestDatabases())
            {
                SetStartPeriod(dbs);
                dbs.InSource(EmployeeTable("X_Employees202401"));
                // This row fills the typed columns so the assertion below can check that bit,
                // tinyint and float values come through with the right types.
                dbs.InSource("insert into X_Employees202401(EmployeeCode,Name,Sex,BirthDate,LevelCode,LokerNumber,TotalSalary,Active,KeepHimActiveForOneMonth) values(7,'Sara',0,@LongAgo,2,12,5000,1,1)", new { LongAgo });
                dbs.InSource("insert into X_Employees202401(EmployeeCode,Name,Active) values(8,'Omar',1)");

                dbs.Repository.X_EmployeeTransfer(2024, 1, 19, Today);
                dbs.InSource("update X_Employees202401 set Name='Sara Ali', TotalSalary=6000 where EmployeeCode=7");
                dbs.Repository.X_EmployeeTransfer(2024, 1, 19, Today);

                var rows = dbs.FromDestination("select * from X_Employees202401 order by EmployeeCode");
                // Omar has no TotalSalary, and the null becomes an empty string when the text is
                // joined.
                Assert.Equal(new[] { "7:Sara Ali:6000", "8:Omar:" }, rows.Select(r => r.EmployeeCode + ":" + r.Name + ":" + r.TotalSalary));
                Assert.Equal(LongAgo, (DateTime)rows[0].BirthDate);
                // bit reads back as bool, tinyint as byte and float as double.
                Assert.Equal(new object[] { false, (byte)2, 12.0, (byte)1, true }, new object[] { rows[0].Sex, rows[0].LevelCode, rows[0].LokerNumber, rows[0].Active, rows[0].KeepHimActiveForOneMonth });
            }
        }

        [Fact]
        public void XTransfers_DayAtOrPastStartDay_UseNextMonthDecemberIntoJanuary_AndAMissingSourceTableCopiesNothing()
        {
            using (var dbs = new TestDatabases())
            {
                SetStartPeriod(dbs);
                // The month as given has a table in the source, the next month has none: nothing may be copied.
                dbs.InSource(SalaryTable("X_Salary_Details202412"));
                dbs.InSource("insert into X_Salary_Details202412(EmployeeCode,BandCode,Amount) values(7,1,1000)");
                dbs.InSource(EmployeeTable("X_Employees202402"));
                dbs.InSource("insert into X_Employees202402(EmployeeCode,Name) values(7,'Sara')");

                // The destination table for that month is still created, but stays empty.
                dbs.Repository.X_SalaryTransfer(2024, 12, 25, Today);
                // Day 20 equals the start day, so month 1 becomes month 2 and the existing source
                // table X_Employees202402 is copied.
                dbs.Repository.X_EmployeeTransfer(2024, 1, 20, Today);

                Assert.Equal(new[] { "X_Employees202402", "X_Salary_Details202501" }, DestinationTables(dbs, "X_"));
                Assert.Empty(dbs.FromDestination("select * from X_Salary_Details202501"));
                Assert.Equal("Sara", dbs.FromDestination("select Name from X_Employees202402").Single().Name);
            }
        }

        // The generic dashboard tables with their key columns, in DashBoard's order.
        private static readonly string[] GenericTables =
        {
            "WorkCube:Serial", "SectionsClose:SectionCode,PYear,Period", "RequiredDocumentsTypes:RequiredDocumentTypeCode", "RequiredDocuments:Serial",
            "Offset12:EmployeeCode,PYear", "Installment:Serial", "InstallmentDetails:Serial,InstallmentNumber", "HousingTypes:HousingTypeCode",
            "HousingBuildings:BuildingCode", "HousingTransaction:Serial", "HealthCard:EmployeeCode", "EmployeeCriminalInvestigation:EmployeeCode",
            "MarineCertificate:EmployeeCode", "RescueCertificate:EmployeeCode", "SkillTestCertificate:EmployeeCode", "WorkPermissions:EmployeeCode",
            "EmployeeDrivingLicence:EmployeeCode", "CoursesTypes:CourseTypeCode", "Courses:CourseCode", "CoursesPlanning:Serial"
        };

        [Fact]
        public void DashBoard_CopiesNewAndChangedRowsOfEveryTable_LeavesOlderRowsAlone()
        {
            using (var dbs = new TestDatabases())
            {
                // Each table gets one row with every key column set to 1 and MDT today;
                // "SectionsClose:SectionCode,PYear,Period", for example, becomes
                // values(1,1,1,@Today).
                foreach (var table in GenericTables.Select(t => t.Split(':')))
                    dbs.InSource("insert into " + table[0] + "(" + table[1] + ",MDT) values(" + string.Join(",", table[1].Split(',').Select(k => "1")) + ",@Today)", new { Today });
                dbs.InSource("update Courses set Name='Safety' where CourseCode=1");
                // An existing destination row with the same key must be updated to the source's
                // name, not duplicated.
                dbs.InDestination("insert into Courses(CourseCode,Name) values(1,'Old name')");
                // Stamped long ago, so DashBoard must not copy it.
                dbs.InSource("insert into Courses(CourseCode,Name,MDT) values(2,'Old course',@LongAgo)", new { LongAgo });
                // A second row sharing Serial 1 shows that InstallmentDetails is keyed on both
                // columns, so both rows arrive.
                dbs.InSource("insert into InstallmentDetails(Serial,InstallmentNumber,MDT) values(1,2,@Today)", new { Today });

                // MilitaryData, StaffRoomsTypes and StaffRooms are not in the generic list, so
                // they are seeded by hand with their own columns.
                dbs.InSource("insert into MilitaryData(EmployeeCode,District,MilitaryDate,MDT) values(1,'North',@LongAgo,@Today)", new { LongAgo, Today });
                dbs.InSource("insert into MilitaryData(EmployeeCode,District,MDT) values(2,'New district',@Today)", new { Today });
                dbs.InDestination("insert into MilitaryData(EmployeeCode,District) values(2,'Old district')");
                // An old row is left in the source only, so the assertion below shows it was not
                // copied.
                dbs.InSource("insert into MilitaryData(EmployeeCode,District,MDT) values(3,'Old',@LongAgo)", new { LongAgo });
                dbs.InSource("insert into StaffRoomsTypes(RoomTypeCode,Name,MDT) values(1,'Single',@Today)", new { Today });
                dbs.InSource("insert into StaffRooms(RoomNumber,RoomTypeCode,Capacity,Closed,MDT) values('R1',1,1,0,@Today)", new { Today });
                dbs.InSource("insert into StaffRooms(RoomNumber,RoomTypeCode,Capacity,Closed,MDT) values('R2',1,4,1,@Today)", new { Today });
                // R2 already exists with capacity 2 and must become the source's capacity 4 and
                // Closed set.
                dbs.InDestination("insert into StaffRooms(RoomNumber,RoomTypeCode,Capacity) values('R2',1,2)");

                Assert.True(dbs.Repository.DashBoard());

                // Courses and InstallmentDetails are left out because they are checked for their
                // own row counts below; the table name is the failure message.
                foreach (var table in GenericTables.Select(t => t.Split(':')[0]).Except(new[] { "Courses", "InstallmentDetails" }))
                    Assert.True(1 == dbs.FromDestination("select * from " + table).Count, table);
                // Only course 1, renamed, is present; the old course 2 was not copied.
                Assert.Equal(new[] { "1:Safety" }, dbs.FromDestination("select CourseCode, Name from Courses").Select(r => r.CourseCode + ":" + r.Name));
                Assert.Equal(new[] { "1:1", "1:2" }, dbs.FromDestination("select Serial, InstallmentNumber from InstallmentDetails order by InstallmentNumber").Select(r => r.Serial + ":" + r.InstallmentNumber));
                Assert.Equal(new[] { "1:North", "2:New district" }, dbs.FromDestination("select EmployeeCode, District from MilitaryData order by EmployeeCode").Select(r => r.EmployeeCode + ":" + r.District));
                Assert.Equal(LongAgo, (DateTime)dbs.FromDestination("select MilitaryDate from MilitaryData where EmployeeCode=1").Single().MilitaryDate);
                Assert.Equal("Single", dbs.FromDestination("select Name from StaffRoomsTypes").Single().Name);
                // Closed reads back as a bool, which prints as False or True.
                Assert.Equal(new[] { "R1:1:False", "R2:4:True" }, dbs.FromDestination("select RoomNumber, Capacity, Closed from StaffRooms order by RoomNumber").Select(r => r.RoomNumber + ":" + r.Capacity + ":" + r.Closed));
            }
        }

        [Fact]
        public void DashBoard_RowTheDestinationRefuses_IsLoggedAndTheRestGoesOn()
        {
            using (var dbs = new TestDatabases())
            {
                // The destination tables are rebuilt with Name NOT NULL so that the rows with a
                // null name are refused.
                dbs.InDestination("drop table StaffRoomsTypes");
                dbs.InDestination("CREATE TABLE [dbo].[StaffRoomsTypes]([RoomTypeCode] [int] NOT NULL, [Name] [nvarchar](100) NOT NULL, [Arabic_Name] [nvarchar](100) NULL, PRIMARY KEY ([RoomTypeCode]))");
                dbs.InDestination("drop table Courses");
                dbs.InDestination("CREATE TABLE [dbo].[Courses]([CourseCode] [int] NOT NULL, [Name] [nvarchar](100) NOT NULL, [Arabic_Name] [nvarchar](100) NULL, PRIMARY KEY ([CourseCode]))");
                dbs.InSource("insert into StaffRoomsTypes(RoomTypeCode,Name,MDT) values(1,null,@Today)", new { Today });
                dbs.InSource("insert into StaffRoomsTypes(RoomTypeCode,Name,MDT) values(2,'Double',@Today)", new { Today });
                dbs.InSource("insert into Courses(CourseCode,Name,MDT) values(1,null,@Today)", new { Today });
                dbs.InSource("insert into Courses(CourseCode,Name,MDT) values(2,'Safety',@Today)", new { Today });
                dbs.InSource("insert into CoursesPlanning(Serial,MDT) values(5,@Today)", new { Today });
                // The current length of the log is taken so that only the text this run adds is
                // checked.
                var logged = TestDatabases.ErrorLength();

                Assert.True(dbs.Repository.DashBoard());

                var log = TestDatabases.ErrorsSince(logged);
                // Each failure is logged under its own transfer name, with the time after it.
                Assert.Contains(" In StaffRoomsTypesTransfer List on Time:  ", log);
                Assert.Contains(" In CoursesTransfer List on Time:  ", log);
                // The refused row is lost, but the other row of the same table is still copied.
                Assert.Equal(2, (int)dbs.FromDestination("select RoomTypeCode from StaffRoomsTypes").Single().RoomTypeCode);
                Assert.Equal(2, (int)dbs.FromDestination("select CourseCode from Courses").Single().CourseCode);
                // CoursesPlanning comes after Courses in the order DashBoard copies, so its row
                // shows the run continued past the failure.
                Assert.Single(dbs.FromDestination("select * from CoursesPlanning"));
            }
        }

        [Fact]
        public void GetEmployeeAttendance_JoinsVacationAndApprovedPermissionNames_MissingMonthGivesEmptyList()
        {
            using (var dbs = new TestDatabases())
            {
                // The monthly attendance table is created by hand in the destination, since the
                // schema scripts have none.
                dbs.InDestination("CREATE TABLE [dbo].[TimeAttend202401]([EmployeeCode] [int] NOT NULL, [Date] [datetime] NOT NULL, [AcTimeIn] [nvarchar](5) NULL, [AcTimeOut] [nvarchar](5) NULL, " +
                    "[VacationCode] [tinyint] NULL, [ComeLateMinutes] [int] NULL, [OutEarlyMinutes] [int] NULL, [TimeIn2] [nvarchar](8) NULL, [TimeOut2] [nvarchar](8) NULL, " +
                    "[DateHijri] [nvarchar](10) NULL, PRIMARY KEY ([EmployeeCode], [Date]))");
                DateTime day1 = new DateTime(2024, 1, 1), day2 = new DateTime(2024, 1, 2), day3 = new DateTime(2024, 1, 3);
                dbs.InDestination("insert into VacationType(VacationCode,Name,Arabic_Name) values(1,'Annual','سنوية')");
                dbs.InDestination("insert into TimePermissionsTypes(TimePermissionsSystemTypeCode,Name,Arabic_Name) values(4,'Errand','مأمورية')");
                dbs.InDestination("insert into WF_PermissionRequest(PermissionRequestId,EmployeeId,PermissionsDate,HRApproval,TimePermissionCode,TotalMinutes) values(1,7,@day2,1,4,60)", new { day2 });
                // HRApproval 0 means the day-3 request must not be joined.
                dbs.InDestination("insert into WF_PermissionRequest(PermissionRequestId,EmployeeId,PermissionsDate,HRApproval,TimePermissionCode,TotalMinutes) values(2,7,@day3,0,4,30)", new { day3 });
                dbs.InDestination("insert into TimeAttend202401(EmployeeCode,Date,VacationCode) values(7,@day1,1)", new { day1 });
                dbs.InDestination("insert into TimeAttend202401(EmployeeCode,Date,AcTimeIn,AcTimeOut,ComeLateMinutes) values(7,@day2,'08:10','15:00',10)", new { day2 });
                dbs.InDestination("insert into TimeAttend202401(EmployeeCode,Date,AcTimeIn) values(7,@day3,'08:00')", new { day3 });
                // Employee 8's row must be left out of employee 7's result.
                dbs.InDestination("insert into TimeAttend202401(EmployeeCode,Date,AcTimeIn) values(8,@day1,'09:00')", new { day1 });

                var rows = dbs.Repository.GetEmployeeAttendance(7, 2024, 1).OrderBy(r => r.Date).ToList();

                Assert.Equal(new[] { day1, day2, day3 }, rows.Select(r => r.Date));
                Assert.Equal(new[] { "Annual", "سنوية" }, new[] { rows[0].Name, rows[0].Arabic_Name });
                Assert.Equal(new object[] { "08:10", "15:00", 10, "Errand", "مأمورية", 60 }, new object[] { rows[1].AcTimeIn, rows[1].AcTimeOut, rows[1].ComeLateMinutes, rows[1].PermNameEn, rows[1].PermNameAr, rows[1].TotalMinutes });
                // Day 3 has neither a vacation code nor an approved permission, so every joined
                // column is null.
                Assert.Equal(new object[] { null, null, null }, new object[] { rows[2].PermNameEn, rows[2].TotalMinutes, rows[2].Name });
                // Month 2 has no TimeAttend table, and the query returns an empty list instead of
                // throwing.
                Assert.Empty(dbs.Repository.GetEmployeeAttendance(7, 2024, 2));
            }
        }
    }
}
