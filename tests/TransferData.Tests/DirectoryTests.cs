/*
 * Checks the repository's directory work against a live domain through
 * System.DirectoryServices.AccountManagement. GenerateActivDirectory creates user accounts, and
 * EmployeeTransfer renames logins and writes attributes back when the directory settings are on.
 * Accounts() lists every user the context can see, and the tests expect it to find only the
 * accounts they create, so the domain must start with no other users. Attribute reads raw LDAP
 * attributes through the underlying DirectoryEntry, because title, department, mobile and manager
 * are not UserPrincipal properties. Settings passed to TestDatabases choose which directory
 * behaviour EmployeeTransfer uses.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using DAL.DestinationTransfer;
using Xunit;

namespace TransferData.Tests
{
    public class DirectoryTests
    {
        /// <summary>
        /// A null user name and password make the context bind with the current process
        /// credentials. Each call opens a new context.
        /// </summary>
        private static PrincipalContext Context() => new PrincipalContext(ContextType.Domain, "corp.example", null, null);

        private static List<UserPrincipal> Accounts()
        {
            // An empty UserPrincipal used as the query filter matches every user. ToList
            // materialises the results before the searcher is disposed.
            using (var searcher = new PrincipalSearcher(new UserPrincipal(Context())))
                return searcher.FindAll().OfType<UserPrincipal>().ToList();
        }

        private static string Attribute(UserPrincipal account, string name)
        {
            // The cast allows only single-valued string attributes. An attribute that is not set
            // reads as null, which the two-way sync test relies on for givenName.
            return (string)((DirectoryEntry)account.GetUnderlyingObject()).Properties[name].Value;
        }

        /// <summary>
        /// Employee 1050 (kept in the source) with its position in the destination, its login named by
        /// its code, and its directory account abc.ghi with a title and a department of its own.
        /// </summary>
        private static void SeedEmployeeWithAccount(TestDatabases dbs)
        {
            dbs.InSource("insert into Employees(EmployeeCode,Name) values(1050,'Abc Def Ghi')");
            dbs.InDestination("insert into Positions(PositionCode,Name) values('P1','Engineer')");
            dbs.InDestination("insert into Employees(EmployeeCode,Name,PositionCode,Mobile) values(1050,'Abc Def Ghi','P1','0500000001')");
            // The login's user name starts as the employee code, so a test can see it renamed to
            // the account name.
            dbs.InDestination("insert into SecurityUser(UserName,EmployeeCode) values('1050',1050)");
            // EmployeeId is the only value the account shares with the employee, so the transfer
            // must find the account through it. DisplayName is deliberately different, to show
            // whether it gets overwritten.
            var account = new UserPrincipal(Context())
            {
                SamAccountName = "abc.ghi", DisplayName = "Old name", EmployeeId = "1050"
            };
            account.Save();
            // Title and department are set through the DirectoryEntry after Save, because
            // UserPrincipal has no such properties. CommitChanges then writes them to the
            // directory.
            var entry = (DirectoryEntry)account.GetUnderlyingObject();
            entry.Properties["title"].Value = "Old title";
            entry.Properties["department"].Value = "Old department";
            entry.CommitChanges();
        }

        [Fact]
        public void GenerateActivDirectory_ForAnEmployee_CreatesTheAccountOnceAndNoneWithoutEMail()
        {
            using (var dbs = new TestDatabases())
            {
                // The account names come from the e-mail address: the part before @ becomes
                // SamAccountName and the whole address becomes the UPN.
                var employee = new Employee { EmployeeCode = 1050, Name = "Abc Def Ghi", EMail = "abc.ghi@corp.example" };

                dbs.Repository.GenerateActivDirectory(employee);
                // Creating the same employee again throws PrincipalExistsException instead of
                // changing the existing account.
                Assert.Throws<PrincipalExistsException>(() => dbs.Repository.GenerateActivDirectory(employee));
                // "Abc Ghi" gives the account name (cn) "Abc Ghi" too.
                Assert.Throws<PrincipalExistsException>(() => dbs.Repository.GenerateActivDirectory(new Employee { EmployeeCode = 1052, Name = "Abc Ghi", EMail = "abc.g@corp.example" }));
                // An employee without EMail gets no account, so Accounts() still finds just one.
                dbs.Repository.GenerateActivDirectory(new Employee { EmployeeCode = 1051, Name = "Jkl Mno" });

                var account = Assert.Single(Accounts());
                Assert.Equal("abc.ghi", account.SamAccountName);
                Assert.Equal("abc.ghi@corp.example", account.UserPrincipalName);
                // The given name is the first word of Name and the surname is the last word with a
                // leading space. The middle word appears only in DisplayName.
                Assert.Equal("Abc", account.GivenName);
                Assert.Equal(" Ghi", account.Surname);
                Assert.Equal("Abc Def Ghi", account.DisplayName);
                Assert.Equal("abc.ghi@corp.example", account.EmailAddress);
                Assert.Equal("1050", account.EmployeeId);
                Assert.True(account.Enabled);
            }
        }

        [Fact]
        public void GenerateActivDirectory_WithoutEmployee_CreatesTheSampleAccount()
        {
            using (var dbs = new TestDatabases())
            {
                // Without an employee, the call creates one fixed sample account whose UPN is its
                // account name plus the domain suffix, enabled like the others.
                dbs.Repository.GenerateActivDirectory();

                var account = Assert.Single(Accounts());
                Assert.Equal("Jane Doe", account.SamAccountName);
                Assert.Equal("Jane Doe@corp.example", account.UserPrincipalName);
                Assert.Equal("Jane Example Doe", account.DisplayName);
                Assert.True(account.Enabled);
            }
        }

        [Fact]
        public void EmployeeTransfer_WithActiveDirectoryWithoutTwoWaySync_RenamesTheLoginAndLeavesTheAccount()
        {
            using (var dbs = new TestDatabases(new Dictionary<string, string> { ["WorkedByActiveDirectory"] = "true", ["SyncTitle"] = "true" }))
            {
                SeedEmployeeWithAccount(dbs);

                // Without two-way sync only the destination changes: the login takes the account's
                // name. Although SyncTitle is set, the directory title stays as seeded.
                dbs.Repository.EmployeeTransfer();

                Assert.Equal("abc.ghi", dbs.FromDestination("select UserName from SecurityUser where EmployeeCode=1050").Single().UserName);
                Assert.Equal("Old title", Attribute(Accounts().Single(), "title"));
            }
        }

        [Fact]
        public void EmployeeTransfer_WithTwoWaySync_WritesOnlyTheFlaggedAttributes()
        {
            using (var dbs = new TestDatabases(new Dictionary<string, string>
            {
                ["WorkedByActiveDirectory"] = "true", ["IsSyncTwoWayWithActivDirectory"] = "true", ["SyncTitle"] = "true", ["SyncMobile"] = "true"
            }))
            {
                SeedEmployeeWithAccount(dbs);

                dbs.Repository.EmployeeTransfer();

                var account = Accounts().Single();
                Assert.Equal("abc.ghi", dbs.FromDestination("select UserName from SecurityUser where EmployeeCode=1050").Single().UserName);
                // The title comes from the destination position name for P1 and the mobile from
                // the employee's Mobile. Department was not flagged and stays as seeded.
                Assert.Equal("Engineer", Attribute(account, "title"));
                Assert.Equal("0500000001", Attribute(account, "mobile"));
                Assert.Equal("Old department", Attribute(account, "department"));
                // The flagged sync does not write display name or given name, so they keep their
                // seeded value or stay unset.
                Assert.Equal("Old name", account.DisplayName);
                Assert.Null(Attribute(account, "givenName"));
            }
        }

        [Fact]
        public void EmployeeTransfer_WithSyncManager_WritesTheManagersAccountWhereTheManagerHasOne()
        {
            using (var dbs = new TestDatabases(new Dictionary<string, string>
            {
                ["WorkedByActiveDirectory"] = "true", ["IsSyncTwoWayWithActivDirectory"] = "true", ["SyncManager"] = "true"
            }))
            {
                // P1 is managed by employee 201, P2 by employee 300, who has no account.
                dbs.InDestination("insert into Departments(DepartmentCode,Name,ManagerCode) values('P1','Retail',201),('P2','Stores',300)");
                // Employee 201 manages P1. Employees 1050 and 1051 are in P1, and 1052 is in P2,
                // whose manager 300 has no account.
                foreach (var (code, name, department) in new[] { (201, "Mona Saleh", "P1"), (1050, "Abc Ghi", "P1"), (1051, "Jkl Mno", "P1"), (1052, "Pqr Stu", "P2") })
                {
                    dbs.InSource("insert into Employees(EmployeeCode,Name) values(@code,@name)", new { code, name });
                    dbs.InDestination("insert into Employees(EmployeeCode,Name,DepartmentCode) values(@code,@name,@department)", new { code, name, department });
                    // The cn (Name) is the employee's name, so a manager's DN reads
                    // CN=<name>,CN=Users,... when accounts sit in the default Users container.
                    var account = new UserPrincipal(Context()) { SamAccountName = "u" + code, Name = name, EmployeeId = code.ToString() };
                    account.Save();
                    var entry = (DirectoryEntry)account.GetUnderlyingObject();
                    // Every account starts with the same former manager DN, so an unchanged value
                    // shows which accounts the sync skipped.
                    entry.Properties["manager"].Value = "CN=Former,CN=Users,DC=corp,DC=example";
                    entry.CommitChanges();
                }

                dbs.Repository.EmployeeTransfer();

                var managers = Accounts().ToDictionary(a => a.EmployeeId, a => Attribute(a, "manager"));
                // Both P1 employees now point to 201's account. 1052 keeps the former manager
                // because its department's manager has no account.
                Assert.Equal("CN=Mona Saleh,CN=Users,DC=corp,DC=example", managers["1050"]);
                Assert.Equal("CN=Mona Saleh,CN=Users,DC=corp,DC=example", managers["1051"]);
                Assert.Equal("CN=Former,CN=Users,DC=corp,DC=example", managers["1052"]);
            }
        }

        [Fact]
        public void EmployeeTransfer_AddNewUserInActivDirectory_CreatesAccountsForExistingEmployeesOnly()
        {
            using (var dbs = new TestDatabases(new Dictionary<string, string> { ["AddNewUserInActivDirectory"] = "true" }))
            {
                dbs.InSource("insert into Sections(SectionCode,Name) values('S1','Sales')");
                // Employees 1050 and 1051 share one name, and 1051 is the only one not yet in the
                // destination.
                foreach (var employee in new[] { new { code = 1050, name = "Abc Def Ghi", email = "abc.ghi@corp.example" }, new { code = 1051, name = "Abc Def Ghi", email = "jkl.mno@corp.example" }, new { code = 1052, name = "Mona", email = "mona@corp.example" } })
                    dbs.InSource("insert into Employees(EmployeeCode,Name,SectionCode,HiringDate,EMail,MDT) values(@code,@name,'S1',@hired,@email,@today)",
                        new { employee.code, employee.name, employee.email, hired = new DateTime(2020, 1, 1), today = DateTime.Today });
                // 1050 and 1052 already exist in the destination, and only these two get accounts.
                dbs.InDestination("insert into Employees(EmployeeCode,Name,SectionCode,LocationCode) values(1050,'Abc Def Ghi','S1',1)");
                dbs.InDestination("insert into Employees(EmployeeCode,Name,SectionCode,LocationCode) values(1052,'Mona','S1',1)");

                dbs.Repository.EmployeeTransfer();

                // Account names come from the part of the e-mail before @, and the cn is the
                // employee's Name. All three employees still reach the destination Employees
                // table.
                Assert.Equal(new[] { "abc.ghi", "mona" }, Accounts().Select(a => a.SamAccountName));
                Assert.Equal("Mona", Accounts()[1].Name);
                Assert.Equal(3, dbs.FromDestination("select * from Employees").Count);

                // The accounts exist now; the employees' changes still land on the next run.
                dbs.InSource("update Employees set Mobile='0500000009'");
                // The second run updates every employee's mobile but creates no further account,
                // so existing accounts do not block later updates.
                dbs.Repository.EmployeeTransfer();

                Assert.Equal(3, dbs.FromDestination("select * from Employees where Mobile='0500000009'").Count);
                Assert.Equal(2, Accounts().Count);
            }
        }
    }
}
