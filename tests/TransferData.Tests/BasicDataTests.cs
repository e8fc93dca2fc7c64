/*
 * Checks BasiData, which copies lookup tables such as cost centres, vacation types, divisions,
 * departments, currencies, Org4, positions and holidays from the source to the destination. It
 * also checks the single-table CurrenciesTransfer and ContractsTransfer. Source rows carry an MDT
 * stamp, and only rows inside the transfer window are copied. Settings passed to TestDatabases
 * move the window (StartTransferDate) or narrow the copy (WorkedByTrigger). Rerunning the job
 * after a source update checks that existing destination rows are updated rather than duplicated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TransferData.Tests
{
    public class BasicDataTests
    {
        /// <summary>
        /// Today lies inside the default window and LongAgo outside it, so D2 appears only once
        /// StartTransferDate moves the window back before 2020.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;
        private static readonly DateTime LongAgo = new DateTime(2020, 1, 1);

        /// <summary>
        /// Department P1 and Org4 O4 both point at division D1, so the copy has to keep those
        /// references intact.
        /// </summary>
        private static void SeedSource(TestDatabases dbs)
        {
            dbs.InSource("insert into CostCenters(CostCenterCode,Name,MDT) values(5,'Cost center',@Today)", new { Today });
            dbs.InSource("insert into VacationType(VacationCode,Name,Arabic_Name,MDT) values(1,'Annual','سنوية',@Today)", new { Today });
            dbs.InSource("insert into Divisions(DivisionCode,Name,Closed,MDT) values('D1','Sales',0,@Today)", new { Today });
            dbs.InSource("insert into Divisions(DivisionCode,Name,Closed,MDT) values('D2','Old',0,@LongAgo)", new { LongAgo });
            dbs.InSource("insert into Departments(DepartmentCode,DivisionCode,Name,Closed,MDT) values('P1','D1','Retail',0,@Today)", new { Today });
            dbs.InSource("insert into Currencies(CurrencyCode,Name,MDT) values(1,'Riyal',@Today)", new { Today });
            dbs.InSource("insert into Org4(Org4Code,Name,FatherCode,MDT) values('O4','Region','D1',@Today)", new { Today });
        }

        [Fact]
        public void BasiData_WithoutTriggers_CopiesChangedRowsOfEveryTableAndUpdatesExistingOnes()
        {
            using (var dbs = new TestDatabases())
            {
                SeedSource(dbs);

                // BasiData reports success with true; only the first run's result is checked.
                Assert.True(dbs.Repository.BasiData());
                dbs.InSource("update Divisions set Name='Sales and marketing' where DivisionCode='D1'");
                dbs.InSource("update Org4 set Name='North region' where Org4Code='O4'");
                dbs.Repository.BasiData();

                // A single D1 row carrying the new name shows that the old D2 was skipped and that
                // the rerun updated D1 in place.
                Assert.Equal(new[] { "D1:Sales and marketing" }, dbs.FromDestination("select DivisionCode, Name from Divisions").Select(r => r.DivisionCode + ":" + r.Name));
                Assert.Equal("D1", dbs.FromDestination("select DivisionCode from Departments where DepartmentCode='P1'").Single().DivisionCode);
                Assert.Equal("Cost center", dbs.FromDestination("select Name from CostCenters where CostCenterCode=5").Single().Name);
                Assert.Equal("Annual", dbs.FromDestination("select Name from VacationType").Single().Name);
                Assert.Equal("Riyal", dbs.FromDestination("select Name from Currencies").Single().Name);
                Assert.Equal(new[] { "North region:D1" }, dbs.FromDestination("select Name, FatherCode from Org4").Select(r => r.Name + ":" + r.FatherCode));
            }
        }

        [Fact]
        public void BasiData_PositionWithATextCode_IsUpdatedOnTheSecondRun()
        {
            using (var dbs = new TestDatabases())
            {
                // PositionCode is text rather than a number, and the rerun must find the row by
                // that code.
                dbs.InSource("insert into Positions(PositionCode,Name,MDT) values('MGR','Manager',@Today)", new { Today });
                var length = TestDatabases.ErrorLength();

                dbs.Repository.BasiData();
                dbs.InSource("update Positions set Name='General manager'");
                dbs.Repository.BasiData();

                // An empty log shows that updating a text-keyed row raised no error.
                Assert.Equal("", TestDatabases.ErrorsSince(length));
                Assert.Equal(new[] { "MGR:General manager" }, dbs.FromDestination("select PositionCode, Name from Positions").Select(r => r.PositionCode + ":" + r.Name));
            }
        }

        [Fact]
        public void BasiData_HolidayTheDestinationRefuses_KeepsThisYearsCalendar()
        {
            using (var dbs = new TestDatabases())
            {
                var newYear = new DateTime(Today.Year, 1, 1);
                // The destination HolidaysMap is recreated with Name NOT NULL, so the source
                // holiday with a null name (Serial 2) is refused on insert.
                dbs.InDestination("drop table HolidaysMap");
                dbs.InDestination("CREATE TABLE [dbo].[HolidaysMap]([DayDate] [datetime] NULL, [Name] [nvarchar](100) NOT NULL, [Arabic_Name] [nvarchar](100) NULL, [Type] [tinyint] NULL, [MyYear] [int] NULL, [OnlyReligionCode] [tinyint] NULL, [DayDateHijri] [nvarchar](10) NULL)");
                dbs.InDestination("insert into HolidaysMap(DayDate,Name) values(@newYear,'New year')", new { newYear });
                dbs.InSource("insert into HolidaysMap(Serial,DayDate,Name) values(1,@newYear,'New year day')", new { newYear });
                dbs.InSource("insert into HolidaysMap(Serial,DayDate,Name) values(2,@day,null)", new { day = newYear.AddDays(1) });
                var logged = TestDatabases.ErrorLength();

                dbs.Repository.BasiData();

                // The failure is logged under HolidyMapTransfer. The destination still holds only
                // its own holiday under its old name, so the refused copy leaves that year's
                // calendar as it was rather than emptied or partly replaced.
                Assert.Contains(" In HolidyMapTransfer on Time:  ", TestDatabases.ErrorsSince(logged));
                Assert.Equal("New year", dbs.FromDestination("select Name from HolidaysMap").Single().Name);
            }
        }

        [Fact]
        public void BasiData_WithTriggers_CopiesOnlyCostCentersAndVacationTypes()
        {
            // With WorkedByTrigger set, the other tables are left out of BasiData and the run
            // still reports true.
            using (var dbs = new TestDatabases(new Dictionary<string, string> { ["WorkedByTrigger"] = "true" }))
            {
                SeedSource(dbs);

                Assert.True(dbs.Repository.BasiData());

                Assert.Single(dbs.FromDestination("select * from CostCenters"));
                Assert.Single(dbs.FromDestination("select * from VacationType"));
                Assert.Empty(dbs.FromDestination("select * from Divisions"));
                Assert.Empty(dbs.FromDestination("select * from Currencies"));
            }
        }

        [Fact]
        public void BasiData_StartTransferDate_MovesTheWindow()
        {
            // 2019-06-01 is earlier than LongAgo, so rows stamped in 2020 now fall inside the
            // window.
            using (var dbs = new TestDatabases(new Dictionary<string, string> { ["StartTransferDate"] = "2019-06-01" }))
            {
                SeedSource(dbs);

                dbs.Repository.BasiData();

                Assert.Equal(new[] { "D1", "D2" }, dbs.FromDestination("select DivisionCode from Divisions order by DivisionCode").Select(r => (string)r.DivisionCode));
            }
        }

        [Fact]
        public void CurrenciesAndContractsTransfer_CopyTheirOwnTableOnly()
        {
            using (var dbs = new TestDatabases())
            {
                SeedSource(dbs);
                dbs.InSource("insert into Contract(ContractCode,Name,MDT) values(3,'Yearly',@Today)", new { Today });

                // Each call copies only its own table, which is why Divisions stays empty though
                // seeded. The first copied currency is expected to get Serial 1 in the
                // destination.
                dbs.Repository.CurrenciesTransfer();
                dbs.Repository.ContractsTransfer();

                Assert.Equal(1, (int)dbs.FromDestination("select Serial from Currencies where CurrencyCode=1").Single().Serial);
                Assert.Equal("Yearly", dbs.FromDestination("select Name from Contract where ContractCode=3").Single().Name);
                Assert.Empty(dbs.FromDestination("select * from Divisions"));
            }
        }
    }
}
