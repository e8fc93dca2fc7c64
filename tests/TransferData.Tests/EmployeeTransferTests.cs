/*
 * Checks the employee jobs that copy from the source payroll database to the destination.
 * SalaryDetailsTransfer and DeleteSalaryDetailsBandCodeTransfer handle salary items, and
 * GeneratorRandomPassword makes passwords. EmployeeTransfer inserts or updates employees, creates
 * their logins (SecurityUser) with groups, locations and section rights, assigns default workflow
 * tracks, copies related tables and removes employees the source no longer has. SeedEmployeeSetup
 * lays down the configuration, groups, locations and tracks EmployeeTransfer reads, and
 * AddSourceEmployee adds an employee inside the change window. Settings passed to TestDatabases
 * and the SyncEmployeeNow config row change what is copied, and several tests run a job twice to
 * show a rerun updates instead of duplicating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TransferData.Tests
{
    public class EmployeeTransferTests
    {
        /// <summary>
        /// Today falls inside the change window and LongAgo outside it.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;
        private static readonly DateTime LongAgo = new DateTime(2020, 1, 1);

        private static void SeedSalaries(TestDatabases dbs)
        {
            // Employee 1's HR status is active while its Active flag is 0, and employee 2 is the
            // reverse. Which one gets copied shows which flag the country setting uses.
            dbs.InSource("insert into HRStatus(HRStatusCode,HRActive) values(1,1)");
            dbs.InSource("insert into HRStatus(HRStatusCode,HRActive) values(2,0)");
            dbs.InSource("insert into Employees(EmployeeCode,HRStatusCode,Active) values(1,1,0)");
            dbs.InSource("insert into Employees(EmployeeCode,HRStatusCode,Active) values(2,2,1)");
            dbs.InSource("insert into Salary_Details(EmployeeCode,BandCode,Amount,MDT) values(1,10,100,@Today)", new { Today });
            // Band 20 of employee 1 is stamped outside the window and is expected not to be
            // copied.
            dbs.InSource("insert into Salary_Details(EmployeeCode,BandCode,Amount,MDT) values(1,20,50,@LongAgo)", new { LongAgo });
            dbs.InSource("insert into Salary_Details(EmployeeCode,BandCode,Amount,MDT) values(2,10,300,@Today)", new { Today });
        }

        /// <summary>
        /// Each row becomes "employee:band:amount", ordered so the assertions can compare whole
        /// sequences.
        /// </summary>
        private static IEnumerable<string> Salaries(TestDatabases dbs) =>
            dbs.FromDestination("select EmployeeCode, BandCode, Amount from Salary_Details order by EmployeeCode, BandCode")
                .Select(r => (string)(r.EmployeeCode + ":" + r.BandCode + ":" + r.Amount));

        [Fact]
        public void SalaryDetailsTransfer_SaudiArabia_CopiesChangedItemsOfHRActiveEmployeesAndUpdatesThem()
        {
            using (var dbs = new TestDatabases())
            {
                SeedSalaries(dbs);

                // With the default country, only employee 1 (active by HR status) is copied, and
                // the rerun changes its amount to 150 in place.
                dbs.Repository.SalaryDetailsTransfer();
                dbs.InSource("update Salary_Details set Amount=150 where EmployeeCode=1 and BandCode=10");
                dbs.Repository.SalaryDetailsTransfer();

                Assert.Equal(new[] { "1:10:150" }, Salaries(dbs));
            }
        }

        [Fact]
        public void SalaryDetailsTransfer_OtherCountry_TakesActiveFromEmployees()
        {
            // With Country EG the Active column decides instead, so only employee 2 is copied.
            using (var dbs = new TestDatabases(new Dictionary<string, string> { ["Country"] = "EG" }))
            {
                SeedSalaries(dbs);

                dbs.Repository.SalaryDetailsTransfer();

                Assert.Equal(new[] { "2:10:300" }, Salaries(dbs));
            }
        }

        [Fact]
        public void DeleteSalaryDetailsBandCodeTransfer_RemovesOnlyItemsTheSourceNoLongerHas()
        {
            using (var dbs = new TestDatabases())
            {
                SeedSalaries(dbs);
                // Destination band 30 of employee 1 has no source row and is removed, while the
                // other two have source rows and keep their amounts. Source band 20 is not added,
                // so this step only deletes.
                dbs.InDestination("insert into Salary_Details(EmployeeCode,BandCode,Amount) values(1,10,100)");
                dbs.InDestination("insert into Salary_Details(EmployeeCode,BandCode,Amount) values(1,30,70)");
                dbs.InDestination("insert into Salary_Details(EmployeeCode,BandCode,Amount) values(2,10,300)");

                dbs.Repository.DeleteSalaryDetailsBandCodeTransfer();

                Assert.Equal(new[] { "1:10:100", "2:10:300" }, Salaries(dbs));
            }
        }

        [Fact]
        public void GeneratorRandomPassword_GivesSixCharactersFromItsSet()
        {
            using (var dbs = new TestDatabases())
            {
                // All fifty calls must give six characters from the set, and at least two must
                // differ, so the result is not constant.
                var passwords = Enumerable.Range(0, 50).Select(i => dbs.Repository.GeneratorRandomPassword()).ToList();

                Assert.All(passwords, password => Assert.Matches("^[ABCFGKMNOPQH0-9]{6}$", password));
                Assert.True(passwords.Distinct().Count() > 1);
            }
        }

        /// <summary>
        /// Section S1, HR statuses 1 (active) and 2 (inactive), the password settings, group 7 for level 2 and
        /// general type 3, default group 9, main location 1, and one default track of each kind (6 is not default).
        /// </summary>
        private static void SeedEmployeeSetup(TestDatabases dbs)
        {
            dbs.InSource("insert into Sections(SectionCode,Name) values('S1','Sales')");
            dbs.InSource("insert into HRStatus(HRStatusCode,HRActive) values(1,1)");
            dbs.InSource("insert into HRStatus(HRStatusCode,HRActive) values(2,0)");
            // With WorkedByRandomPassword false, a new login's Password is this default, as the
            // first EmployeeTransfer test expects.
            dbs.InDestination("insert into ConfigParameter(ConfigKey,ConfigValue) values('DefualtPassword','Welcome1')");
            dbs.InDestination("insert into ConfigParameter(ConfigKey,ConfigValue) values('WorkedByRandomPassword','false')");
            // Starts false. The window test sets it to true and expects EmployeeTransfer to set it
            // back.
            dbs.InDestination("insert into ConfigParameter(ConfigKey,ConfigValue) values('SyncEmployeeNow','false')");
            // Group 7 is tied to general type 3 and level 2, which AddSourceEmployee gives by
            // default, so new logins get group 7. Group 9, marked default, is the fallback.
            dbs.InDestination("insert into SecurityGroup(SecurityGroupCode,IsDefault) values(7,0)");
            dbs.InDestination("insert into SecurityGroup(SecurityGroupCode,IsDefault) values(9,1)");
            dbs.InDestination("insert into SecurityGroupGeneralTypes(SecurityGroupCode,GeneralTypeCode) values(7,3)");
            dbs.InDestination("insert into SecurityGrouplevels(SecurityGroupCode,LevelCode) values(7,2)");
            // Location 1 is the main one and is used for a login whose employee has no location.
            dbs.InDestination("insert into Location(LocationCode,Name,IsMain) values(1,'Head office',1)");
            // Track 1 lands in WF_EmployeeTrack. Tracks 2 to 5 land in WF_OtherEmployeeTrack, with
            // their vacation, general request, time permission or letter code as OtherCode; for
            // example, the time permission track gives "4:4:6".
            dbs.InDestination("insert into WF_Track(TrackId,RequestTypeId,IsDefault) values(1,1,1)");
            dbs.InDestination("insert into WF_Track(TrackId,RequestTypeId,VacationCode,IsDefault) values(2,2,1,1)");
            dbs.InDestination("insert into WF_Track(TrackId,RequestTypeId,GeneralRequestTypeCode,IsDefault) values(3,3,5,1)");
            dbs.InDestination("insert into WF_Track(TrackId,RequestTypeId,TimePermissionCode,IsDefault) values(4,4,6,1)");
            dbs.InDestination("insert into WF_Track(TrackId,RequestTypeId,LetterAuthenticationCode,IsDefault) values(5,5,7,1)");
            dbs.InDestination("insert into WF_Track(TrackId,RequestTypeId,IsDefault) values(6,6,0)");
        }

        /// <summary>
        /// By default the employee is at location 4, level 2, general type 3, HR status 1 and
        /// Active, hired in 2020 and stamped today. A null location is stored as null.
        /// </summary>
        private static void AddSourceEmployee(TestDatabases dbs, int code, string name, byte? location = 4, byte level = 2, int hrStatus = 1, DateTime? mdt = null, DateTime? hiring = null)
        {
            dbs.InSource("insert into Employees(EmployeeCode,Name,Arabic_Name,SectionCode,LocationCode,LevelCode,GeneralTypeCode,HRStatusCode,Active,HiringDate,MDT) " +
                "values(@code,@name,@name,'S1',@location,@level,3,@hrStatus,1,@hiring,@mdt)",
                new { code, name, location, level, hrStatus, hiring = hiring ?? LongAgo, mdt = mdt ?? Today });
        }

        /// <summary>
        /// Single makes a test fail if an employee has no login or more than one.
        /// </summary>
        private static dynamic Login(TestDatabases dbs, int employeeCode) =>
            dbs.FromDestination("select * from SecurityUser where EmployeeCode=@employeeCode", new { employeeCode }).Single();

        [Fact]
        public void EmployeeTransfer_CopiesEmployeesWithLoginsTracksAndRelatedTablesAndRemovesDeletedOnes()
        {
            using (var dbs = new TestDatabases())
            {
                SeedEmployeeSetup(dbs);
                AddSourceEmployee(dbs, 100, "Alice");
                AddSourceEmployee(dbs, 101, "New name", location: 5);
                dbs.InSource("insert into EmployeesExtend(EmployeeExtendCode,ResidenceNumber) values(100,'R1')");
                dbs.InSource("insert into EmployeeEducationData(EmployeeCode,EducationDescription,MDT) values(100,'BSc',@Today)", new { Today });
                dbs.InSource("insert into EmployeeData(EmployeeCode,MDT) values(100,@Today)", new { Today });
                dbs.InSource("insert into Foundations(FoundationCode,Name,MDT) values(1,'Foundation',@Today)", new { Today });
                dbs.InSource("insert into Establishments(EstablishmentCode,Name,MDT) values(2,'Establishment',@Today)", new { Today });
                dbs.InSource("insert into EmployeeLaborOffice(EmployeeCode,MDT) values(100,@Today)", new { Today });
                // 101 is already there with a login at location 3; 999 is no longer in the source.
                dbs.InDestination("insert into Employees(EmployeeCode,Name,SectionCode,LocationCode) values(101,'Old name','S1',3)");
                dbs.InDestination("insert into SecurityUser(SecurityUserCode,UserName,EmployeeCode,IsActive) values(50,'101',101,1)");
                dbs.InDestination("insert into SecurityUserLocation(SecurityUserCode,LocationCode) values(50,3)");
                dbs.InDestination("insert into SecurityUserSection(SecurityUserCode,SectionCode,FullOption,Salaries) values(70,'S1',1,1)");
                dbs.InDestination("insert into Employees(EmployeeCode,Name,SectionCode) values(999,'Gone','S1')");
                dbs.InDestination("insert into SecurityUser(SecurityUserCode,UserName,EmployeeCode) values(60,'999',999)");
                dbs.InDestination("insert into SecurityUserLocation(SecurityUserCode,LocationCode) values(60,1)");
                dbs.InDestination("insert into SecurityUserFavoriteMenu(SecurityUserCode) values(60)");
                dbs.InDestination("insert into SecurityUserEmployee(SecurityUserCode,EmployeeCode) values(70,999)");
                dbs.InDestination("insert into WF_EmployeeTrack(EmployeeId,RequestTypeId,TrackId) values(999,1,1)");
                dbs.InDestination("insert into WF_OtherEmployeeTrack(EmployeeId,RequestTypeId,TrackId,OtherCode) values(999,2,2,1)");
                dbs.InDestination("insert into EmployeesExtend(EmployeeExtendCode) values(999)");
                dbs.InDestination("insert into EmployeeEducationData(EmployeeCode) values(999)");
                var errors = TestDatabases.ErrorLength();

                // Running the job twice checks that a rerun neither duplicates rows nor logs an
                // error.
                dbs.Repository.EmployeeTransfer();
                dbs.Repository.EmployeeTransfer();

                Assert.Equal("", TestDatabases.ErrorsSince(errors));
                // Employee 100 is inserted at location 4, 101 takes the source's name and location
                // 5, and 999 is gone.
                Assert.Equal(new[] { "100:Alice:4", "101:New name:5" },
                    dbs.FromDestination("select EmployeeCode, Name, LocationCode from Employees order by EmployeeCode").Select(r => r.EmployeeCode + ":" + r.Name + ":" + r.LocationCode));
                var login = Login(dbs, 100);
                // The new login uses the employee code as its user name, has the default password
                // and group 7, and is active.
                Assert.Equal(new object[] { "100", "Welcome1", 7, true }, new object[] { login.UserName, login.Password, (int)login.SecurityGroupCode, login.IsActive });
                // Existing login 50 follows its employee from location 3 to 5, and the new login
                // gets location 4. Login 60's location was removed along with employee 999.
                Assert.Equal(new[] { "50:5", login.SecurityUserCode + ":4" },
                    dbs.FromDestination("select SecurityUserCode, LocationCode from SecurityUserLocation order by SecurityUserCode").Select(r => r.SecurityUserCode + ":" + r.LocationCode));
                // User 70's full rights on section S1 give it a row for the new employee 100 at
                // location 4. Its row for 999 is removed, and 101, which was only updated, gets no
                // row.
                Assert.Equal(new[] { "70:100:4:True" },
                    dbs.FromDestination("select * from SecurityUserEmployee").Select(r => r.SecurityUserCode + ":" + r.EmployeeCode + ":" + r.LocationCode + ":" + r.FullOption));
                Assert.Equal(new[] { "1:1" }, dbs.FromDestination("select RequestTypeId, TrackId from WF_EmployeeTrack where EmployeeId=100").Select(r => r.RequestTypeId + ":" + r.TrackId));
                // Only default tracks are assigned, one per request type, and the non-default
                // track 6 is absent.
                Assert.Equal(new[] { "2:2:1", "3:3:5", "4:4:6", "5:5:7" },
                    dbs.FromDestination("select RequestTypeId, TrackId, OtherCode from WF_OtherEmployeeTrack where EmployeeId=100 order by RequestTypeId").Select(r => r.RequestTypeId + ":" + r.TrackId + ":" + r.OtherCode));
                // Deleting employee 999 also deletes its tracks, its login and its favourite menu
                // rows.
                Assert.Empty(dbs.FromDestination("select EmployeeId from WF_EmployeeTrack where EmployeeId=999 union all select EmployeeId from WF_OtherEmployeeTrack where EmployeeId=999"));
                Assert.Empty(dbs.FromDestination("select SecurityUserCode from SecurityUser where EmployeeCode=999 union all select SecurityUserCode from SecurityUserFavoriteMenu"));
                // Single also shows that the destination rows for 999 were removed from
                // EmployeesExtend and EmployeeEducationData while the source rows for 100 were
                // copied.
                Assert.Equal("R1", dbs.FromDestination("select * from EmployeesExtend").Single().ResidenceNumber);
                Assert.Equal("BSc", dbs.FromDestination("select * from EmployeeEducationData").Single().EducationDescription);
                Assert.Single(dbs.FromDestination("select * from EmployeeData where EmployeeCode=100"));
                Assert.Equal("Foundation", dbs.FromDestination("select Name from Foundations where FoundationCode=1").Single().Name);
                Assert.Equal("Establishment", dbs.FromDestination("select Name from Establishments where EstablishmentCode=2").Single().Name);
                Assert.Single(dbs.FromDestination("select * from EmployeeLaborOffice where EmployeeCode=100"));
            }
        }

        [Fact]
        public void EmployeeTransfer_NoGroupForLevelAndNoLocation_LoginGetsDefaultGroupAndMainLocation()
        {
            using (var dbs = new TestDatabases())
            {
                SeedEmployeeSetup(dbs);
                // Level 8 has no group and the location is null, so the login falls back to
                // default group 9 and main location 1.
                AddSourceEmployee(dbs, 100, "Alice", location: null, level: 8);

                dbs.Repository.EmployeeTransfer();

                var login = Login(dbs, 100);
                Assert.Equal(9, (int)login.SecurityGroupCode);
                Assert.Equal(1, (int)dbs.FromDestination("select LocationCode from SecurityUserLocation where SecurityUserCode=@code", new { code = login.SecurityUserCode }).Single().LocationCode);
            }
        }

        [Fact]
        public void EmployeeTransfer_EmployeeWithoutLocation_IsUpdatedOnTheSecondRun()
        {
            using (var dbs = new TestDatabases())
            {
                SeedEmployeeSetup(dbs);
                AddSourceEmployee(dbs, 100, "Alice", location: null);
                var errors = TestDatabases.ErrorLength();

                // The employee's location stays null in the destination, and the second run must
                // still find and update this employee.
                dbs.Repository.EmployeeTransfer();
                dbs.InSource("update Employees set Name='Alice Smith', Mobile='0500000002'");
                dbs.Repository.EmployeeTransfer();

                Assert.Equal("", TestDatabases.ErrorsSince(errors));
                // The empty last part shows that LocationCode stays null on the employee after
                // both runs.
                Assert.Equal(new[] { "Alice Smith:0500000002:" }, dbs.FromDestination("select Name, Mobile, LocationCode from Employees").Select(r => r.Name + ":" + r.Mobile + ":" + r.LocationCode));
            }
        }

        [Fact]
        public void EmployeeTransfer_CloseOtherThanTwo_CopiesEmployeeAndTracksWithoutLogin()
        {
            // Close set to 1 leaves out the login step: the employee and its track arrive, but no
            // SecurityUser or location rows.
            using (var dbs = new TestDatabases(new Dictionary<string, string> { ["Close"] = "1" }))
            {
                SeedEmployeeSetup(dbs);
                AddSourceEmployee(dbs, 100, "Alice");

                dbs.Repository.EmployeeTransfer();

                Assert.Single(dbs.FromDestination("select * from Employees where EmployeeCode=100"));
                Assert.Single(dbs.FromDestination("select * from WF_EmployeeTrack where EmployeeId=100"));
                Assert.Empty(dbs.FromDestination("select * from SecurityUser"));
                Assert.Empty(dbs.FromDestination("select * from SecurityUserLocation"));
            }
        }

        [Fact]
        public void EmployeeTransfer_EmployeesOutsideTheWindow_LeftAloneUntilSyncEmployeeNow()
        {
            using (var dbs = new TestDatabases())
            {
                SeedEmployeeSetup(dbs);
                // Employee 200 was changed two months ago, outside the window, and 201 is hired
                // next week, so the first run copies neither.
                AddSourceEmployee(dbs, 200, "Changed long ago", mdt: Today.AddMonths(-2));
                AddSourceEmployee(dbs, 201, "Hired next week", hiring: Today.AddDays(7));

                dbs.Repository.EmployeeTransfer();
                Assert.Empty(dbs.FromDestination("select * from Employees"));

                // With SyncEmployeeNow true the window is ignored and 200 is copied. 201 stays out
                // because its hiring date is still ahead, and the flag is reset to false
                // afterwards.
                dbs.InDestination("update ConfigParameter set ConfigValue='true' where ConfigKey='SyncEmployeeNow'");
                dbs.Repository.EmployeeTransfer();

                Assert.Equal(new[] { 200 }, dbs.FromDestination("select EmployeeCode from Employees").Select(r => (int)r.EmployeeCode));
                Assert.Equal("false", dbs.FromDestination("select ConfigValue from ConfigParameter where ConfigKey='SyncEmployeeNow'").Single().ConfigValue);
            }
        }

        [Fact]
        public void EmployeeTransfer_ResignedInactiveEmployee_LoginDeactivatedAndActivatedAgainWhenActive()
        {
            using (var dbs = new TestDatabases())
            {
                SeedEmployeeSetup(dbs);
                // HR status 2 is inactive, and together with a resignation date the login is
                // created but inactive.
                AddSourceEmployee(dbs, 100, "Alice", hrStatus: 2);
                dbs.InSource("update Employees set ResignationDate=@LongAgo", new { LongAgo });

                dbs.Repository.EmployeeTransfer();
                Assert.False((bool)Login(dbs, 100).IsActive);

                // The update leaves MDT at today, so the employee stays inside the window and the
                // rerun reactivates the login.
                dbs.InSource("update Employees set HRStatusCode=1");
                dbs.Repository.EmployeeTransfer();
                Assert.True((bool)Login(dbs, 100).IsActive);
            }
        }

        [Fact]
        public void EmployeeTransfer_FailingEmployee_IsLoggedAndTheOthersAreCopied()
        {
            using (var dbs = new TestDatabases())
            {
                SeedEmployeeSetup(dbs);
                AddSourceEmployee(dbs, 100, "Alice");
                AddSourceEmployee(dbs, 101, "Bob");
                // The destination trigger aborts only employee 100's insert.
                dbs.InDestination("create trigger FailAlice before insert on Employees when new.EmployeeCode=100 begin select raise(abort,'Alice refused'); end");
                var errors = TestDatabases.ErrorLength();

                dbs.Repository.EmployeeTransfer();

                // The failure is logged with its step name and the loop goes on, so employee 101
                // is still copied with its login.
                Assert.Contains("In EmployeeMainTransfer List", TestDatabases.ErrorsSince(errors));
                Assert.Equal(new[] { 101 }, dbs.FromDestination("select EmployeeCode from Employees").Select(r => (int)r.EmployeeCode));
                Assert.Equal("101", Login(dbs, 101).UserName);
            }
        }
    }
}
