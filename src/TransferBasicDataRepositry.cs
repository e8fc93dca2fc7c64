/*
 * Copies reference tables such as Basis, Divisions, Departments, Sections, Levels and
 * InsuranceTypes from a source SQL Server database into a destination one, and exposes switches
 * and values read from appSettings. The constructor stores both connection strings, and BasiData
 * is the entry point that runs the transfers in a fixed order. The HaveTrigger setting decides
 * whether most of them run at all. Each transfer written out below reads the source rows whose MDT
 * falls on or after the day of getDate, then upserts them one by one into the destination: it
 * checks whether the key already exists, updates that row if so, and inserts it if not. Those
 * transfers catch their own exceptions and hand them to CreateErrorFileAndWritErro, so a failing
 * table does not stop the tables after it.
 */
using BLL.TransferData.Basic_Data;
using DAL.DestinationTransfer;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Dapper;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Data;
using System.DirectoryServices.AccountManagement;
using DAL.TransferData;

namespace BLL.TransferData
{
    public partial class TransferBasicDataRepositry : BaseRepository
    {
        private SourceEntities _sourceEntities;
        private DestinationEntities _destinationEntities;

        /// <summary>
        /// Defaults to true, so when the setting is missing BasiData runs only its first two
        /// transfers. bool.TryParse accepts "true" or "False" in any letter case, but it rejects
        /// values such as "1" or "yes", and those also fall back to true.
        /// </summary>
        public bool HaveTrigger
        {
            get
            {
                try
                {
                    // TryParse itself never throws, so the catch covers failures while reading the
                    // configuration section, and those also yield the true default.
                    return bool.TryParse(ConfigurationManager.AppSettings["WorkedByTrigger"], out var b) ? b : true;
                }
                catch (Exception e)
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// Sets the lower bound for the MDT filter in every source query. The transfer methods use
        /// its .Date, so the time of day is dropped.
        /// </summary>
        public DateTime getDate
        {
            get
            {
                // If the setting is absent or unparsable, the fallback is this moment yesterday.
                // For example, at 10:30 today it gives 10:30 yesterday, and .Date turns that into
                // midnight yesterday, so each run picks up everything changed since the start of
                // the previous day. Parsing follows the current culture.
                return DateTime.TryParse(ConfigurationManager.AppSettings["StartTransferDate"], out var d) ? d : DateTime.Now.AddDays(-1);
            }
        }
        public bool IsWebTransaction
        {
            get
            {
                // Defaults to false when the key is missing or not a valid boolean string.
                return bool.TryParse(ConfigurationManager.AppSettings["UsedWebTransaction"], out var b) ? b : false;
            }
        }
        public byte OverTimeCalculateNumber
        {
            get
            {
                // byte.TryParse fails for anything outside 0 to 255, for example "300" or "-1",
                // and those cases return 1 just like a missing key.
                return byte.TryParse(ConfigurationManager.AppSettings["OverTimeCalculateNumber"], out var result) ? result : (byte)1;
            }
        }
        public bool PermissionNeedApprove
        {
            get
            {
                // Defaults to true, unlike most flags here, so leaving the key out means approval
                // is required.
                return bool.TryParse(ConfigurationManager.AppSettings["PermissionNeedApprove"], out var result) ? result : true;
            }
        }
        /// <summary>
        /// Set by the constructor. Each source read opens a new SqlConnection from this string.
        /// </summary>
        public string SourceConnection { get; set; }
        /// <summary>
        /// Set by the constructor. Each destination write loop opens a new SqlConnection from this
        /// string.
        /// </summary>
        public string DestinationConnection { get; set; }
        public bool HaveActiveDirectory
        {
            get
            {
                try
                {
                    // A missing or unparsable value, or a failure while reading configuration, all
                    // give false.
                    return bool.TryParse(ConfigurationManager.AppSettings["WorkedByActiveDirectory"], out var b) ? b : false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        public string DomainName
        {
            get
            {
                // The built-in fallback applies only when the key is absent (null). A key that is
                // present but empty is returned as it stands, because ?? replaces only null.
                return ConfigurationManager.AppSettings["DomainName"] ?? "corp.example";
            }
        }
        public string LdapUserName
        {
            get
            {
                // Same rule as DomainName: only a missing key brings in the built-in value.
                return ConfigurationManager.AppSettings["LdapUserName"] ?? "ldap.user";
            }
        }
        public string LdapPassword
        {
            get
            {
                // Same rule as DomainName: only a missing key brings in the built-in value.
                return ConfigurationManager.AppSettings["LdapPassword"] ?? "<ldap-password>";
            }
        }
        public bool IsSyncTwoWayWithActivDirectory
        {
            get
            {
                // Defaults to false when the key is missing or unparsable.
                return bool.TryParse(ConfigurationManager.AppSettings["IsSyncTwoWayWithActivDirectory"], out var b) ? b : false;
            }
        }
        public bool AddNewUserInActivDirectory
        {
            get
            {
                // Defaults to false when the key is missing or unparsable.
                return bool.TryParse(ConfigurationManager.AppSettings["AddNewUserInActivDirectory"], out var b) ? b : false;
            }
        }
        /// <summary>
        /// This property and the Sync flags after it are per-field switches with identical logic.
        /// Each reads its same-named key and returns false when the key is missing, when it is not
        /// a boolean string, or when reading configuration throws.
        /// </summary>
        public bool SyncInitials
        {
            get
            {
                try
                {
                    return bool.TryParse(ConfigurationManager.AppSettings["SyncInitials"], out var b) ? b : false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        public bool SyncGivenName
        {
            get
            {
                try
                {
                    return bool.TryParse(ConfigurationManager.AppSettings["SyncGivenName"], out var b) ? b : false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        public bool SyncDisplayName
        {
            get
            {
                try
                {
                    return bool.TryParse(ConfigurationManager.AppSettings["SyncDisplayName"], out var b) ? b : false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        public bool SyncSN
        {
            get
            {
                try
                {
                    return bool.TryParse(ConfigurationManager.AppSettings["SyncSN"], out var b) ? b : false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        public bool SyncEmployeeID
        {
            get
            {
                try
                {
                    return bool.TryParse(ConfigurationManager.AppSettings["SyncEmployeeID"], out var b) ? b : false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        public bool SyncPhysicalDeliveryOfficeName
        {
            get
            {
                try
                {
                    return bool.TryParse(ConfigurationManager.AppSettings["SyncPhysicalDeliveryOfficeName"], out var b) ? b : false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        public bool SyncMobile
        {
            get
            {
                try
                {
                    return bool.TryParse(ConfigurationManager.AppSettings["SyncMobile"], out var b) ? b : false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        public bool SyncTitle
        {
            get
            {
                try
                {
                    return bool.TryParse(ConfigurationManager.AppSettings["SyncTitle"], out var b) ? b : false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        public bool SyncDepartment
        {
            get
            {
                try
                {
                    return bool.TryParse(ConfigurationManager.AppSettings["SyncDepartment"], out var b) ? b : false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        public bool SyncCompany
        {
            get
            {
                try
                {
                    return bool.TryParse(ConfigurationManager.AppSettings["SyncCompany"], out var b) ? b : false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        public bool SyncManager
        {
            get
            {
                try
                {
                    return bool.TryParse(ConfigurationManager.AppSettings["SyncManager"], out var b) ? b : false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Static, so callers can read it without an instance. The setting must be present and hold
        /// comma-separated integers; otherwise the getter throws instead of returning an empty
        /// list.
        /// </summary>
        public static List<int> TimeSyncAllEmployees
        {
            get
            {
                var ouput = new List<int>();
                // The local variable shadows the property name, and inside the getter it refers to
                // the raw configuration string.
                var TimeSyncAllEmployees = ConfigurationManager.AppSettings["TimeSyncAllEmployees"];
                // The split is done once to get the count, and then again on every iteration to
                // take each piece.
                var len = TimeSyncAllEmployees.Split(',').Length;
                for (int i = 0; i < len; i++)
                {
                    // Convert.ToInt32 allows whitespace around each number, so "8, 20" yields [8,
                    // 20]. An empty piece, such as the one produced by a trailing comma, makes it
                    // throw.
                    ouput.Add(Convert.ToInt32(TimeSyncAllEmployees.Split(',')[i]));
                }
                return ouput;
            }
        }

        public DateTime StartDeductCompensetionDate
        {
            get
            {
                try
                {
                    // Falls back to a fixed built-in date when the key is absent or its value does
                    // not parse under the current culture.
                    return DateTime.TryParse(ConfigurationManager.AppSettings["StartDeductCompensetionDate"], out var b) ? b : Convert.ToDateTime("2025-07-01");
                }
                catch (Exception)
                {
                    // Reached only if reading configuration throws, and returns the same fixed
                    // date as the parse fallback.
                    return Convert.ToDateTime("2025-07-01");
                }
            }
        }

        /// <summary>
        /// Both strings go to BaseRepository and are also kept locally, because the transfer
        /// methods open their own connections from these properties.
        /// </summary>
        public TransferBasicDataRepositry(string connectionString, string destinationConnectionString) : base(connectionString, destinationConnectionString)
        {
            SourceConnection = connectionString;
            DestinationConnection = destinationConnectionString;
        }

        /// <summary>
        /// Always returns true. The transfers below report problems only through
        /// CreateErrorFileAndWritErro, never through this result.
        /// </summary>
        public bool BasiData()
        {
            // These two run on every call, whatever HaveTrigger says.
            CostCenterTransfer();
            VacationTypeTransfer();
            // The rest of the transfers run only when HaveTrigger is false, which must be set
            // explicitly because the default is true.
            if (!HaveTrigger)
            {
                PrefixTypesTransfer();
                SectionGroupsTransfer();
                PositionGroupsTransfer();
                HolidyMapTransfer();
                ReligionTransfer();
                DocumentsTypesTransfer();
                ProjectTransfer();
                DivisionTransfer();
                // Divisions come before Departments, and Departments before Sections. Departments
                // carry a DivisionCode and Sections a DepartmentCode, so each parent code is
                // written before a child row refers to it. If the destination enforces those
                // references, reordering these calls could make inserts fail.
                DepartmentTransfer();
                SectionTransfer();
                SubContractGroupsTransfer();
                EmployeesSubContractsTransfer();
                Org4Transfer();
                Org5Transfer();
                Org6Transfer();
                Org7Transfer();
                EmployeeGradesTransfer();
                ShiftSectionTransfer();
                ShiftsTypesTransfer();
                RelativesTransfer();
                HealthInsuranceTypeTransfer();
                RelativeTypesTransfer();
                MilitaryTransfer();
                BasisTransfer();
                PenaltyCategoriesTransfer();
                PenaltiesListTransfer();
                PenaltiesTransfer();
                PromotionReasonsTransfer();
                AirTicketDueTransfer();
                TimeScheduleTypesTransfer();
                HRStatusTransfer();
                VacationCalculationWaysTransfer();
                ResignatioReasonTransfer();
                CitiesTransfer();
                IDTypesTransfer();
                LevelTransfer();
                InsuranceTypesTransfer();
                InsurersTransfer();
                GeneralTypeTransfer();
                CurrenciesTransfer();
                NationalityTransfer();
                MaritalStatusTransfer();
                LocationsTransfer();
                PositionsTransfer();
                ContractsTransfer();
                TimmPermissionKindTransfer();
                TimmPermissionTypeTransfer();
                ClosingTransfer();
                SocialInsuranceTransfer();
                AirlinesTransfer();
                AirlinesCompanyTransfer();
                AirTicketConditionTransfer();
                BudgetTransfer();
                CurrenciesRatesTransfer();
                BankTransfer();
                ResidenceTypeTransfer();
                CalculateTypesTransfer();
            }

            return true;
        }




        /// <summary>
        /// Upserts the Basis rows keyed by BandCode. It has no per-row try, so an exception on one
        /// row skips the rest of the list. Rows already written stay in place, because nothing here
        /// opens a transaction.
        /// </summary>
        private void BasisTransfer()
        {
            try
            {
                //Take from Source DB
                var bases = new List<DAL.DestinationTransfer.Basis>();
                // ToList materializes all changed rows before the using block disposes the source
                // connection. The destination connection is opened only after that.
                using (IDbConnection db = new SqlConnection(SourceConnection))
                    bases = db.Query<DAL.DestinationTransfer.Basis>("SELECT  BandCode ,Name  ,Arabic_Name,Taxable,offset,ServReturn,Insurable,DayRate,TaxFree,TaxFreePer,Basic,Free12,Daily,Mandatory,Mandatory_E,Hide,AccountCode,CostCenter,OutofTotal,CollectIn,CollectInEx,Used,HideInRegister,CollectInWithReg,SortWithReg,TaxSheetCode,MonthlyAudit,OutOfJv,BelongTaxs,PaySlipBox,Factor,SystemEffect from Basis where MDT>=@mdt",
                        param: new { mdt = getDate.Date }).ToList();


                //Save In Destination DB
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                    foreach (var bnd in bases)
                    {
                        // Only the number of returned rows matters. A value above zero means a row
                        // with this BandCode already exists in the destination.
                        var count = db.Query<int>("SELECT  BandCode from dbo.Basis where BandCode=@bandCode", new { bandCode = bnd.BandCode }).Count();
                        if (count > 0)
                        {
                            // Dapper binds each @Name parameter from the same-named property of
                            // bnd, so renaming a property on the Basis class breaks both
                            // statements.
                            var updateQuery = @"Update dbo.Basis  set Name= @Name ,Arabic_Name=@Arabic_Name,Taxable=@Taxable,offset=@offset,ServReturn=@ServReturn,Insurable=@Insurable,DayRate=@DayRate,TaxFree=@TaxFree,TaxFreePer=@TaxFreePer,Basic=@Basic,Free12=@Free12,Daily=@Daily,Mandatory=@Mandatory,Mandatory_E=@Mandatory_E,Hide=@Hide,AccountCode=@AccountCode,CostCenter=@CostCenter,OutofTotal=@OutofTotal,CollectIn=@CollectIn,CollectInEx=@CollectInEx,Used=@Used,HideInRegister=@HideInRegister,CollectInWithReg=@CollectInWithReg,SortWithReg=@SortWithReg,TaxSheetCode=@TaxSheetCode,MonthlyAudit=@MonthlyAudit,OutOfJv=@OutOfJv,BelongTaxs=@BelongTaxs,PaySlipBox=@PaySlipBox,Factor=@Factor,SystemEffect=@SystemEffect  where BandCode=@BandCode";
                            db.Execute(updateQuery, bnd);
                        }
                        else
                        {
                            var insertQuery =
                                @"INSERT INTO dbo.Basis  (BandCode ,Name ,Arabic_Name,Taxable,offset,ServReturn,Insurable,DayRate,TaxFree,TaxFreePer,Basic,Free12,Daily,Mandatory,Mandatory_E,Hide,AccountCode,CostCenter,OutofTotal,CollectIn,CollectInEx,Used,HideInRegister,CollectInWithReg,SortWithReg,TaxSheetCode,MonthlyAudit,OutOfJv,BelongTaxs,PaySlipBox,Factor,SystemEffect) VALUES(@BandCode, @Name, @Arabic_Name,@Taxable,@offset,@ServReturn,@Insurable,@DayRate,@TaxFree,@TaxFreePer,@Basic,@Free12,@Daily,@Mandatory,@Mandatory_E,@Hide,@AccountCode,@CostCenter,@OutofTotal,@CollectIn,@CollectInEx,@Used,@HideInRegister,@CollectInWithReg,@SortWithReg,@TaxSheetCode,@MonthlyAudit,@OutOfJv,@BelongTaxs,@PaySlipBox,@Factor,@SystemEffect)";
                            db.Execute(insertQuery, bnd);
                        }
                    }
            }
            catch (Exception exception)
            {
                // The label names the step, so the logged error can be traced back to the Basis
                // table.
                CreateErrorFileAndWritErro(exception, " In BasisTransfer on Time:  ");
            }
        }
        /// <summary>
        /// Upserts the Division rows keyed by DivisionCode. Like BasisTransfer, it has only an
        /// outer try, so a single failing row stops the remaining divisions for this run.
        /// </summary>
        private void DivisionTransfer()
        {
            try
            {
                //Take from Source DB
                var divisions = new List<Basic_Data.Division>();
                using (IDbConnection db = new SqlConnection(SourceConnection))
                    divisions = db.Query<Basic_Data.Division>("SELECT  DivisionCode ,Name  ,Arabic_Name,Closed,MandatoryLocation,ManagerCode,PersonalManagerCode,HRManagerCode,ChiefAccountantCode,FinancialControlerCode,GeneralManagerCode,GovernmentRelationsOfficer,DirectorOfHumanResourcesCode,FatherCode,AccountantCode,PayrollCode,AccountsPayable1Code,AccountsPayable2Code,DivisionGroupCode  from Divisions where MDT>=@mdt",
                        param: new { mdt = getDate.Date }).ToList();

                //Save In Destination DB
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                    foreach (var div in divisions)
                    {
                        // The closed column is selected only so that rows come back. The existence
                        // check rests entirely on whether any row matches DivisionCode.
                        var count = db.Query<int>("SELECT  closed from dbo.Divisions where DivisionCode=@divisionCode", new { divisionCode = div.DivisionCode }).Count();
                        if (count > 0)
                        {
                            // An update overwrites every listed column with the source value,
                            // including nulls.
                            var updateQuery = @"Update dbo.Divisions  set Name= @Name ,Arabic_Name=@Arabic_Name ,Closed=@Closed,MandatoryLocation=@MandatoryLocation ,ManagerCode=@ManagerCode, PersonalManagerCode=@PersonalManagerCode,HRManagerCode=@HRManagerCode,ChiefAccountantCode=@ChiefAccountantCode,FinancialControlerCode=@FinancialControlerCode,GeneralManagerCode=@GeneralManagerCode,GovernmentRelationsOfficer=@GovernmentRelationsOfficer ,DirectorOfHumanResourcesCode=@DirectorOfHumanResourcesCode ,FatherCode=@FatherCode,AccountantCode=@AccountantCode,PayrollCode=@PayrollCode,AccountsPayable1Code=@AccountsPayable1Code,AccountsPayable2Code=@AccountsPayable2Code,DivisionGroupCode=@DivisionGroupCode where DivisionCode=@DivisionCode";
                            db.Execute(updateQuery, div);
                        }
                        else
                        {
                            var insertQuery =
                                @"INSERT INTO dbo.Divisions  (DivisionCode ,Name ,Arabic_Name,Closed,MandatoryLocation,ManagerCode,PersonalManagerCode,HRManagerCode,ChiefAccountantCode,FinancialControlerCode,GeneralManagerCode,GovernmentRelationsOfficer,DirectorOfHumanResourcesCode,FatherCode,AccountantCode,PayrollCode,AccountsPayable1Code,AccountsPayable2Code,DivisionGroupCode) VALUES(@DivisionCode, @Name, @Arabic_Name,@Closed,@MandatoryLocation,@ManagerCode,@PersonalManagerCode,@HRManagerCode,@ChiefAccountantCode,@FinancialControlerCode,@GeneralManagerCode,@GovernmentRelationsOfficer,@DirectorOfHumanResourcesCode,@FatherCode,@AccountantCode,@PayrollCode,@AccountsPayable1Code,@AccountsPayable2Code,@DivisionGroupCode)";
                            db.Execute(insertQuery, div);
                        }
                    }
            }
            catch (Exception exception)
            {
                CreateErrorFileAndWritErro(exception, " In DivisionTransfer on Time:  ");
            }
        }
        /// <summary>
        /// Upserts the Department rows keyed by DepartmentCode. The update also rewrites
        /// DivisionCode, so a department moved to another division in the source is moved in the
        /// destination too.
        /// </summary>
        private void DepartmentTransfer()
        {
            try
            {
                //Take from Source DB
                var departments = new List<Basic_Data.Department>();
                using (IDbConnection db = new SqlConnection(SourceConnection))
                    departments = db.Query<Basic_Data.Department>("SELECT  DepartmentCode,DivisionCode ,Name  ,Arabic_Name,Closed,ManagerCode,TempSort,DepartmentGroupCode   from Departments where MDT>=@mdt",
                        param: new { mdt = getDate.Date }).ToList();


                //Save In Destination DB
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                    foreach (var departmen in departments)
                    {
                        // This per-row try lets a failure on one department be logged while the
                        // loop carries on with the next. The outer catch handles only failures in
                        // the read or in opening the connection.
                        try
                        {
                            // The existence check counts matching rows by DepartmentCode. Which
                            // column is selected does not matter.
                            var count = db.Query<int>("SELECT Closed from dbo.Departments where DepartmentCode=@departmentCode", new { departmentCode = departmen.DepartmentCode }).Count();
                            if (count > 0)
                            {
                                var updateQuery = @"Update dbo.Departments  set Name= @Name ,Arabic_Name=@Arabic_Name ,Closed=@Closed,DivisionCode=@DivisionCode,ManagerCode=@ManagerCode,TempSort=@TempSort,DepartmentGroupCode=@DepartmentGroupCode  where DepartmentCode=@DepartmentCode";
                                db.Execute(updateQuery, departmen);
                            }
                            else
                            {
                                var insertQuery =
                                    @"INSERT INTO dbo.Departments  (DivisionCode ,Name ,Arabic_Name,Closed,DepartmentCode,ManagerCode,TempSort,DepartmentGroupCode) VALUES(@DivisionCode, @Name, @Arabic_Name,@Closed,@DepartmentCode,@ManagerCode,@TempSort,@DepartmentGroupCode)";
                                db.Execute(insertQuery, departmen);
                            }
                        }
                        catch (Exception exception)
                        {
                            // The "List" label marks a single-row failure, which keeps it apart
                            // from a whole-step failure logged with the label below.
                            CreateErrorFileAndWritErro(exception, " In DepartmentTransferList on Time:  ");
                        }
                    }
            }
            catch (Exception exception)
            {
                // Reached when the source read fails or the destination connection cannot be
                // created. In that case no departments are written.
                CreateErrorFileAndWritErro(exception, " In DepartmentTransfer on Time:  ");
            }
        }
        /// <summary>
        /// Upserts the Section rows keyed by SectionCode. Like DepartmentTransfer, it catches
        /// errors per row, so one bad section does not block the others.
        /// </summary>
        private void SectionTransfer()
        {
            try
            {
                //Take from Source DB
                var sections = new List<DAL.DestinationTransfer.Section>();
                using (IDbConnection db = new SqlConnection(SourceConnection))
                    sections = db.Query<DAL.DestinationTransfer.Section>("SELECT  *   from Sections where MDT>=@mdt",
                        param: new { mdt = getDate.Date }).ToList();


                //Save In Destination DB
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                    foreach (var secs in sections)
                    {
                        try
                        {
                            // The anonymous object new { secs.SectionCode } takes its member name
                            // from the property, which is what binds @SectionCode.
                            var count = db.Query<int>("SELECT Closed from dbo.Sections where SectionCode=@SectionCode", new { secs.SectionCode }).Count();
                            if (count > 0)
                            {
                                // Besides the names, the update rewrites the department link and
                                // both manager codes, so those follow the source on every changed
                                // row.
                                var updateQuery = @"Update dbo.Sections  set Name= @Name ,Arabic_Name=@Arabic_Name ,Closed=@Closed,DepartmentCode=@DepartmentCode,ManagerCode=@ManagerCode ,ManagerCode2=@ManagerCode2 ,SectionGroupCode=@SectionGroupCode,CentralCode=@CentralCode where SectionCode=@SectionCode";
                                db.Execute(updateQuery, secs);
                            }
                            else
                            {
                                var insertQuery =
                                    @"INSERT INTO dbo.Sections  (SectionCode ,Name ,Arabic_Name,Closed,DepartmentCode,ManagerCode,ManagerCode2,SectionGroupCode,CentralCode) VALUES(@SectionCode, @Name, @Arabic_Name,@Closed,@DepartmentCode,@ManagerCode,@ManagerCode2,@SectionGroupCode,@CentralCode)";
                                db.Execute(insertQuery, secs);
                            }
                        }
                        catch (Exception exception)
                        {
                            CreateErrorFileAndWritErro(exception, " In SectionTransferList on Time:  ");
                        }
                    }
            }
            catch (Exception exception)
            {
                CreateErrorFileAndWritErro(exception, " In SectionTransfer on Time:  ");
            }
        }
        /// <summary>
        /// Upserts the Level rows keyed by LevelCode. It has no per-row try, so one failing row
        /// ends this table's run.
        /// </summary>
        private void LevelTransfer()
        {

            try
            {
                //Take from Source DB
                var lts = new List<DAL.DestinationTransfer.Level>();
                using (IDbConnection db = new SqlConnection(SourceConnection))
                    lts = db.Query<DAL.DestinationTransfer.Level>("SELECT  *   from Levels where MDT>=@mdt",
                        param: new { mdt = getDate.Date }).ToList();


                //Save In Destination DB
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                    foreach (var lvl in lts)
                    {
                        // The existence test counts how many rows the key lookup returns.
                        var count = db.Query<int>("SELECT LevelCode from dbo.Levels where LevelCode=@LevelCode", new { LevelCode = lvl.LevelCode }).Count();
                        if (count > 0)
                        {
                            // Only Name and Arabic_Name are refreshed. A level's code is never
                            // changed once it has been inserted.
                            var updateQuery = @"Update dbo.Levels  set Name= @Name ,Arabic_Name=@Arabic_Name   where LevelCode=@LevelCode";
                            db.Execute(updateQuery, lvl);
                        }
                        else
                        {
                            var insertQuery =
                                @"INSERT INTO dbo.Levels  (LevelCode ,Name ,Arabic_Name) VALUES(@LevelCode, @Name, @Arabic_Name)";
                            db.Execute(insertQuery, lvl);
                        }
                    }
            }
            catch (Exception exception)
            {
                CreateErrorFileAndWritErro(exception, " In LevelTransfer on Time:  ");
            }
        }
        /// <summary>
        /// Upserts the InsuranceTypes rows keyed by InsuranceCode. They are read with SELECT * and
        /// written with an explicit column list, so a source column missing from that list is not
        /// carried over.
        /// </summary>
        private void InsuranceTypesTransfer()
        {
            try
            {
                //Take from Source DB
                var insuranceTypes = new List<DAL.DestinationTransfer.InsuranceType>();
                using (IDbConnection db = new SqlConnection(SourceConnection))
                    insuranceTypes = db.Query<DAL.DestinationTransfer.InsuranceType>("SELECT  *   from InsuranceTypes where MDT>=@mdt",
                        param: new { mdt = getDate.Date }).ToList();


                //Save In Destination DB
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                    foreach (var ins in insuranceTypes)
                    {
                        // The anonymous member is named Code to match @Code in this query. The
                        // update and insert below bind @InsuranceCode straight from the entity
                        // instead.
                        var count = db.Query<int>("SELECT InsuranceCode from dbo.InsuranceTypes where InsuranceCode=@Code", new { Code = ins.InsuranceCode }).Count();
                        if (count > 0)
                        {
                            // The update rewrites every listed rate, limit and address column. A
                            // null in the source overwrites the destination value.
                            var updateQuery = @"Update dbo.InsuranceTypes  set Name=@Name,Arabic_Name=@Arabic_Name,BE=@BE,BC=@BC,BMAX=@BMAX,VE=@VE,VC=@VC,VMAX=@VMAX,BEOpen=@BEOpen,BCOpen=@BCOpen,BMAXOpen=@BMAXOpen,VEOpen=@VEOpen,VCOpen=@VCOpen,VMAXOpen=@VMAXOpen,PercentOfSC=@PercentOfSC,Area=@Area,Office=@Office,CompanyName=@CompanyName,HrManager=@HrManager,LowStatus=@LowStatus,BuildingNumber=@BuildingNumber,StreetName=@StreetName,Village=@Village,Section=@Section,City=@City,Insurnumber=@Insurnumber,MyDate=@MyDate,AsBe=@AsBe,Confess=@Confess,MinimumDaysToCalculateInCaseOfResignation=@MinimumDaysToCalculateInCaseOfResignation,MedicalBasicEmployee=@MedicalBasicEmployee,MedicalBasicCompany=@MedicalBasicCompany,MedicalVariableEmployee=@MedicalVariableEmployee,MedicalVariableCompany=@MedicalVariableCompany,PercentOfPool=@PercentOfPool,InsuranceForm=@InsuranceForm,MinimumBasic=@MinimumBasic,MinimumTotalInsurance=@MinimumTotalInsurance,MandatoryNationality=@MandatoryNationality,SupportEmployee=@SupportEmployee,SupportCompany=@SupportCompany,PensionEmployee=@PensionEmployee,PensionCompany=@PensionCompany,RiskEmployee=@RiskEmployee,RiskCompany=@RiskCompany   where InsuranceCode=@InsuranceCode";
                            db.Execute(updateQuery, ins);
                        }
                        else
                        {
                            var insertQuery =
                                @"INSERT INTO dbo.InsuranceTypes  (InsuranceCode,Name,Arabic_Name,BE,BC,BMAX,VE,VC,VMAX,BEOpen,BCOpen,BMAXOpen,VEOpen,VCOpen,VMAXOpen,PercentOfSC,Area,Office,CompanyName,HrManager,LowStatus,BuildingNumber,StreetName,Village,Section,City,Insurnumber,MyDate,AsBe,Confess,MinimumDaysToCalculateInCaseOfResignation,MedicalBasicEmployee,MedicalBasicCompany,MedicalVariableEmployee,MedicalVariableCompany,PercentOfPool,InsuranceForm,MinimumBasic,MinimumTotalInsurance,MandatoryNationality,SupportEmployee,SupportCompany,PensionEmployee,PensionCompany,RiskEmployee,RiskCompany) VALUES(@InsuranceCode,@Name,@Arabic_Name,@BE,@BC,@BMAX,@VE,@VC,@VMAX,@BEOpen,@BCOpen,@BMAXOpen,@VEOpen,@VCOpen,@VMAXOpen,@PercentOfSC,@Area,@Office,@CompanyName,@HrManager,@LowStatus,@BuildingNumber,@StreetName,@Village,@Section,@City,@Insurnumber,@MyDate,@AsBe,@Confess,@MinimumDaysToCalculateInCaseOfResignation,@MedicalBasicEmployee,@MedicalBasicCompany,@MedicalVariableEmployee,@MedicalVariableCompany,@PercentOfPool,@InsuranceForm,@MinimumBasic,@MinimumTotalInsurance,@MandatoryNationality,@SupportEmployee,@SupportCompany,@PensionEmployee,@PensionCompany,@RiskEmployee,@RiskCompany)";
                            db.Execute(insertQuery, ins);
                        }
                    }

            }

            catch (Exception exception)
            {
                // Like the other whole-step catches, this logs the failure and returns, so
                // BasiData moves on to the next transfer.
                CreateErrorFileAndWritErro(exception, " In InsuranceTypesTransfer on Time:  ");
            }
        }
    }
}
