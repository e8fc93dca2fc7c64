/*
 * Pushes payroll employee data into directory accounts. All domain user accounts are read once
 * using the LDAP credentials. Each account whose employee ID parses as an integer is matched to a
 * destination employee row carrying its location, position, department and division names and the
 * department manager's code, and that employee's security user name is set to the account name.
 * When two-way sync is on, the selected directory attributes are then overwritten from the row and
 * committed. A failure on one account is logged and the loop moves on, while a failure to connect
 * or search is logged once and ends the run.
 */
using Dapper;
using System;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;

namespace BLL.TransferData
{
    public partial class TransferBasicDataRepositry : BaseRepository
    {
        /// <summary>
        /// For each directory account whose employee ID is a destination employee, the employee's
        /// login takes the account name. With two-way sync, the attributes whose Sync flag is set
        /// are then written from the employee to the account; the manager is the distinguished name
        /// of the department manager's account, and is left alone when the manager has none.
        /// </summary>
        private void UpdateUserFromActivDirectory()
        {
            try
            {
                using (PrincipalContext pc = new PrincipalContext(ContextType.Domain, DomainName, LdapUserName, LdapPassword))
                using (PrincipalSearcher searcher = new PrincipalSearcher(new UserPrincipal(pc)))
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    var accounts = searcher.FindAll().OfType<UserPrincipal>().ToList();
                    // The lookup finds a manager's account by employee ID without a second
                    // directory search. A key with no accounts yields an empty sequence, so a
                    // manager who has no account gives null.
                    var accountsByEmployeeId = accounts.ToLookup(a => a.EmployeeId);
                    foreach (var account in accounts)
                    {
                        try
                        {
                            // An account with no employee ID or a non-numeric one, such as "A12",
                            // is skipped, because only an integer can match EmployeeCode.
                            if (!int.TryParse(account.EmployeeId, out var employeeCode))
                                continue;
                            var emp = db.Query("SELECT e.EmployeeCode,e.Name,e.Mobile,l.Name as Location,p.Name as Position,d.Name as Department,v.Name as Division,d.ManagerCode as Manager from dbo.Employees e" +
                                " left join dbo.Location l on l.LocationCode=e.LocationCode left join dbo.Positions p on p.PositionCode=e.PositionCode" +
                                " left join dbo.Departments d on d.DepartmentCode=e.DepartmentCode left join dbo.Divisions v on v.DivisionCode=e.DivisionCode" +
                                " where e.EmployeeCode=@employeeCode", new { employeeCode }).FirstOrDefault();
                            // When no employee matches, the account and the security user are both
                            // left untouched.
                            if (emp == null)
                                continue;
                            // The user name is written even when two-way sync is off, and every
                            // SecurityUser row with this EmployeeCode receives it.
                            db.Execute("Update dbo.SecurityUser set UserName=@UserName where EmployeeCode=@EmployeeCode", new { UserName = account.SamAccountName, EmployeeCode = employeeCode });
                            if (!IsSyncTwoWayWithActivDirectory)
                                continue;

                            // A null name becomes empty, so the splits and Substring below get a
                            // string to work on.
                            string name = emp.Name ?? string.Empty;
                            var entry = (DirectoryEntry)account.GetUnderlyingObject();
                            // The directory keeps the manager as a reference to the manager's account.
                            string managerCode = Convert.ToString(emp.Manager);
                            // When no account carries the manager's code, manager is null. The
                            // manager entry below is then unflagged, so the attribute is left as
                            // it is even when SyncManager is set.
                            var manager = accountsByEmployeeId[managerCode].FirstOrDefault()?.DistinguishedName;
                            // Worked through for the name "Ab Cd Ef": initials are "ACE" and
                            // givenName is "Ab". RemoveEmptyEntries drops the empty parts that
                            // double spaces would produce, which keeps part[0] from reading an
                            // empty string. A one-word name such as "Ab" has no space, so
                            // LastIndexOf gives -1, Math.Max turns that into 0, and sn becomes the
                            // whole name.
                            var attributes = new (bool sync, string attribute, object value)[]
                            {
                                (SyncInitials, "initials", string.Concat(name.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(part => part[0]))),
                                (SyncGivenName, "givenName", name.Split(' ')[0]),
                                (SyncDisplayName, "displayName", name),
                                (SyncSN, "sn", name.Substring(Math.Max(name.LastIndexOf(' '), 0))),
                                (SyncEmployeeID, "employeeID", employeeCode.ToString()),
                                (SyncPhysicalDeliveryOfficeName, "physicalDeliveryOfficeName", emp.Location),
                                (SyncMobile, "mobile", emp.Mobile),
                                (SyncTitle, "title", emp.Position),
                                (SyncDepartment, "department", emp.Department),
                                (SyncCompany, "company", emp.Division),
                                (SyncManager && manager != null, "manager", manager)
                            };
                            // Only the attributes whose flag is true are written, so an unsynced
                            // attribute keeps its directory value. A null value, such as a missing
                            // Mobile, is assigned as it is.
                            foreach (var item in attributes.Where(a => a.sync))
                                entry.Properties[item.attribute].Value = item.value;
                            // The property changes reach the directory only here, in one commit
                            // per account.
                            entry.CommitChanges();
                        }
                        catch (Exception exception)
                        {
                            // A failure for one account is logged, and the loop goes on to the
                            // next account with the same connections.
                            CreateErrorFileAndWritErro(exception, " In UpdateUserFromActivDirectory List on Time:  ");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Reached when the directory context, the search or the database connection fails,
                // so no account is processed.
                CreateErrorFileAndWritErro(exception, " In UpdateUserFromActivDirectory on Time:  ");
            }
        }
    }
}
