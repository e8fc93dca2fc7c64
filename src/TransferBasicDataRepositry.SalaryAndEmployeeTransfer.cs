/*
 * Copies salary, promotion, air-ticket and leave data between a source and a destination SQL
 * Server database using Dapper, and creates login accounts for employees or moves them to another
 * location. The upsert methods read source rows whose MDT is on or after getDate.Date. For each
 * row they query the destination by the row's key, then update the match or insert a new row. The
 * delete methods work the other way: they read destination rows and remove those the source no
 * longer has. Each method opens its own connections in using blocks and shares only the connection
 * strings, getDate and the logging helper CreateErrorFileAndWritErro. Failures are logged rather
 * than rethrown, in some methods per row and in others once per method.
 */
using Dapper;
using DAL.DestinationTransfer;
using DAL.TransferData;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Linq;
using SecurityUser = BLL.TransferData.SecurityUser;

namespace BLL.TransferData
{

    public partial class TransferBasicDataRepositry : BaseRepository
    {
        #region "Employee"
        /// <summary>
        /// Walks every LeaveTransaction row in the destination and checks whether the source still
        /// has a row with the same EmployeeCode and Serial; destination rows without a match are
        /// deleted. The whole method sits in one try, so the first failing row stops the loop and
        /// is logged once.
        /// </summary>
        private void DeleteLeaveTransactionTransfer()
        {
            try
            {
               
                List<LeaveTransaction> LeaveTransactionListD = new List<LeaveTransaction>();
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    // Only Serial and EmployeeCode are read, the pair used to find the row in the
                    // source. The SQL has no @mdt, so every destination row is checked, not only
                    // recent ones.
                    LeaveTransactionListD=db.Query<LeaveTransaction>("SELECT Serial,EmployeeCode  FROM dbo.LeaveTransaction ", new { mdt = getDate.Date }).ToList();
                }


                
                // One source connection serves every lookup in the loop; each delete opens its own
                // destination connection.
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                   
 
                        foreach (var LeaveTransaction in LeaveTransactionListD)
                        {
                        // Any count above zero means the source still holds that EmployeeCode and
                        // Serial pair.
                        int row= db.Query<int>("SELECT EmployeeCode from dbo.LeaveTransaction where EmployeeCode=@Code and Serial=@Serial  ", new
                            {
                                Code = LeaveTransaction.EmployeeCode ,Serial=LeaveTransaction.Serial

                            }).Count();
                            if (row > 0)
                            {
                                string updateLeaveTransaction = "Update dbo.LeaveTransaction  set  EmployeeCode=@EmployeeCode,VacationCode=@VacationCode,FromDate=@FromDate,ToDate=@ToDate,FromDateHijri=@FromDateHijri,ToDateHijri=@ToDateHijri,Comment=@Comment,DaysCount=@DaysCount,AddBy=@AddBy,AddDate=@AddDate,LastChangeBy=@LastChangeBy,ChangeDate=@ChangeDate,VacationRequestSerial=@VacationRequestSerial,MainType=@MainType,[Return]=@Return,RequiredReturnNotification=@RequiredReturnNotification,FCClosed=@FCClosed,VacationStatusCode=@VacationStatusCode    where EmployeeCode=@EmployeeCode and FromDate=@FromDate ";

                                db.Execute(updateLeaveTransaction, LeaveTransaction);
                            }
                            else
                            {
                                // The source no longer has the row, so it is removed from the
                                // destination; db here is the source connection.
                                using (IDbConnection dbb = new SqlConnection(DestinationConnection))
                                {
                                    // Both parameters bind from the object read from the
                                    // destination, so the delete targets the pair that just failed
                                    // the source lookup.
                                    string deleteLeaveTransaction = "delete from dbo.LeaveTransaction where EmployeeCode=@EmployeeCode and Serial=@Serial";

                                    dbb.Execute(deleteLeaveTransaction, LeaveTransaction);
                                }

                            }
                        }

                    

                }
            }
            catch (Exception ex)
            {
                // The error is logged with this label and the method returns without rethrowing.
                CreateErrorFileAndWritErro(ex, " In LeaveTransactionTransfer on Time:  ");

            }
        }

        /// <summary>
        /// Copies air-ticket balance rows changed since getDate.Date from the source to the
        /// destination, matching on EmployeeCode, PYear and Period. There is no per-row try, so one
        /// failing row ends the loop and the rows after it are skipped in that run.
        /// </summary>
        private void SaveAirTicketTransfer()
        {
            try
            {
                List<SaveAirTicket> SaveAirTicketList = new List<SaveAirTicket>();
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    // getDate.Date is midnight of that day, so rows changed at any time on that
                    // day or later are picked up. For example, a getDate of 14:30 still picks up a
                    // row changed at 08:00 the same day.
                    SaveAirTicketList= db.Query<SaveAirTicket>("SELECT MonthNumber,EmployeeCode,PYear,Period,AdultTakenCount,AdultCloseCount,ChildTakenCount,ChildCloseCount,InfantTakenCount,InfantCloseCount,AdultCloseAmount,ChildCloseAmount,InfantCloseAmount FROM dbo.SaveAirTicket  where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }



                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {

                    foreach (var SaveAirTicket in SaveAirTicketList)
                    {
                        // The existence check uses the same three-part key that the update's WHERE
                        // clause uses.
                        int row = db.Query<int>("SELECT EmployeeCode from dbo.SaveAirTicket where EmployeeCode=@Code and PYear=@PYear and Period=@Period  ", new
                        {
                            Code = SaveAirTicket.EmployeeCode,
                            PYear=SaveAirTicket.PYear,
                            Period=SaveAirTicket.Period
                        }).Count();
                        if (row > 0)
                        {
                            // The key columns appear only in the WHERE clause, so an update never
                            // moves a row to another employee, year or period.
                            string updateSaveAirTicket = "Update dbo.SaveAirTicket  set  MonthNumber=@MonthNumber,AdultTakenCount=@AdultTakenCount,AdultCloseCount=@AdultCloseCount,ChildTakenCount=@ChildTakenCount,ChildCloseCount=@ChildCloseCount,InfantTakenCount=@InfantTakenCount,InfantCloseCount=@InfantCloseCount,AdultCloseAmount=@AdultCloseAmount,ChildCloseAmount=@ChildCloseAmount,InfantCloseAmount=@InfantCloseAmount    where EmployeeCode=@EmployeeCode and PYear=@PYear and Period=@Period";

                            db.Execute(updateSaveAirTicket, SaveAirTicket);
                        }
                        else
                        {

                            // The insert writes all thirteen columns read from the source, the key
                            // columns included.
                            string insertSaveAirTicket = "INSERT INTO dbo.SaveAirTicket  (MonthNumber,EmployeeCode,PYear,Period,AdultTakenCount,AdultCloseCount,ChildTakenCount,ChildCloseCount,InfantTakenCount,InfantCloseCount,AdultCloseAmount,ChildCloseAmount,InfantCloseAmount ) VALUES(@MonthNumber,@EmployeeCode,@PYear,@Period,@AdultTakenCount,@AdultCloseCount,@ChildTakenCount,@ChildCloseCount,@InfantTakenCount,@InfantCloseCount,@AdultCloseAmount,@ChildCloseAmount,@InfantCloseAmount)";

                            db.Execute(insertSaveAirTicket, SaveAirTicket);


                        }
                    }



                }
            }
            catch (Exception ex)
            {
                // Reached on the first failure anywhere in the method, including opening either
                // connection.
                CreateErrorFileAndWritErro(ex, " In SaveAirTicketTransfer on Time:  ");

            }
        }
        /// <summary>
        /// Upserts salary band rows of active employees changed since getDate.Date, keyed by
        /// EmployeeCode and BandCode. Each row has its own try, so a failing row is logged and the
        /// loop moves on to the next one.
        /// </summary>
        public void SalaryDetailsTransfer()
        {
            try
            {
                // If the Country setting is missing, ToString throws on null, the outer catch logs
                // it and nothing is transferred. ToUpper makes "sa" and "SA" pick the same rule.
                string country = ConfigurationManager.AppSettings["Country"].ToString().ToUpper();

                // One of two fixed strings is spliced into the WHERE clause below. With "SA", an
                // employee counts as active when their HRStatusCode belongs to an HRStatus row
                // with HRActive=1. Any other country uses Employees.Active, where every nonzero
                // value counts.
                string statsuse = country == "SA" ? "HRStatusCode  in (select HRStatusCode from HRStatus where HRActive=1)" : " Active!=0";

                List<Salary_Details> Salary_DetailsList = new List<Salary_Details>();
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    // A row is copied only when both filters hold: the employee passes the active
                    // rule and the row's MDT is on or after getDate.Date. Changed rows of inactive
                    // employees are not copied.
                    Salary_DetailsList = db.Query<Salary_Details>($"SELECT [EmployeeCode],[BandCode],[Amount],[CurrencyCode],[CurrencyAmount],[AmountAcc],[CurrencyAmountAcc],[TempChangeValue],[ArabicAmount],[CalculateNumber],[EnglishAmount],[SpecialCostCenter]  FROM [Salary_Details] where EmployeeCode in (select EmployeeCode from  Employees where {statsuse} ) and MDT >= @mdt", new { mdt = getDate.Date }).ToList();
                }

                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var Salary_Details in Salary_DetailsList)
                    {
                        try
                        {
                            // Matches on the EmployeeCode and BandCode pair, the same pair the
                            // update and the delete method use.
                            int row = db.Query<int>("SELECT EmployeeCode from dbo.Salary_Details where EmployeeCode=@Code and BandCode=@BandCode ", new
                            {
                                Code = Salary_Details.EmployeeCode,
                                BandCode = Salary_Details.BandCode
                            }).Count();
                            if (row > 0)
                            {

                                // Every non-key column is overwritten from the source;
                                // EmployeeCode and BandCode only select the row.
                                var UPSalary_Details = "UPDATE Salary_Details SET Amount = @Amount,CurrencyCode = @CurrencyCode,CurrencyAmount = @CurrencyAmount " +
                                                    ",AmountAcc = @AmountAcc,CurrencyAmountAcc = @CurrencyAmountAcc,TempChangeValue = @TempChangeValue" +
                                                    ",ArabicAmount = @ArabicAmount ,CalculateNumber = @CalculateNumber,EnglishAmount = @EnglishAmount" +
                                                    ",SpecialCostCenter = @SpecialCostCenter where EmployeeCode=@EmployeeCode and BandCode=@BandCode";


                                db.Execute(UPSalary_Details, Salary_Details);
                            }
                            else
                            {
                                // The insert writes all twelve columns from the SELECT above, in
                                // the same order.
                                string insertSalaryDetails = "INSERT INTO dbo.Salary_Details  " +
                                    "([EmployeeCode],[BandCode],[Amount],[CurrencyCode],[CurrencyAmount]," +
                                    "[AmountAcc],[CurrencyAmountAcc],[TempChangeValue],[ArabicAmount]," +
                                    "[CalculateNumber],[EnglishAmount],[SpecialCostCenter]) " +
                                    "VALUES(@EmployeeCode,@BandCode,@Amount,@CurrencyCode,@CurrencyAmount," +
                                    "@AmountAcc,@CurrencyAmountAcc,@TempChangeValue,@ArabicAmount," +
                                    "@CalculateNumber,@EnglishAmount,@SpecialCostCenter)";


                                db.Execute(insertSalaryDetails, Salary_Details);

                            }
                        }
                        catch (Exception ex)
                        {
                            // Only the current row is abandoned; the loop continues with the next
                            // salary row.
                            CreateErrorFileAndWritErro(ex, " In SalaryDetailsTransfer List on Time:  ");
                        }

                    }






                }
            }
            catch (Exception ex)
            {
                // Covers failures before the loop, such as the configuration read, the source
                // query or opening the destination connection.
                CreateErrorFileAndWritErro(ex, " In SalaryDetailsTransfer on Time:  ");

            }
        }
        /// <summary>
        /// Works in reverse of SalaryDetailsTransfer: it reads all destination salary rows and
        /// deletes those whose EmployeeCode and BandCode pair no longer exists in the source, such
        /// as a band removed from an employee there. The source check has no active-employee or MDT
        /// filter, so a row survives as long as the source holds it at all.
        /// </summary>
        public void DeleteSalaryDetailsBandCodeTransfer()
        {
            try
            {

                List<Salary_Details> Salary_DetailsList = new List<Salary_Details>();
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    // All columns are loaded, but only EmployeeCode and BandCode are used by the
                    // check and the delete.
                    Salary_DetailsList = db.Query<Salary_Details>("SELECT [EmployeeCode],[BandCode],[Amount],[CurrencyCode],[CurrencyAmount],[AmountAcc],[CurrencyAmountAcc],[TempChangeValue],[ArabicAmount],[CalculateNumber],[EnglishAmount],[SpecialCostCenter]  FROM [Salary_Details]").ToList();
                }

                // The lookups in this loop run against the source; each delete opens its own
                // destination connection.
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    foreach (var Salary_Details in Salary_DetailsList)
                    {
                        try
                        {
                            int row = db.Query<int>("SELECT EmployeeCode from dbo.Salary_Details where EmployeeCode=@Code and BandCode=@BandCode ", new
                            {
                                Code = Salary_Details.EmployeeCode,
                                BandCode = Salary_Details.BandCode
                            }).Count();
                            // A row is acted on only when the source has zero matches; rows that
                            // still exist are left for SalaryDetailsTransfer to update.
                            if (row == 0)
                            {
                                // A new destination connection is opened and closed for each row
                                // being deleted.
                                using (IDbConnection dbb = new SqlConnection(DestinationConnection))
                                {
                                    string deleteSalaryDetails = "delete from dbo.Salary_Details where EmployeeCode=@EmployeeCode and BandCode=@BandCode";


                                    dbb.Execute(deleteSalaryDetails, Salary_Details);
                                }



                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed lookup or delete is logged and the loop continues with the
                            // next destination row.
                            CreateErrorFileAndWritErro(ex, " In DeleteSalaryDetailsBandCodeTransfer List on Time:  ");
                        }

                    }






                }
            }
            catch (Exception ex)
            {
                // Reached only if loading the destination rows or opening the source connection
                // fails.
                CreateErrorFileAndWritErro(ex, " In DeleteSalaryDetailsBandCodeTransfer on Time:  ");

            }
        }
        /// <summary>
        /// Upserts source Promotions rows changed since getDate.Date into the destination, matching
        /// on Serial alone. Each row has its own try, so one failure is logged without stopping the
        /// rest.
        /// </summary>
        private void PromotionsTransfer()
        {
            try
            {

                List<Pormotions> Pormotions = new List<Pormotions>();
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    // select * maps columns onto Pormotions by name, and the statements below bind
                    // their parameters from that same object.
                    Pormotions = db.Query<Pormotions>("select * FROM dbo.Promotions where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }



                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {

                    foreach (var Pormotion in Pormotions)
                    {
                        try
                        {
                            // Serial is the only key, so a destination row with the same Serial is
                            // treated as the same promotion whatever its employee.
                            int row = db.Query<int>("SELECT PromotionReasonCode from dbo.Promotions where Serial=@Serial ", new
                            {
                                Serial = Pormotion.Serial,

                            }).Count();
                            if (row > 0)
                            {



                                // Every column except Serial is rewritten, MDT included, so the
                                // destination's MDT ends up equal to the source's value.
                                var updatePromotion = "Update dbo.Promotions  set EmployeeCode=@EmployeeCode " +
                                    ",PromotionReasonCode=@PromotionReasonCode " +
                                    ",PromotionDate=@PromotionDate " +
                                    ",OldSalary=@OldSalary " +
                                    ",NewSalary=@NewSalary " +
                                    ",Oldguest=@Oldguest " +
                                    ",OldSection=@OldSection " +
                                    ",OldPosition=@OldPosition " +
                                    ",OldLevel=@OldLevel " +
                                    ",Newguest=@Newguest " +
                                    ",NewSection=@NewSection " +
                                    ",NewPosition=@NewPosition " +
                                    ",NewLevel=@NewLevel " +
                                    ",Closed=@Closed " +
                                    ",OldLocation=@OldLocation " +
                                    ",NewLocation=@NewLocation" +
                                    ",OldBasicSalary=@OldBasicSalary " +
                                    ",NewBasicSalary=@NewBasicSalary " +
                                    ",PositingDate=@PositingDate " +
                                    ",IncreasesAmount=@IncreasesAmount " +
                                    ",Fixedinsurance=@Fixedinsurance " +
                                    ",OldExSalary=@OldExSalary " +
                                    ",NewExSalary=@NewExSalary " +
                                    ",CurrencyCode=@CurrencyCode " +
                                    ",IncreasesCurrencyAmount=@IncreasesCurrencyAmount " +
                                    ",OldBasicCurrency=@OldBasicCurrency " +
                                    ",NewBasicCurrency=@NewBasicCurrency " +
                                    ",SystemType=@SystemType " +
                                    ",PositingDateHijri=@PositingDateHijri" +
                                    ",PromotionDateHijri=@PromotionDateHijri " +
                                    ",RecordAddBy=@RecordAddBy " +
                                    ",RecordAddDate=@RecordAddDate " +
                                    ",RecordLastChangeBy=@RecordLastChangeBy " +
                                    ",RecordChangeDate=@RecordChangeDate " +
                                    ",Comment=@Comment " +
                                    ",OldProjectCode=@OldProjectCode " +
                                    ",NewProjectCode=@NewProjectCode " +
                                    ",OldEmployeeGradeCode=@OldEmployeeGradeCode " +
                                    ",NewEmployeeGradeCode=@NewEmployeeGradeCode " +
                                    ",ChangeTypeCode=@ChangeTypeCode " +
                                    ",LocationApprovedProgressNumber=@LocationApprovedProgressNumber " +
                                    ",LocationApproved=@LocationApproved " +
                                    ",DepartmentalProgressNumber=@DepartmentalProgressNumber " +
                                    ",DepartmentalApproved=@DepartmentalApproved " +
                                    ",SalaryApproved=@SalaryApproved " +
                                    ",IndemnityAmount=@IndemnityAmount " +
                                    ",VacationsAmount=@VacationsAmount " +
                                    ",BAnnual=@BAnnual " +
                                    ",BDayOff=@BDayOff " +
                                    ",BHolidays=@BHolidays " +
                                    ",MDT=@MDT " +
                                    " where Serial=@Serial " +
                                    " ";


                                db.Execute(updatePromotion, Pormotion);
                            }
                            else
                            {
                                // Serial is inserted explicitly, so the destination keeps the
                                // source serial that later runs match on.
                                string insertPromotion = "INSERT INTO dbo.Promotions  (Serial,EmployeeCode," +
                                    "PromotionReasonCode,PromotionDate,OldSalary,NewSalary" +
                                    ",Oldguest,OldSection,OldPosition,OldLevel" +
                                    ",Newguest,NewSection,NewPosition,NewLevel" +
                                    ",Closed,OldLocation,NewLocation" +
                                    ",OldBasicSalary,NewBasicSalary " +
                                    ",PositingDate,IncreasesAmount,Fixedinsurance,OldExSalary" +
                                    ",NewExSalary" +
                                    ",CurrencyCode,IncreasesCurrencyAmount,OldBasicCurrency,NewBasicCurrency,SystemType" +
                                    ",PositingDateHijri" +
                                    ",PromotionDateHijri,RecordAddBy,RecordAddDate,RecordLastChangeBy,RecordChangeDate,Comment,OldProjectCode,NewProjectCode,OldEmployeeGradeCode,NewEmployeeGradeCode,ChangeTypeCode,LocationApprovedProgressNumber,LocationApproved,DepartmentalProgressNumber,DepartmentalApproved,SalaryApproved,IndemnityAmount,VacationsAmount,BAnnual,BDayOff,BHolidays,MDT" +
                                    ")" +
                                    " VALUES(@Serial,@EmployeeCode,@PromotionReasonCode,@PromotionDate,@OldSalary,@NewSalary,@Oldguest,@OldSection,@OldPosition,@OldLevel,@Newguest,@NewSection,@NewPosition,@NewLevel,@Closed,@OldLocation,@NewLocation" +
                                    ",@OldBasicSalary,@NewBasicSalary " +
                                    ",@PositingDate,@IncreasesAmount,@Fixedinsurance,@OldExSalary,@NewExSalary" +
                                    ",@CurrencyCode,@IncreasesCurrencyAmount,@OldBasicCurrency,@NewBasicCurrency,@SystemType" +
                                    ",@PositingDateHijri" +
                                    ",@PromotionDateHijri,@RecordAddBy,@RecordAddDate,@RecordLastChangeBy,@RecordChangeDate,@Comment,@OldProjectCode,@NewProjectCode,@OldEmployeeGradeCode,@NewEmployeeGradeCode,@ChangeTypeCode,@LocationApprovedProgressNumber,@LocationApproved,@DepartmentalProgressNumber,@DepartmentalApproved,@SalaryApproved,@IndemnityAmount,@VacationsAmount,@BAnnual,@BDayOff,@BHolidays,@MDT )";


                                db.Execute(insertPromotion, Pormotion);


                            }
                        }
                        catch (Exception ex)
                        {

                            // Only this promotion is abandoned; the loop continues with the next
                            // one.
                            CreateErrorFileAndWritErro(ex, " In PromotionsTransfer List on Time:  ");
                        }
                    }



                }
            }
            catch (Exception ex)
            {
                // Covers failures of the source query or of opening the destination connection.
                CreateErrorFileAndWritErro(ex, " In PromotionsTransfer on Time:  ");

            }
        }

        /// <summary>
        /// Public entry point for employee data. It runs the Active Directory refresh first when
        /// HaveActiveDirectory is set, then the employee steps one after another in the listed
        /// order. There is no catch here, so any exception a step lets through stops the steps
        /// after it.
        /// </summary>
        public void EmployeeTransfer()
        {

            if (HaveActiveDirectory)
            {
                UpdateUserFromActivDirectory();
            }

            EmployeeMainTransfer();
            DeleteEmployee();
            EmployeeDataTransfer();
            EmployeeExtendTransfer();
            EmployeeEducationDataTransfer();
            DeactivateUser();
            ActivateUser();
            FoundationsTransfer();
            EstablishmentsTransfer();
            EmployeeLaborOfficeTransfer();


        }
        /// <summary>
        /// For every source employee, creates a destination login when none exists, or moves an
        /// existing login's location when the employee's location differs between source and
        /// destination. Nothing is written unless the Close setting is 2. The first source query
        /// has no try, so a failure there reaches the caller.
        /// </summary>
        private void UpdateSecurityUserLocation()
        {

            List<Employee> Employee = new List<Employee>();

            using (IDbConnection db = new SqlConnection(SourceConnection))
            {
                // All employees are read with no MDT filter, so every run checks every employee.
                Employee = db.Query<Employee>("SELECT  EmployeeCode,LocationCode,Arabic_Name,Name,LevelCode,GeneralTypeCode  FROM dbo.Employees ").ToList();


            }
            // Overwritten for each employee before it is compared.
            int OldLocationCode = 0;


            using (IDbConnection db = new SqlConnection(DestinationConnection))
            {



                foreach (var Emp in Employee)
                {
                    // A failure for one employee is logged and the loop goes on to the next one.
                    try
                    {
                        // A new CommonRepositry is built for each employee; here it only supplies
                        // the default password.
                        CommonRepositry co = new CommonRepositry(SourceConnection, DestinationConnection);
                        // Reads the employee's location in the destination before the Close check.
                        // FirstOrDefault gives 0 when the destination has no row for the employee,
                        // and 0 later blocks any location move.
                        OldLocationCode = db.Query<int>("SELECT LocationCode from dbo.Employees where EmployeeCode=@Code ", new
                        {

                            Code = Emp.EmployeeCode
                        }).FirstOrDefault();

                        // Accounts are created or moved only when the Close setting is 2. A
                        // missing setting converts to 0, so nothing is done; a non-numeric one
                        // throws here and is logged for every employee.
                        if (Convert.ToInt16(ConfigurationManager.AppSettings["Close"]) == 2)
                        {



                            // A count of zero means the employee has no login yet and one is
                            // created.
                            int row = db.Query<int>("SELECT EmployeeCode from dbo.SecurityUser where EmployeeCode=@Code ", new
                            {

                                Code = Emp.EmployeeCode
                            }).Count();
                            if (row == 0)
                            {

                                // Looks for a group linked to both the employee's level and their
                                // general type. FirstOrDefault on int? yields null when no group
                                // matches both.
                                int? SecurityGroupCode = db.Query<int?>("SELECT        dbo.SecurityGroup.SecurityGroupCode " +
                                                                         "FROM            dbo.SecurityGroup INNER JOIN " +
                                                                         "dbo.SecurityGroupGeneralTypes ON dbo.SecurityGroup.SecurityGroupCode = dbo.SecurityGroupGeneralTypes.SecurityGroupCode INNER JOIN " +
                                                                         "dbo.SecurityGrouplevels ON dbo.SecurityGroup.SecurityGroupCode = dbo.SecurityGrouplevels.SecurityGroupCode " +
                                                                                           "where SecurityGrouplevels.LevelCode =@LevelCode and SecurityGroupGeneralTypes.GeneralTypeCode=@GeneralTypeCode", new
                                                                         {
                                                                             LevelCode = Emp.LevelCode,
                                                                             GeneralTypeCode = Emp.GeneralTypeCode
                                                                         }).FirstOrDefault();

                                // Falls back to the group flagged IsDefault=1. If no group has
                                // that flag, FirstOrDefault gives 0 and the login is created with
                                // group code 0.
                                if (SecurityGroupCode == null)
                                {
                                    SecurityGroupCode = db.Query<int>("SELECT SecurityGroupCode from dbo.SecurityGroup where IsDefault =1 ").FirstOrDefault();
                                }



                                // The user name is the employee code as text, so employee 1045
                                // logs in as "1045". The password is read through co under the key
                                // shown; the account starts active, non-admin, in Arabic, editable
                                // and without email notifications.
                                var securityUser = new SecurityUser()
                                {
                                    UserName = Emp.EmployeeCode.ToString(),
                                    Password = co.GetConfigValue("DefualtPassword"),
                                    EmployeeCode = Emp.EmployeeCode,
                                    IsActive = true,
                                    IsAdmin = false,
                                    Lang = "ar",
                                    Skin = "skin-1",
                                    Arabic_Name = Emp.Arabic_Name,
                                    Name = Emp.Name,
                                    SecurityGroupCode = SecurityGroupCode.Value,
                                    IsEditable = true,
                                    RecieveEmailNotifications = false
                                };

                                // The trailing SELECT runs in the same batch as the INSERT and
                                // returns the identity value it just created.
                                var sql = "INSERT INTO dbo.SecurityUser  " +
                                    "(UserName,Password,IsActive,EmployeeCode,IsAdmin,Lang,Skin,Arabic_Name,Name " +
                                    ",SecurityGroupCode,IsEditable,RecieveEmailNotifications) " +
                                    $"VALUES(@UserName,@Password,@IsActive,@EmployeeCode,@IsAdmin,@Lang,@Skin,@Arabic_Name,@Name,@SecurityGroupCode," +
                                    $"@IsEditable,@RecieveEmailNotifications);\r\n                                " +
                                    $"SELECT CAST(SCOPE_IDENTITY() as int)";

                                // Single expects exactly one row back: the new SecurityUserCode.
                                int SecurityUserCode = db.Query<int>(sql, securityUser).Single();

                                // The new login's code and the same destination connection are
                                // passed on to link the employee's location to the account.
                                AddLocationToUser(db, Emp, SecurityUserCode);
                            }



                            else
                            {
                                // Runs only when the destination already holds a nonzero location
                                // that differs from the source one. A null source location leaves
                                // the login's location, and a destination value of 0 never
                                // triggers a move.
                                if (OldLocationCode != (Emp.LocationCode == null ? 0 : (int)Emp.LocationCode) && OldLocationCode != 0 && Emp.LocationCode != null)
                                {
                                    // Finds the code of the existing login; FirstOrDefault would
                                    // give 0 if no row matched.
                                    int SecurityUserCode = db.Query<int>("SELECT SecurityUserCode from dbo.SecurityUser where EmployeeCode=@Code ", new
                                    {
                                        Code = Emp.EmployeeCode
                                    }).FirstOrDefault();

                                    // The old location is passed as a byte, so the cast is exact
                                    // only for codes from 1 to 255; 0 never reaches this line.
                                    UpdateLocationToUser(db, Emp, SecurityUserCode, (byte)OldLocationCode);
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure for one employee, such as an insert error or a failing Close
                        // conversion, is logged here.
                        CreateErrorFileAndWritErro(ex, " In UpdateSecurityUserLocation List on Time:  ");
                    }

                }

            }
        }
        #endregion


    }
}
