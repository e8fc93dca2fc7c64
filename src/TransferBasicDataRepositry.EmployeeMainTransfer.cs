/*
 * Copies employee rows from the source database into the destination and sets up each employee's
 * access there. EmployeeMainTransfer can first stamp every source employee as modified. It then
 * reads source employees hired by today, in a known section and modified within the last month.
 * For each one it updates or inserts the destination row, refreshes section-based security and may
 * create a login with a group, password, location and e-mail notice. The static helpers run on the
 * destination connection it already has open, and each is passed the current employee; it also
 * adds default workflow tracks.
 */
using Dapper;
using DAL.DestinationTransfer;
using DAL.TransferData;
using Models.Admin;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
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
        /// Runs the whole employee sync in a fixed order: the optional full-resync flag, the source
        /// read, then one pass per employee over the open destination connection. All per-employee
        /// work runs inside its own try, so one bad row is logged and the loop moves on. A failure
        /// outside that loop, such as a bad config value or the source query, ends the whole
        /// transfer through the outer catch.
        /// </summary>
        private void EmployeeMainTransfer()
        {
            try
            {
                // When SyncEmployeeNow is true, every source employee gets today's date as MDT, so
                // all of them pass the later "mdt >= one month ago" filter on this run. The flag
                // is then written back as "false" in the destination ConfigParameter table, so the
                // full resync happens once rather than on every run.
                if (Convert.ToBoolean(GetValueConfig("SyncEmployeeNow")))
                {
                    using (IDbConnection db = new SqlConnection(SourceConnection))
                    {
                        var sql2 = @"UPDATE Employees SET MDT = @mdt";
                        // This updates every row in the source Employees table, because the
                        // statement has no WHERE clause.
                        db.Execute(sql2, new { mdt = getDate.Date });
                    }
                    using (IDbConnection db = new SqlConnection(DestinationConnection))
                    {
                        var sql = @"UPDATE ConfigParameter SET ConfigValue = @value where [ConfigKey]=@SyncEmployeeNow ";
                        db.Execute(sql, new { value = "false", SyncEmployeeNow = "SyncEmployeeNow" });
                    }
                }
                // ToString and ToUpper are called directly on the setting, so a missing Country
                // key throws here and is caught by the outer handler, ending this run.
                var Country = ConfigurationManager.AppSettings["Country"].ToString().ToUpper();
                // commonRepositry is used later for the password mode, the default password and
                // the e-mail template.
                CommonRepositry commonRepositry = new CommonRepositry(SourceConnection, DestinationConnection);
                List<Employee> employees;
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    // Only employees whose SectionCode exists in Sections are taken. The selected
                    // columns are bound by name onto Employee, and the insert and update below
                    // reuse those same property names as parameters.
                    var sql= "SELECT  EmployeeCode,Name,Arabic_Name,Sex,BirthDate,BirthDateHijri,BirthCityCode" +
                        "     ,BirthDestination,BirthDestinationArabic" +
                        "     ,LocationCode,DivisionCode,DepartmentCode,SectionCode,PositionCode,LevelCode,LokerNumber,IDTypeCode,IdIssueFrom" +
                        ",IdIssueFromArabic,IdNumber,IDpolice_station,IdCityCode,IdIssueDate,IdExpireDate,Blood,Children_Number" +
                        ",ContractCode,HiringDate,HiringDateHijri,ContractDate,ContractDateHijri,ContractExpireDate,ContractExpireDateHijri,ProbationDate" +
                        ",ProbationDateHijri,ExperienceDate,ExperienceDateHijri,NextWageReviewDate,LastWage,LastWageHijri,ChainDate" +
                        ",InsuranceCode,InsuranceNumber,ReligionCode,NationalityCode,TotalSalary,MaritalCode,RestaurantCode" +
                        ",GeneralTypeCode,CurrencyCode,TempValue,New,ResignationCode,ResignationDate,ResignationDateHijri,Hirable,ResignationComment" +
                        ",BankCode,BankAccountNumber,Active,GuestCode,CityCode,EngFullAddress,ArabicFullAddress,OldFullAddress" +
                        ",Area,Police_Station,EngArea,EngPolice_Station,Minimum12,FixedServeCharge,MotherName,Telephone,Mobile,EMail,CurrPercent,Hidden" +
                        ",Transfer,VacationCalcCode,DayRate,AccountCode,CostCenter,AccountHours,OldSalary,RoomNumber" +
                        ",RetestMedical,Liveinsurance,BasicSalary,ServiceFixedFactor,StopPayment,NotApplicableToHolidayAllowance" +
                        ",TaskForce,ExSalary,Security,ColleagueBox,StopSalaryReason,NotApplicableToTransportationAllowance,StopSalary" +
                        ",ResignationPostingDate,ResignationPostingDateHijri,OutofattendanceMachine,StopServiceCharge,PensionCode,GrossUpCode,StopPaymentThisMonthOnly" +
                        ",SpecialID ,TimeRuleCode ,EmployeeType ,WorkHoures ,SickOld ,TaxTypeCode ,HRStatusCode ,PayStatusCode ,KeepHimActiveForOneMonth ,PostingRecordDate " +
                        " ,LastMyoffsetBoll ,EmployeeGradeCode ,ProjectCode ,Org4Code ,Org5Code ,Org6Code ,Org7Code ,Org8Code ,Org9Code,MDT " +

                        " FROM dbo.Employees where " +
                        " SectionCode in (select SectionCode from Sections) " +
                        " and HiringDate<=@getDate " +
                        " and mdt>=@mdt  ";

                    // HiringDate is compared with midnight at the start of the next day, so anyone
                    // hired during the current day or earlier is included. MDT must be on or after
                    // the same day one month back. For example, if getDate is any time on the
                    // 15th, hires up to midnight starting the 16th qualify, and so does MDT from
                    // the 15th of the previous month onward.
                    employees = db.Query<Employee>(sql, new { getDate=getDate.Date.AddDays(1), mdt = getDate.Date.AddMonths(-1) }).ToList();
                }

                // The variable is reassigned for every employee before use, so a value never
                // carries over from the previous employee.
                int oldLocation = 0;
              
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in employees)
                    {
                        try
                        {
                            var q = "SELECT LocationCode from dbo.Employees where EmployeeCode=@Code ";
                            // This is read before the update so the later location comparison sees
                            // the destination's previous value. It is 0 when the employee is not
                            // in the destination yet or has no location there, and 0 is treated as
                            // having no previous location.
                            oldLocation = db.Query<int?>(q, new { Code = item.EmployeeCode }).FirstOrDefault() ?? 0;
                            // Collects the security users who have FullOption on the employee's
                            // source section. This list is what InsertSecurityUserEmployee
                            // receives, both for a new employee and after a section change.
                            var basic = db.Query<int>(@"SELECT SecurityUserCode from SecurityUserSection where SectionCode=@SectionCode and FullOption=1 ",
                                new
                                {
                                    SectionCode = item.SectionCode
                                }
                ).ToList();
                            // A positive count means the employee already exists in the
                            // destination, so the existing row is updated. Otherwise a new row is
                            // inserted.
                            var count = db.Query<int>("SELECT EmployeeCode from dbo.Employees where EmployeeCode=@Code ", new { Code = item.EmployeeCode }).Count();
                            if (count > 0)
                            {
                                // This runs only for employees already in the destination. An
                                // account the directory already holds is kept; any other failure
                                // in it skips the rest of this employee's steps.
                                if (AddNewUserInActivDirectory)
                                {
                                    try
                                    {
                                        GenerateActivDirectory(item);
                                    }
                                    catch (PrincipalExistsException)
                                    {
                                    }
                                }

                                // Compares the destination row's current section with the incoming
                                // one. A count of 0 means the section differs, and it is checked
                                // before the update below overwrites SectionCode.
                                var sectionCount = db.Query<int>("SELECT EmployeeCode from Employees where EmployeeCode=@EmployeeCode and SectionCode=@SectionCode ", new { EmployeeCode = item.EmployeeCode, SectionCode = item.SectionCode }).Count();
                                if (sectionCount == 0)  // it's a delegation 
                                {
                                    // Old employee-level security rows are removed on a section
                                    // change. The new section's users are granted again only when
                                    // something was actually deleted, so an employee with no such
                                    // rows gets none added here.
                                    var count5 = db.Execute("delete from SecurityUserEmployee where EmployeeCode=@EmployeeCode", new { EmployeeCode = item.EmployeeCode });
                                    if (count5 > 0)
                                    {
                                        InsertSecurityUserEmployee(basic, db, item);
                                    }
                                }
                                // When HaveTrigger is set, this method writes no Employees row at
                                // all. Security, login and track steps still run for the employee.
                                if (!HaveTrigger)
                                {
                                    // The update writes most source columns, but not every column
                                    // read from the source. It matches on EmployeeCode, so the
                                    // source value must equal the destination key.
                                    var sql = "UPDATE Employees SET Name=@Name,Arabic_Name=@Arabic_Name,Sex=@Sex,BirthDate=@BirthDate,BirthDateHijri=@BirthDateHijri" +
                                        ",LocationCode=@LocationCode,DivisionCode=@DivisionCode,DepartmentCode=@DepartmentCode" +
                                        ",SectionCode=@SectionCode,PositionCode=@PositionCode,LevelCode=@LevelCode,LokerNumber=@LokerNumber" +
                                        ",IDTypeCode=@IDTypeCode,IdIssueFrom=@IdIssueFrom,IdIssueFromArabic=@IdIssueFromArabic" +
                                        ",IdNumber=@IdNumber,IDpolice_station=@IDpolice_station,IdCityCode=@IdCityCode,IdIssueDate=@IdIssueDate" +
                                        ",IdExpireDate=@IdExpireDate,ContractCode=@ContractCode,HiringDate=@HiringDate,HiringDateHijri=@HiringDateHijri" +
                                        ",ContractDate=@ContractDate,ContractDateHijri=@ContractDateHijri,ContractExpireDate=@ContractExpireDate" +
                                        ",ContractExpireDateHijri=@ContractExpireDateHijri,ProbationDate=@ProbationDate,ProbationDateHijri=@ProbationDateHijri" +
                                        ",ExperienceDate=@ExperienceDate,ExperienceDateHijri=@ExperienceDateHijri,NextWageReviewDate=@NextWageReviewDate,InsuranceCode=@InsuranceCode" +
                                        ",InsuranceNumber=@InsuranceNumber,ReligionCode=@ReligionCode,NationalityCode=@NationalityCode" +
                                        ",TotalSalary=@TotalSalary,MaritalCode=@MaritalCode,RestaurantCode=@RestaurantCode,GeneralTypeCode=@GeneralTypeCode" +
                                        ",CurrencyCode=@CurrencyCode,TempValue=@TempValue,New=@New,ResignationCode=@ResignationCode,ResignationDate=@ResignationDate" +
                                        ",ResignationDateHijri=@ResignationDateHijri,Hirable=@Hirable,ResignationComment=@ResignationComment" +
                                        ",Active=@Active,EngFullAddress=@EngFullAddress,ArabicFullAddress=@ArabicFullAddress" +
                                        ",OldFullAddress=@OldFullAddress,Area=@Area,Police_Station=@Police_Station" +
                                         ",Telephone=@Telephone,Mobile=@Mobile,EMail=@EMail" +
                                        ",ResignationPostingDate=@ResignationPostingDate,ResignationPostingDateHijri=@ResignationPostingDateHijri" +
                                        ",SpecialID=@SpecialID,EmployeeType=@EmployeeType,HRStatusCode=@HRStatusCode,PayStatusCode=@PayStatusCode,PostingRecordDate=@PostingRecordDate" +
                                        ",EmployeeGradeCode=@EmployeeGradeCode,Security=@Security" +
                                        ",OutofattendanceMachine=@OutofattendanceMachine" +
                                        ",Org4Code=@Org4Code,Org5Code=@Org5Code" +
                                        ",Org6Code=@Org6Code,Org7Code=@Org7Code" +
                                        ",Org8Code=@Org8Code,Org9Code=@Org9Code " +
                                        ",BankCode=@BankCode " +
                                        ",BankAccountNumber=@BankAccountNumber " +
                                        ",ProjectCode=@ProjectCode ,WorkHoures=@WorkHoures,MDT=@MDT,CityCode=@CityCode,BasicSalary=@BasicSalary,CostCenter=@CostCenter where EmployeeCode=@EmployeeCode ";
                                    db.Execute(sql, item);
                                }
                            }
                            else
                            {
                                if (!HaveTrigger)
                                {
                                    // AttendWorkingHours is filled from WorkHoures, and ShortName
                                    // and ShortNameAr from Name and Arabic_Name. A new employee's
                                    // short names therefore start as the full names.
                                    var sql1 = "INSERT INTO dbo.Employees  (EmployeeCode,Name,Arabic_Name,Sex,BirthDate,BirthDateHijri" +
                                        ",LocationCode,DivisionCode,DepartmentCode,SectionCode,PositionCode,LevelCode,LokerNumber" +
                                        ",IDTypeCode,IdIssueFrom,IdIssueFromArabic,IdNumber,IDpolice_station,IdCityCode,IdIssueDate,IdExpireDate" +
                                        ",ContractCode,HiringDate,HiringDateHijri,ContractDate,ContractDateHijri,ContractExpireDate" +
                                        ",ContractExpireDateHijri,ProbationDate,ProbationDateHijri,ExperienceDate,ExperienceDateHijri,NextWageReviewDate" +
                                        ",InsuranceCode,InsuranceNumber,ReligionCode,NationalityCode,TotalSalary,MaritalCode,RestaurantCode,GeneralTypeCode" +
                                        ",CurrencyCode,TempValue,New,ResignationCode,ResignationDate,ResignationDateHijri,Hirable,ResignationComment" +
                                        ",Active,EngFullAddress,ArabicFullAddress,OldFullAddress,Area,Police_Station" +
                                        ",Telephone,Mobile,EMail,ResignationPostingDate,ResignationPostingDateHijri" +
                                        ",SpecialID,EmployeeType,HRStatusCode,PayStatusCode,KeepHimActiveForOneMonth,PostingRecordDate,EmployeeGradeCode" +
                                        ",Security,OutofattendanceMachine" +
                                        ",Org4Code,Org5Code" +
                                         ",Org6Code,Org7Code" +
                                        ",Org8Code,Org9Code " +
                                        ",BankCode,BankAccountNumber  " +
                                        ",ProjectCode,WorkHoures,MDT,CityCode,BasicSalary ,AttendWorkingHours,CostCenter,ShortName,ShortNameAr" +
                                        " ) " +
                                        " VALUES(@EmployeeCode,@Name,@Arabic_Name,@Sex,@BirthDate,@BirthDateHijri,@LocationCode,@DivisionCode" +
                                        ",@DepartmentCode,@SectionCode,@PositionCode,@LevelCode,@LokerNumber,@IDTypeCode,@IdIssueFrom" +
                                        ",@IdIssueFromArabic,@IdNumber,@IDpolice_station,@IdCityCode,@IdIssueDate,@IdExpireDate,@ContractCode" +
                                        ",@HiringDate,@HiringDateHijri,@ContractDate,@ContractDateHijri,@ContractExpireDate,@ContractExpireDateHijri" +
                                        ",@ProbationDate,@ProbationDateHijri,@ExperienceDate,@ExperienceDateHijri,@NextWageReviewDate" +
                                        ",@InsuranceCode,@InsuranceNumber,@ReligionCode,@NationalityCode,@TotalSalary,@MaritalCode,@RestaurantCode" +
                                        ",@GeneralTypeCode,@CurrencyCode,@TempValue,@New" +
                                        ",@ResignationCode,@ResignationDate,@ResignationDateHijri,@Hirable,@ResignationComment" +
                                        ",@Active,@EngFullAddress,@ArabicFullAddress,@OldFullAddress" +
                                        ",@Area,@Police_Station,@Telephone,@Mobile,@EMail,@ResignationPostingDate,@ResignationPostingDateHijri" +
                                        ",@SpecialID,@EmployeeType,@HRStatusCode,@PayStatusCode,@KeepHimActiveForOneMonth,@PostingRecordDate" +
                                        ",@EmployeeGradeCode,@Security,@OutofattendanceMachine" +
                                        ",@Org4Code,@Org5Code" +
                                         ",@Org6Code,@Org7Code" +
                                        ",@Org8Code,@Org9Code " +
                                        ",@BankCode,@BankAccountNumber " +
                                        ",@ProjectCode,@WorkHoures,@MDT,@CityCode,@BasicSalary,@WorkHoures,@CostCenter,@Name,@Arabic_Name)";
                                    db.Execute(sql1, item);
                                }
                                // New employees always get the section's full-option users, even
                                // when HaveTrigger skipped the insert above.
                                InsertSecurityUserEmployee(basic, db, item);
                            }
                            // Convert.ToInt16 returns 0 for a missing setting, so logins are
                            // created or re-located only when Close is exactly 2.
                            if (Convert.ToInt16(ConfigurationManager.AppSettings["Close"]) == 2)
                            {
                                // Zero rows means the employee has no login yet, so one is
                                // created. Otherwise only a location change is applied.
                                var count2 = db.Query<int>("SELECT EmployeeCode from dbo.SecurityUser where EmployeeCode=@Code ", new { Code = item.EmployeeCode }).Count();
                                if (count2 == 0)
                                {
                                    // Picks the first security group tied to both the employee's
                                    // level and general type. FirstOrDefault gives null when no
                                    // group matches both.
                                    var secGroupCode = db.Query<int?>("SELECT        dbo.SecurityGroup.SecurityGroupCode " +
                                   "FROM  dbo.SecurityGroup INNER JOIN " +
                                        "dbo.SecurityGroupGeneralTypes ON dbo.SecurityGroup.SecurityGroupCode = dbo.SecurityGroupGeneralTypes.SecurityGroupCode INNER JOIN " +
                                         "dbo.SecurityGrouplevels ON dbo.SecurityGroup.SecurityGroupCode = dbo.SecurityGrouplevels.SecurityGroupCode "+
                                         "where SecurityGrouplevels.LevelCode =@LevelCode and SecurityGroupGeneralTypes.GeneralTypeCode=@GeneralTypeCode",
                                         new { LevelCode = item.LevelCode, GeneralTypeCode = item.GeneralTypeCode }).FirstOrDefault();

                                    if (secGroupCode==null)
                                    {
                                        // The default group is used when nothing matches. If there
                                        // is no default group either, FirstOrDefault on int yields
                                        // 0, so secGroupCode becomes 0 and the .Value below does
                                        // not throw.
                                        secGroupCode = db.Query<int>("SELECT SecurityGroupCode from dbo.SecurityGroup where IsDefault =1 ").FirstOrDefault();
                                         
                                        
                                    }
                                      
                                    var pass = string.Empty;
                                    var valuePass = string.Empty;
                                    // In random mode the plain password is kept in pass for the
                                    // e-mail, and only the encrypted form is stored. Otherwise the
                                    // configured default value is stored as read, and pass stays
                                    // empty.
                                    if (Convert.ToBoolean(commonRepositry.GetConfigValue("WorkedByRandomPassword")))
                                    {
                                        pass = GeneratorRandomPassword();
                                        valuePass = EncryptionManager.Encrypt(pass);
                                    }
                                    else
                                    {
                                        valuePass = commonRepositry.GetConfigValue("DefualtPassword");

                                    }

                                    // UserName is the employee code as text, so a login is tied
                                    // one-to-one to the employee number.
                                    SecurityUser model = new SecurityUser()
                                    {
                                        UserName = item.EmployeeCode.ToString(),
                                        Password = valuePass,
                                        EmployeeCode = item.EmployeeCode,
                                        IsActive = true,
                                        IsAdmin = false,
                                        Lang = "en",
                                        Skin = "skin-1",
                                        Arabic_Name = item.Arabic_Name,
                                        Name = item.Name,
                                        SecurityGroupCode = secGroupCode.Value,
                                        IsEditable = true ,
                                        RecieveEmailNotifications=false,
                                        MobileLang="ar"
                                    };
                                     

                                    var sql = "INSERT INTO dbo.SecurityUser  (UserName,Password,IsActive,EmployeeCode,IsAdmin,Lang,MobileLang,Skin" +
                                        ",Arabic_Name,Name ,SecurityGroupCode,IsEditable,RecieveEmailNotifications) " +
                                        "VALUES(@UserName,@Password,@IsActive,@EmployeeCode,@IsAdmin,@Lang,@MobileLang,@Skin,@Arabic_Name,@Name" +
                                        ",@SecurityGroupCode,@IsEditable,@RecieveEmailNotifications);" +
                                        "SELECT CAST(SCOPE_IDENTITY() as int)"; 
                                    // The batch inserts the user and returns the new identity key.
                                    // Single requires exactly one returned value, and that key
                                    // links the user to its location next.
                                    var id = db.Query<int>(sql, model).Single();
                                    AddLocationToUser(db, item, id);
                                    // The mode is read from config again here. The e-mail is sent
                                    // only in random mode, because only then is there a plain
                                    // password to send.
                                    if (Convert.ToBoolean(commonRepositry.GetConfigValue("WorkedByRandomPassword")))
                                    {
                                        SecurityUserFields fieldValue = new SecurityUserFields();
                                        fieldValue.UserName = item.EmployeeCode.ToString();
                                        fieldValue.Password = pass;
                                        fieldValue.Name = item.Name;
                                        fieldValue.Arabic_Name = item.Arabic_Name;

                                        // Template 496 is rendered with the user fields through
                                        // RazorParse, so the body can place the user name and
                                        // plain password.
                                        var template = commonRepositry.GetEmailTemplate(496);
                                        template.Body = RazorParse(template.Body, fieldValue);
                                        // RandomPasswordStatus records the outcome for this login:
                                        // 2 when SendMail reports success and 1 when it does not.
                                        var send = SendMail(item.EMail, template.Body, template.Subject);
                                        if (send)
                                        {
                                            var sqlupdate = "Update dbo.SecurityUser set RandomPasswordStatus =2 where   UserName=@UserName ";
                                            db.Execute(sqlupdate, new { UserName = model.UserName });

                                        }
                                        else
                                        {
                                            var sqlupdate = "Update dbo.SecurityUser set RandomPasswordStatus =1 where   UserName=@UserName ";
                                            db.Execute(sqlupdate, new { UserName = model.UserName });
                                        }
                                    }
                                  
                                }
                                else
                                {
                                    // Only users who already had a login are re-located, and
                                    // oldLocation 0 means there was no previous destination row,
                                    // and a source without a location leaves the login's location.
                                    // The byte cast needs location codes from 0 to 255.
                                    if (oldLocation != item.LocationCode && oldLocation != 0 && item.LocationCode != null)
                                    {
                                        // A row is known to exist because count2 was positive, so
                                        // this returns that user's key.
                                        var idSecUser = db.Query<int>("SELECT SecurityUserCode from dbo.SecurityUser where EmployeeCode=@Code ", new { Code = item.EmployeeCode }).FirstOrDefault();
                                        UpdateLocationToUser(db, item, idSecUser, (byte)oldLocation);
                                    }
                                }
                            }


                            // Each Handel step adds only the missing default workflow assignments.
                            // They run for every employee, new or existing, on every transfer.
                            HandelDefaultTrack(db, item);
                            HandelDefaultVacationTypeTrack(db, item);
                            HandelDefaultGeneralRequestTypeTrack(db, item);
                            HandelDefaultPermissionTypeTrack(db, item);
                            HandelDefaulTLetterRequestTypeTrack(db, item);
                        }
                        catch (Exception ex)
                        {

                            // Logs the failure and continues with the next employee. Steps already
                            // executed for this employee are not rolled back, because no
                            // transaction is used.
                            CreateErrorFileAndWritErro(ex, " In EmployeeMainTransfer List on Time:  ");
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                CreateErrorFileAndWritErro(ex, " In EmployeeMainTransfer on Time:  ");
            }


        }


        /// <summary>
        /// Builds a six-character password. Each character comes from four random bytes read as an
        /// unsigned integer and reduced modulo 20, which gives an index into the comma-split list.
        /// For example, a value of 45 gives 45 % 20 = 5, which picks "K".
        /// </summary>
        public string GeneratorRandomPassword()
        {
            string chars = "A,B,C,F,G,K,M,N,O,P,Q,H,0,1,2,3,4,5,6,7,8,9";
            string[] passIn = chars.Split(',');
            string passwo = "";
            using (var r = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                var buffer = new byte[4];
                for (int i = 0; i < 6; i++)
                {
                    r.GetBytes(buffer);
                    int rt = (int)(BitConverter.ToUInt32(buffer, 0) % 20);
                    passwo = passwo + passIn[rt];
                }
            }
            return passwo;
        }
        public void GenerateActivDirectory(Employee emp)
        {
            // The connection uses the configured domain and LDAP credentials. The caller ignores
            // PrincipalExistsException from here, which is how an account that already exists is
            // kept.
            string domain = DomainName;
            string userName = LdapUserName;
            string password = LdapPassword;
            // create a "principal context" - e.g. your domain (could be machine, too)
            using (PrincipalContext pc = new PrincipalContext(ContextType.Domain, domain, userName, password))
            {
                // create your user principal
                UserPrincipal up = new UserPrincipal(pc);                
                // The surname keeps the space before the last word. For "Abc Def Ghi", LastIndexOf
                // gives 7, count is 11 - 7 = 4, and Substring(7, 4) is " Ghi", so Name becomes
                // "Abc Ghi". A name with no space has no surname, so Name is the given name. A
                // null name throws before the e-mail check.
                int count = emp.Name.Length - emp.Name.LastIndexOf(' ');
                string surname = emp.Name.Contains(' ') ? emp.Name.Substring(emp.Name.LastIndexOf(' '), count) : null;
                string givenName = emp.Name.Split(' ')[0].ToString();
                // Without an e-mail no account is created. The context is still opened and
                // disposed.
                if (!string.IsNullOrEmpty(emp.EMail))
                {
                    up.SamAccountName = emp.EMail.Split('@')[0].ToString();
                    up.UserPrincipalName = emp.EMail;
                    up.Name = givenName + surname;
                    up.GivenName = givenName;
                    up.Surname = surname;
                    up.DisplayName = emp.Name;
                    up.EmailAddress = emp.EMail;
                    up.EmployeeId = emp.EmployeeCode.ToString();
                    up.SetPassword("<DEFAULT_USER_PASSWORD>");
                    
                    // enable the account
                    up.Enabled = true;
                    // Save creates the account in the directory. Any directory error other than an
                    // existing account reaches the caller's per-employee catch.
                    up.Save();
                }
            }
        }
        /// <summary>
        /// Unlike the other overload, this one takes no employee. It builds an account from a fixed
        /// name set inside the method and has no space or e-mail check.
        /// </summary>
        public void GenerateActivDirectory()
        {
            string domain = DomainName;
            string userName = LdapUserName;
            string password =LdapPassword;
            // create a "principal context" - e.g. your domain (could be machine, too)
            using (PrincipalContext pc = new PrincipalContext(ContextType.Domain,domain, userName, password))
            {
                var user = new Employee()
                {
                    Name = "Jane Example Doe"
                };
                // create your user principal
                UserPrincipal up = new UserPrincipal(pc);
                // set the various properties
                var count = user.Name.Length - user.Name.LastIndexOf(' ');
                // For the fixed three-word name, the surname keeps its leading space and givenName
                // is the first word. SamAccountName, Name and the user principal name are all
                // joined from these two parts with the domain.
                var surname = user.Name.Substring(user.Name.LastIndexOf(' '), count);
                var givenName = user.Name.Split(' ')[0].ToString();
                up.SamAccountName = givenName+surname;
                up.UserPrincipalName = givenName + surname + "@"+ domain;
                up.Name = givenName + surname;
                up.GivenName = givenName;
                up.Surname = surname;
                up.DisplayName = user.Name;
                // EMail is never set on this Employee, so the address property gets null.
                up.EmailAddress = user.EMail;
                up.EmployeeId = user.EmployeeCode.ToString();
              
               
              
              
                up.SetPassword("<DEFAULT_USER_PASSWORD>");
                // enable the account
                up.Enabled = true;
                // save the new user
                
                up.Save();
            }
        }


        /// <summary>
        /// Every new login gets exactly one location row. The employee's own location is used when
        /// present; otherwise the location flagged IsMain is used.
        /// </summary>
        private static void AddLocationToUser(IDbConnection db, Employee item, int id)
        {
            UserLocation utrans = new UserLocation();
            utrans.SecurityUserCode = id;
            if (item.LocationCode != null)
            {
                utrans.LocationCode = item.LocationCode.Value;
                var sqlSection = "INSERT INTO dbo.SecurityUserLocation  (SecurityUserCode,LocationCode) VALUES(@SecurityUserCode,@LocationCode)";
                db.Execute(sqlSection, utrans);
            }
            else
            {
                // If no location is flagged IsMain, FirstOrDefault on byte gives 0, and a row with
                // location 0 is inserted.
                var IdMain = db.Query<byte>("SELECT LocationCode from dbo.Location where IsMain =1 ").FirstOrDefault();
                utrans.LocationCode = IdMain;
                var sqlSection = "INSERT INTO dbo.SecurityUserLocation  (SecurityUserCode,LocationCode) VALUES(@SecurityUserCode,@LocationCode)";
                db.Execute(sqlSection, utrans);
            }
        }
        /// <summary>
        /// Only the location row that holds the old code is changed to the new one. Other locations
        /// the user has stay as they are, and if no row matches, nothing changes.
        /// </summary>
        private static void UpdateLocationToUser(IDbConnection db, Employee item, int id, byte oldLocationCode)
        {
            UserLocation utrans = new UserLocation();
            utrans.SecurityUserCode = id;

            // Value is safe here only because the caller checks that LocationCode is not null
            // before calling.
            utrans.LocationCode = item.LocationCode.Value;
            var sql = "Update dbo.SecurityUserLocation set LocationCode=@LocationCode where  SecurityUserCode=@SecurityUserCode and LocationCode=@OldLocationCode";
            db.Execute(sql, new { LocationCode = utrans.LocationCode, SecurityUserCode = utrans.SecurityUserCode, OldLocationCode = oldLocationCode });

        }
        /// <summary>
        /// Assigns each default track that has none of the vacation, general request, permission or
        /// letter codes. An assignment is added only for a request type this employee has none of
        /// yet.
        /// </summary>
        private static void HandelDefaultTrack(IDbConnection db, Employee item)
        {
            var track = new List<EmployeeTrack>();
            track = (db.Query<EmployeeTrack>("SELECT TrackId,RequestTypeId from dbo.WF_Track where VacationCode is null and GeneralRequestTypeCode is null and TimePermissionCode is null and LetterAuthenticationCode is null  and IsDefault=@isdef ", new { isdef = true }).ToList());
            foreach (var item2 in track)
            {
                // The check runs inside the loop after earlier inserts, so two default tracks with
                // the same RequestTypeId give one row: the first one read wins.
                var count = db.Query<int>("SELECT EmployeeId from dbo.WF_EmployeeTrack where EmployeeId=@Code and RequestTypeId=@requestId ", new { Code = item.EmployeeCode, requestId = item2.RequestTypeId }).Count();
                if (count == 0)
                {
                    item2.EmployeeId = item.EmployeeCode;
                    var sqlSection = "INSERT INTO dbo.WF_EmployeeTrack  (EmployeeId,RequestTypeId,TrackId) VALUES(@EmployeeId,@RequestTypeId,@TrackId)";
                    db.Execute(sqlSection, item2);

                }
            }
        }
        /// <summary>
        /// Same pattern as the general tracks, but the key is the request type plus the vacation
        /// code, which is stored as OtherCode. Each vacation type can therefore get its own default
        /// track.
        /// </summary>
        private static void HandelDefaultVacationTypeTrack(IDbConnection db, Employee item)
        {
            var track = new List<OtherEmployeeTrack>();
            track = (db.Query<OtherEmployeeTrack>("SELECT TrackId,RequestTypeId,VacationCode from dbo.WF_Track where VacationCode is not null  and IsDefault=@isdef ", new { isdef = true }).ToList());
            foreach (var item2 in track)
            {
                var count = db.Query<int>("SELECT EmployeeId from dbo.WF_OtherEmployeeTrack where EmployeeId=@Code and RequestTypeId=@requestId and OtherCode=@VacationCode ", new { Code = item.EmployeeCode, requestId = item2.RequestTypeId, VacationCode = item2.VacationCode }).Count();
                if (count == 0)
                {
                    // EmployeeId is set on the loaded track object itself, so that object carries
                    // every parameter the insert needs.
                    item2.EmployeeId = item.EmployeeCode;
                    var sqlSection = "INSERT INTO dbo.WF_OtherEmployeeTrack  (EmployeeId,RequestTypeId,TrackId,OtherCode) VALUES(@EmployeeId,@RequestTypeId,@TrackId,@VacationCode)";
                    db.Execute(sqlSection, item2);

                }
            }
        }
    }
}
