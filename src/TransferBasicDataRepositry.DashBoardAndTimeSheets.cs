/*
 * Copies HR and attendance tables between two SQL Server databases using Dapper. Most transfer
 * methods read the rows whose MDT falls on or after the date part of getDate, using
 * SourceConnection, and load them fully into memory. They then open DestinationConnection and, for
 * each row, check whether its key already exists to choose between an UPDATE and an INSERT.
 * TimeSheetFromERPTransfer runs in the opposite direction, from the destination back into the
 * source. Each row has its own try/catch, so a bad row is logged through
 * CreateErrorFileAndWritErro and the loop moves on, while an outer try/catch logs failures to
 * connect or read. DashBoard runs a fixed sequence of these transfers.
 */
using Dapper;
using DAL.DestinationTransfer;
using Models.Admin;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace BLL.TransferData
{
    public partial class TransferBasicDataRepositry : BaseRepository
    {
        /// <summary>
        /// Upserts each Employee into dbo.&lt;tableName&gt; on a connection the caller supplies.
        /// The method neither opens nor disposes db, so the caller owns the connection's lifetime.
        /// tableName is concatenated straight into the SQL text and is not a parameter, so it must
        /// be a bare table name that exists under dbo. A row for one employee that fails is logged
        /// and skipped, and the loop continues with the next employee in itemList.
        /// </summary>
        private static void SyncXEmployee(List<Employee> itemList, IDbConnection db, string tableName)
        {

            foreach (var s in itemList)
            {
                try
                {
                    // Count() is taken over every EmployeeCode that matches, so any count of 1 or
                    // more is treated as "exists". If the table holds duplicate codes, the UPDATE
                    // below rewrites all of those rows.
                    var y = db.Query<int>("SELECT  EmployeeCode from dbo." + tableName + " where EmployeeCode=@code ", new { code = s.EmployeeCode }).Count();
                    if (y > 0)
                    {
                        // Dapper binds each @Name placeholder to the property of s with the same
                        // name, so Employee must expose every property listed here. EmployeeCode
                        // acts only as the key. KeepHimActiveForOneMonth is absent from this
                        // UPDATE, so an existing row keeps its stored value for that column.
                        var actionsql = "Update dbo." + tableName + @"   SET Name=@Name,Arabic_Name=@Arabic_Name,Sex=@Sex,BirthDate=@BirthDate,BirthDateHijri=@BirthDateHijri,LocationCode=@LocationCode,DivisionCode=@DivisionCode,DepartmentCode=@DepartmentCode,SectionCode=@SectionCode,PositionCode=@PositionCode,LevelCode=@LevelCode,LokerNumber=@LokerNumber,IDTypeCode=@IDTypeCode,IdIssueFrom=@IdIssueFrom,IdIssueFromArabic=@IdIssueFromArabic,IdNumber=@IdNumber,IDpolice_station=@IDpolice_station,IdCityCode=@IdCityCode,IdIssueDate=@IdIssueDate,IdExpireDate=@IdExpireDate,ContractCode=@ContractCode,HiringDate=@HiringDate,HiringDateHijri=@HiringDateHijri,ContractDate=@ContractDate,ContractDateHijri=@ContractDateHijri,ContractExpireDate=@ContractExpireDate,ContractExpireDateHijri=@ContractExpireDateHijri,ProbationDate=@ProbationDate,ProbationDateHijri=@ProbationDateHijri,ExperienceDate=@ExperienceDate,ExperienceDateHijri=@ExperienceDateHijri,NextWageReviewDate=@NextWageReviewDate,InsuranceCode=@InsuranceCode,InsuranceNumber=@InsuranceNumber,InsureDateHijri=@InsureDateHijri,ReligionCode=@ReligionCode,NationalityCode=@NationalityCode,TotalSalary=@TotalSalary,MaritalCode=@MaritalCode,RestaurantCode=@RestaurantCode,GeneralTypeCode=@GeneralTypeCode,CurrencyCode=@CurrencyCode,TempValue=@TempValue,New=@New,ResignationCode=@ResignationCode,ResignationDate=@ResignationDate,ResignationDateHijri=@ResignationDateHijri,Hirable=@Hirable,ResignationComment=@ResignationComment,Active=@Active,EngFullAddress=@EngFullAddress,ArabicFullAddress=@ArabicFullAddress,OldFullAddress=@OldFullAddress,Area=@Area,Police_Station=@Police_Station,Telephone=@Telephone,Mobile=@Mobile,EMail=@EMail,ResignationPostingDate=@ResignationPostingDate,ResignationPostingDateHijri=@ResignationPostingDateHijri,SpecialID=@SpecialID,EmployeeType=@EmployeeType,HRStatusCode=@HRStatusCode,PayStatusCode=@PayStatusCode,PostingRecordDate=@PostingRecordDate,EmployeeGradeCode=@EmployeeGradeCode,Security=@Security,OutofattendanceMachine=@OutofattendanceMachine  where EmployeeCode=@EmployeeCode";

                        db.Execute(actionsql, s);
                    }
                    else
                    {
                        // Unlike the UPDATE, the INSERT also writes KeepHimActiveForOneMonth. That
                        // value from the source is therefore applied only when the employee is
                        // first created in this table.
                        var query2 = "INSERT INTO dbo." + tableName + "  (EmployeeCode,Name,Arabic_Name,Sex,BirthDate,BirthDateHijri,LocationCode,DivisionCode,DepartmentCode,SectionCode,PositionCode,LevelCode,LokerNumber,IDTypeCode,IdIssueFrom,IdIssueFromArabic,IdNumber,IDpolice_station,IdCityCode,IdIssueDate,IdExpireDate,ContractCode,HiringDate,HiringDateHijri,ContractDate,ContractDateHijri,ContractExpireDate,ContractExpireDateHijri,ProbationDate,ProbationDateHijri,ExperienceDate,ExperienceDateHijri,NextWageReviewDate,InsuranceCode,InsuranceNumber,InsureDateHijri,ReligionCode,NationalityCode,TotalSalary,MaritalCode,RestaurantCode,GeneralTypeCode,CurrencyCode,TempValue,New,ResignationCode,ResignationDate,ResignationDateHijri,Hirable,ResignationComment,Active,EngFullAddress,ArabicFullAddress,OldFullAddress,Area,Police_Station,Telephone,Mobile,EMail,ResignationPostingDate,ResignationPostingDateHijri,SpecialID,EmployeeType,HRStatusCode,PayStatusCode,KeepHimActiveForOneMonth,PostingRecordDate,EmployeeGradeCode,Security,OutofattendanceMachine) VALUES(@EmployeeCode,@Name,@Arabic_Name,@Sex,@BirthDate,@BirthDateHijri,@LocationCode,@DivisionCode,@DepartmentCode,@SectionCode,@PositionCode,@LevelCode,@LokerNumber,@IDTypeCode,@IdIssueFrom,@IdIssueFromArabic,@IdNumber,@IDpolice_station,@IdCityCode,@IdIssueDate,@IdExpireDate,@ContractCode,@HiringDate,@HiringDateHijri,@ContractDate,@ContractDateHijri,@ContractExpireDate,@ContractExpireDateHijri,@ProbationDate,@ProbationDateHijri,@ExperienceDate,@ExperienceDateHijri,@NextWageReviewDate,@InsuranceCode,@InsuranceNumber,@InsureDateHijri,@ReligionCode,@NationalityCode,@TotalSalary,@MaritalCode,@RestaurantCode,@GeneralTypeCode,@CurrencyCode,@TempValue,@New,@ResignationCode,@ResignationDate,@ResignationDateHijri,@Hirable,@ResignationComment,@Active,@EngFullAddress,@ArabicFullAddress,@OldFullAddress,@Area,@Police_Station,@Telephone,@Mobile,@EMail,@ResignationPostingDate,@ResignationPostingDateHijri,@SpecialID,@EmployeeType,@HRStatusCode,@PayStatusCode,@KeepHimActiveForOneMonth,@PostingRecordDate,@EmployeeGradeCode,@Security,@OutofattendanceMachine)";
                        db.Execute(query2, s);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is swallowed after it is logged, so callers get no signal that
                    // a particular employee failed.
                    CreateErrorFileAndWritErro(ex, " In SyncXEmployee List on Time:  ");
                }
            }
        } 
         
        /// <summary>
        /// Syncs dbo.ShiftSection, whose rows are identified by the pair ShiftCode plus
        /// SectionCode. For an existing pair only the Available flag changes. A missing pair is
        /// inserted with those three columns.
        /// </summary>
        private  void ShiftSectionTransfer()
        {
            try
            {
                List<ShiftSectionDataModel> ss;
                // ToList fills ss before this using block disposes the source connection. The two
                // connections are therefore never open at the same time, and the entire filtered
                // set is held in memory.
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    // Because getDate.Date drops the time of day, every row whose MDT is on or
                    // after midnight of that day qualifies. If getDate is some day at 15:30, rows
                    // modified at 09:00 on that same day are still picked up.
                    ss = db.Query<ShiftSectionDataModel>("select * FROM dbo.ShiftSection where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var s in ss)
                    {
                        try
                        {
                            // Both key columns must match for the row to count as existing. A
                            // ShiftCode paired with a new SectionCode is a new row.
                            var y = db.Query<int>("SELECT ShiftCode from dbo.ShiftSection where ShiftCode=@ShiftCode and SectionCode=@SectionCode ", new { ShiftCode = s.ShiftCode, SectionCode = s.SectionCode }).Count();
                            if (y > 0)
                            {
                                var actionsql = "Update dbo.ShiftSection  set Available=@Available  where ShiftCode=@ShiftCode and SectionCode=@SectionCode  ";

                                db.Execute(actionsql, s);

                            }
                            else
                            {
                                var query2 = "INSERT INTO dbo.ShiftSection  (Available,ShiftCode,SectionCode ) VALUES(@Available,@ShiftCode,@SectionCode )";
                                db.Execute(query2, s);
                            }
                        }
                        catch (Exception ex)
                        {

                            // A failure on one pair is logged here, and the loop continues with
                            // the next pair.
                            CreateErrorFileAndWritErro(ex, " In ShiftSectionTransfer List on Time:  ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // The outer catch covers opening either connection and reading the source. If the
                // source read fails, ss is never filled and nothing is written to the destination.
                CreateErrorFileAndWritErro(ex, " In ShiftSectionTransfer on Time:  ");
            }



        }

        /// <summary>
        /// Copies timesheet rows from the source to the destination, keyed by EmployeeCode, Period
        /// and PYear. This copy is insert-only. A timesheet that already exists in the destination
        /// is left untouched, even if it has since changed in the source.
        /// </summary>
        private void TimeSheetTransfer()
        {
            try
            {
                List<TimeSheetDataModel> ss;
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    // The day columns [01] to [31] are aliased to C01 to C31 because a C# property
                    // name cannot begin with a digit. The INSERT below maps @C01 back to column
                    // [01], and so on for each day.
                    ss = db.Query<TimeSheetDataModel>("select [EmployeeCode],[Period],[PYear],[FirstDay],[LastDay],[TotalDays],[VT1],[VT2],[VT3],[VT4],[VT5],[VT6],[VT7],[VT8],[VT9],[VT10],[VT11],[VT12],[VT13],[LineType],[01] C01,[02] C02,[03] C03,[04] C04,[05] C05,[06] C06,[07] C07,[08] C08,[09] C09,[10] C10,[11] C11,[12] C12,[13] C13,[14] C14,[15] C15,[16] C16,[17] C17,[18] C18,[19] C19,[20] C20,[21] C21,[22] C22,[23] C23,[24] C24,[25] C25,[26] C26,[27] C27,[28] C28,[29] C29,[30] C30,[31] C31,[Serial],[Type],[SectionCode],[HRApproval],[WorkingDays],[DepApproval] FROM dbo.TimeSheet where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var s in ss)
                    {
                        try
                        {
                            var y = db.Query<int>("SELECT [EmployeeCode] from dbo.TimeSheet where [EmployeeCode]=@EmployeeCode and Period=@Period and PYear=@PYear ", new { EmployeeCode = s.EmployeeCode, Period = s.Period, PYear = s.PYear }).Count();
                            // Only a count of zero leads to an insert, and there is no else
                            // branch. Existing timesheets are never updated in this direction.
                            if (y == 0)
                            {
                                // MDT is not among the inserted columns, so the destination row's
                                // MDT depends on how the destination table handles that column.
                                var query2 = "INSERT INTO dbo.TimeSheet  ([EmployeeCode],[Period],[PYear],[FirstDay],[LastDay],[TotalDays],[VT1],[VT2],[VT3],[VT4],[VT5],[VT6],[VT7],[VT8],[VT9],[VT10],[VT11],[VT12],[VT13],[LineType],[01],[02],[03],[04],[05],[06],[07],[08],[09],[10],[11],[12],[13],[14],[15],[16],[17],[18],[19],[20],[21],[22],[23],[24],[25],[26],[27],[28],[29],[30],[31],[Serial],[Type],[SectionCode],[HRApproval],[WorkingDays],[DepApproval] ) VALUES(@EmployeeCode,@Period,@PYear,@FirstDay,@LastDay,@TotalDays,@VT1,@VT2,@VT3,@VT4,@VT5,@VT6,@VT7,@VT8,@VT9,@VT10,@VT11,@VT12,@VT13,@LineType,@C01,@C02,@C03,@C04,@C05,@C06,@C07,@C08,@C09,@C10,@C11,@C12,@C13,@C14,@C15,@C16,@C17,@C18,@C19,@C20,@C21,@C22,@C23,@C24,@C25,@C26,@C27,@C28,@C29,@C30,@C31,@Serial,@Type,@SectionCode,@HRApproval,@WorkingDays,@DepApproval  )";
                                db.Execute(query2, s);

                            }
                        }
                        catch (Exception ex)
                        {

                            // The message names the method, so a per-row failure can be told apart
                            // from the outer failure logged below.
                            CreateErrorFileAndWritErro(ex, " In TimeSheetTransfer List on Time:  ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In TimeSheetTransfer on Time:  ");
            }
           
        }
        /// <summary>
        /// Runs the timesheet copy in reverse. It reads recently modified rows from
        /// DestinationConnection and upserts them into SourceConnection on the same EmployeeCode,
        /// Period and PYear key. Unlike TimeSheetTransfer, existing rows are overwritten here. The
        /// same MDT cutoff from getDate is applied, this time to the destination table.
        /// </summary>
        private void TimeSheetFromERPTransfer()
        {
            try
            {
                List<TimeSheetDataModel> ss;
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    // This uses the same column list and the same C01 to C31 aliases as
                    // TimeSheetTransfer, so one TimeSheetDataModel shape serves both directions.
                    ss = db.Query<TimeSheetDataModel>("select [EmployeeCode],[Period],[PYear],[FirstDay],[LastDay],[TotalDays],[VT1],[VT2],[VT3],[VT4],[VT5],[VT6],[VT7],[VT8],[VT9],[VT10],[VT11],[VT12],[VT13],[LineType],[01] C01,[02] C02,[03] C03,[04] C04,[05] C05,[06] C06,[07] C07,[08] C08,[09] C09,[10] C10,[11] C11,[12] C12,[13] C13,[14] C14,[15] C15,[16] C16,[17] C17,[18] C18,[19] C19,[20] C20,[21] C21,[22] C22,[23] C23,[24] C24,[25] C25,[26] C26,[27] C27,[28] C28,[29] C29,[30] C30,[31] C31,[Serial],[Type],[SectionCode],[HRApproval],[WorkingDays],[DepApproval] FROM dbo.TimeSheet where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }
                // The roles of the connections are swapped here: the rows read above are written
                // into the source database.
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    foreach (var s in ss)
                    {
                        try
                        {
                            // The key check runs against the source database, which is the target
                            // of this method.
                            var y = db.Query<int>("SELECT [EmployeeCode] from dbo.TimeSheet where [EmployeeCode]=@EmployeeCode and Period=@Period and PYear=@PYear ", new { EmployeeCode = s.EmployeeCode, Period = s.Period, PYear = s.PYear }).Count();
                            if (y == 0)
                            {
                                var query2 = "INSERT INTO dbo.TimeSheet  ([EmployeeCode],[Period],[PYear],[FirstDay],[LastDay],[TotalDays],[VT1],[VT2],[VT3],[VT4],[VT5],[VT6],[VT7],[VT8],[VT9],[VT10],[VT11],[VT12],[VT13],[LineType],[01],[02],[03],[04],[05],[06],[07],[08],[09],[10],[11],[12],[13],[14],[15],[16],[17],[18],[19],[20],[21],[22],[23],[24],[25],[26],[27],[28],[29],[30],[31],[Serial],[Type],[SectionCode],[HRApproval],[WorkingDays],[DepApproval] ) VALUES(@EmployeeCode,@Period,@PYear,@FirstDay,@LastDay,@TotalDays,@VT1,@VT2,@VT3,@VT4,@VT5,@VT6,@VT7,@VT8,@VT9,@VT10,@VT11,@VT12,@VT13,@LineType,@C01,@C02,@C03,@C04,@C05,@C06,@C07,@C08,@C09,@C10,@C11,@C12,@C13,@C14,@C15,@C16,@C17,@C18,@C19,@C20,@C21,@C22,@C23,@C24,@C25,@C26,@C27,@C28,@C29,@C30,@C31,@Serial,@Type,@SectionCode,@HRApproval,@WorkingDays,@DepApproval  )";
                                db.Execute(query2, s);

                            }
                            else
                            {
                                // The three key columns appear only in the WHERE clause. Every
                                // other listed column, including the 31 day columns, is
                                // overwritten with the values read from the destination.
                                var query2 = "Update dbo.TimeSheet  set [FirstDay]=@FirstDay,[LastDay]=@LastDay,[TotalDays]=@TotalDays,[VT1]=@VT1,[VT2]=@VT2,[VT3]=@VT3,[VT4]=@VT4,[VT5]=@VT5,[VT6]=@VT6,[VT7]=@VT7,[VT8]=@VT8,[VT9]=@VT9,[VT10]=@VT10,[VT11]=@VT11,[VT12]=@VT12,[VT13]=@VT13,[LineType]=@LineType,[01]=@C01,[02]=@C02,[03]=@C03,[04]=@C04,[05]=@C05,[06]=@C06,[07]=@C07,[08]=@C08,[09]=@C09,[10]=@C10,[11]=@C11,[12]=@C12,[13]=@C13,[14]=@C14,[15]=@C15,[16]=@C16,[17]=@C17,[18]=@C18,[19]=@C19,[20]=@C20,[21]=@C21,[22]=@C22,[23]=@C23,[24]=@C24,[25]=@C25,[26]=@C26,[27]=@C27,[28]=@C28,[29]=@C29,[30]=@C30,[31]=@C31,[Serial]=@Serial,[Type]=@Type,[SectionCode]=@SectionCode,[HRApproval]=@HRApproval,[WorkingDays]=@WorkingDays,[DepApproval]=@DepApproval  where [EmployeeCode]=@EmployeeCode and  [Period]=@Period and [PYear]=@PYear ";
                                db.Execute(query2, s);
                            }
                        }
                        catch (Exception ex)
                        {

                            CreateErrorFileAndWritErro(ex, " In TimeSheetFromERPTransfer List on Time:  ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In TimeSheetFromERPTransfer on Time:  ");
            }

        }
        /// <summary>
        /// Syncs dbo.TimePermissions, keyed by MySerial. The INSERT writes PartCode and MDT in
        /// addition to the columns the UPDATE sets. An existing permission therefore keeps its own
        /// PartCode and MDT when it is updated, while a new one receives the source's values for
        /// both.
        /// </summary>
        private  void TimePermissionTransfer()
        {
            try
            {
                List<TimePermissions> ss;
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    // SELECT * means TimePermissions must carry a property for every parameter
                    // used below, including PartCode and MDT. Otherwise Dapper cannot bind the
                    // INSERT.
                    ss = db.Query<TimePermissions>("SELECT  * FROM dbo.TimePermissions where   MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var s in ss)
                    {
                        try
                        {
                            // MySerial alone identifies a permission. Any number of matches is
                            // treated as existing.
                            var y = db.Query<int>("SELECT  MySerial from dbo.TimePermissions where MySerial=@MySerial ", new { MySerial = s.MySerial }).Count();
                            if (y > 0)
                            {
                                // EmployeeCode is in the SET list here. A permission that has been
                                // reassigned to a different employee in the source is moved in the
                                // destination as well.
                                var actionsql = "Update dbo.TimePermissions   set EmployeeCode= @EmployeeCode ,Reason=@Reason ,PermissionsDate=@PermissionsDate ,TimeFrom=@TimeFrom ,TimeTo=@TimeTo ,TotalMinutes=@TotalMinutes ,TotalMinutesActual=@TotalMinutesActual ,AddDate=@AddDate  ,ChangeDate=@ChangeDate ,MainType=@MainType ,ComeLateOrOutEarly=@ComeLateOrOutEarly ,TimePermissionCode=@TimePermissionCode ,Closed=@Closed ,EquivalentDate=@EquivalentDate ,Approved1=@Approved1 ,Approved1Date=@Approved1Date ,Approved1Comment=@Approved1Comment ,Approved2=@Approved2 ,Approved2Date=@Approved2Date ,Approved2Comment=@Approved2Comment ,Status=@Status ,CurrentBalance=@CurrentBalance ,NewBalance=@NewBalance ,PermissionsDateHijri=@PermissionsDateHijri ,PYear=@PYear ,Period=@Period,InsteadOfTimeSignCode=@InsteadOfTimeSignCode where MySerial=@MySerial ";

                                db.Execute(actionsql, s);

                            }
                            else
                            {
                                var query2 = "INSERT INTO dbo.TimePermissions           (MySerial ,EmployeeCode ,Reason ,PermissionsDate ,TimeFrom ,TimeTo ,TotalMinutes ,TotalMinutesActual ,AddDate  ,ChangeDate ,MainType ,ComeLateOrOutEarly ,TimePermissionCode ,Closed ,EquivalentDate ,Approved1 ,Approved1Date ,Approved1Comment ,Approved2 ,Approved2Date ,Approved2Comment ,Status ,CurrentBalance ,NewBalance ,PermissionsDateHijri ,PYear ,Period,InsteadOfTimeSignCode,PartCode,MDT) VALUES(@MySerial, @EmployeeCode, @Reason, @PermissionsDate, @TimeFrom, @TimeTo, @TotalMinutes, @TotalMinutesActual,  @AddDate,  @ChangeDate, @MainType, @ComeLateOrOutEarly, @TimePermissionCode, @Closed, @EquivalentDate, @Approved1,  @Approved1Date, @Approved1Comment, @Approved2,  @Approved2Date, @Approved2Comment, @Status, @CurrentBalance, @NewBalance, @PermissionsDateHijri, @PYear, @Period,@InsteadOfTimeSignCode,@PartCode,@MDT )";

                                db.Execute(query2, s);
                            }
                        }
                        catch (Exception ex)
                        {

                            // A failed permission is logged, and the remaining permissions are
                            // still processed.
                            CreateErrorFileAndWritErro(ex, " In TimePermission List on Time:  ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In TimePermission on Time:  ");
            }
          

        }

        /// <summary>
        /// Runs the listed transfers one after another in a fixed order. StaffRoomsTypeTransfer
        /// runs before StaffRoomsTransfer, so a room type written in this run is already in the
        /// destination when rooms carrying that RoomTypeCode are written. The transfer methods
        /// shown in this class catch and log their own exceptions, so one failing transfer does not
        /// stop the ones after it.
        /// </summary>
        public bool DashBoard()
        {
            // The group before MilitaryDataTransfer is the first stage of the run.
            WorkCubeTransfer();
            SectionsCloseTransfer();
            MilitaryDataTransfer();

            // Each type transfer is called before the transfer that uses it: room types before
            // rooms, and document types before documents.
            StaffRoomsTypeTransfer();
            StaffRoomsTransfer();
            RequiredDocumentsTypesTransfer();
            RequiredDocumentsTransfer();

            // The installment transfers and the three housing transfers run in this order.
            Offset12Transfer();
            InstallmentTransfer();
            InstallmentDetailsTransfer();
            HousingTypesTransfer();
            HousingBuildingsTransfer();
            HousingTransactionTransfer();


            // These calls cover the certificate and card records.
            HealthCardTransfer();
            EmployeeCriminalInvestigationTransfer();
            MarineCertificateTransfer();
            RescueCertificateTransfer();
            SkillTestCertificateTransfer();

            WorkPermissionsTransfer();
            EmployeeDrivingLicenceTransfer();

            // Course types are copied first, then courses, then course planning.
            CoursesTypesTransfer();
            CoursesTransfer();
            CoursesPlanningTransfer();




            // Returns true however many rows or transfers failed. The only record of failures is
            // what CreateErrorFileAndWritErro wrote.
            return true;


        }

        /// <summary>
        /// Upserts dbo.MilitaryData keyed by EmployeeCode alone, which treats the table as holding
        /// at most one military record per employee. The UPDATE and INSERT write the same set of
        /// columns, so a row updated here ends up with the same content as one inserted here.
        /// </summary>
        private void MilitaryDataTransfer()
        {
            try
            {
                List<MilitaryDataModel> ss;
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    // The MDT cutoff is the date part of getDate, the same cutoff used by the
                    // other transfers in this class.
                    ss = db.Query<MilitaryDataModel>("select * FROM dbo.MilitaryData where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var s in ss)
                    {
                        try
                        {
                            // Only the count matters. Any existing row for the employee sends the
                            // record down the update path.
                            var y = db.Query<int>("SELECT EmployeeCode from dbo.MilitaryData where EmployeeCode=@EmployeeCode ", new { EmployeeCode = s.EmployeeCode }).Count();
                            if (y > 0)
                            {
                                var actionsql = "Update dbo.MilitaryData  set MilitaryCode=@MilitaryCode,CityCode=@CityCode,MilitaryDate=@MilitaryDate,MilitaryExpireDate=@MilitaryExpireDate,District=@District,CertificationNumber=@CertificationNumber,IssueDateHijri=@IssueDateHijri,ExpireDateHijri=@ExpireDateHijri,MilitaryDateHijri=@MilitaryDateHijri,MilitaryExpireDateHijri=@MilitaryExpireDateHijri,MilitaryInformation=@MilitaryInformation,MilitaryNotes=@MilitaryNotes,StandbyExpireDate=@StandbyExpireDate,StandbyExpireDateHijri=@StandbyExpireDateHijri  where EmployeeCode=@EmployeeCode ";

                                db.Execute(actionsql, s);

                            }
                            else
                            {
                                var query2 = "INSERT INTO dbo.MilitaryData  (EmployeeCode,MilitaryCode,CityCode,MilitaryDate,MilitaryExpireDate,District,CertificationNumber,IssueDateHijri,ExpireDateHijri,MilitaryDateHijri,MilitaryExpireDateHijri,MilitaryInformation,MilitaryNotes,StandbyExpireDate,StandbyExpireDateHijri ) VALUES(@EmployeeCode,@MilitaryCode,@CityCode,@MilitaryDate,@MilitaryExpireDate,@District,@CertificationNumber,@IssueDateHijri,@ExpireDateHijri,@MilitaryDateHijri,@MilitaryExpireDateHijri,@MilitaryInformation,@MilitaryNotes,@StandbyExpireDate,@StandbyExpireDateHijri )";
                                db.Execute(query2, s);
                            }
                        }
                        catch (Exception ex)
                        {

                            // The error is logged, and the next employee's record is still
                            // attempted.
                            CreateErrorFileAndWritErro(ex, " In MilitaryDataTransfer List on Time:  ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // This is reached only when connecting to either database or reading from the
                // source fails.
                CreateErrorFileAndWritErro(ex, " In MilitaryDataTransfer on Time:  ");
            }
          
        }
        /// <summary>
        /// Upserts dbo.StaffRoomsTypes keyed by RoomTypeCode. Only Name and Arabic_Name can change
        /// on an existing type.
        /// </summary>
        private void StaffRoomsTypeTransfer()
        {
            try
            {
                List<StaffRoomsTypesModel> ss;
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    // StaffRoomsTypesModel must expose RoomTypeCode, Name and Arabic_Name to
                    // satisfy the parameters used below.
                    ss = db.Query<StaffRoomsTypesModel>("select * FROM dbo.StaffRoomsTypes where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var s in ss)
                    {
                        try
                        {
                            // RoomTypeCode is the only key. A code already present in the
                            // destination is renamed, not duplicated.
                            var y = db.Query<int>("SELECT RoomTypeCode from dbo.StaffRoomsTypes where RoomTypeCode=@RoomTypeCode ", new { RoomTypeCode = s.RoomTypeCode }).Count();
                            if (y > 0)
                            {
                                var actionsql = "Update dbo.StaffRoomsTypes  set Name=@Name,Arabic_Name=@Arabic_Name  where RoomTypeCode=@RoomTypeCode ";

                                db.Execute(actionsql, s);

                            }
                            else
                            {
                                var query2 = "INSERT INTO dbo.StaffRoomsTypes  (RoomTypeCode,Name,Arabic_Name ) VALUES(@RoomTypeCode,@Name,@Arabic_Name )";
                                db.Execute(query2, s);
                            }
                        }
                        catch (Exception ex)
                        {

                            // The logged text says StaffRoomsTypesTransfer, plural, while the
                            // method is StaffRoomsTypeTransfer. Searching the log needs that
                            // spelling.
                            CreateErrorFileAndWritErro(ex, " In StaffRoomsTypesTransfer List on Time:  ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In StaffRoomsTypesTransfer on Time:  ");
            }
          

        }
        /// <summary>
        /// Upserts dbo.StaffRooms keyed by RoomNumber. Every other listed column, including
        /// RoomTypeCode, BuildingCode and DepartmentCode, is overwritten on update, so a room can
        /// move between types, buildings or departments.
        /// </summary>
        private void StaffRoomsTransfer()
        {
            try
            {
                List<StaffRoomsModel> ss;
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    // The same MDT cutoff from getDate applies, so only rooms changed on or after
                    // that day are copied.
                    ss = db.Query<StaffRoomsModel>("select * FROM dbo.StaffRooms where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var s in ss)
                    {
                        try
                        {
                            // The query selects RoomTypeCode, but only the number of returned rows
                            // is used. It checks whether the RoomNumber already exists.
                            var y = db.Query<int>("SELECT RoomTypeCode from dbo.StaffRooms where RoomNumber=@RoomNumber ", new { RoomNumber = s.RoomNumber }).Count();
                            // The two ifs that follow exclude each other, because y is a row count
                            // and so is never negative. Exactly one of them runs for each room: 0
                            // inserts and 1 or more updates.
                            if (y == 0)
                            {
                                var query2 = "INSERT INTO dbo.StaffRooms  (RoomNumber,RoomTypeCode,Capacity,MaximumCapacity,Place,ActualCapacity,BuildingCode,DepartmentCode,Closed) VALUES(@RoomNumber,@RoomTypeCode,@Capacity,@MaximumCapacity,@Place,@ActualCapacity,@BuildingCode,@DepartmentCode,@Closed)";
                                db.Execute(query2, s);
                            }
                            // When y is 1 or more the room exists, and all of its non-key columns
                            // are replaced from the source.
                            if (y > 0)
                            {
                                var actionsql = "update  dbo.StaffRooms  set RoomTypeCode=@RoomTypeCode,Capacity=@Capacity,MaximumCapacity=@MaximumCapacity,Place=@Place,ActualCapacity=@ActualCapacity,BuildingCode=@BuildingCode,DepartmentCode=@DepartmentCode,Closed=@Closed where RoomNumber=@RoomNumber";

                                db.Execute(actionsql, s);
                            }
                        }
                        catch (Exception ex)
                        {

                            // A failed room is logged and skipped. The rooms after it are still
                            // processed.
                            CreateErrorFileAndWritErro(ex, " In StaffRoomsTransfer List on Time:  ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // This outer catch logs connection or read failures. When it fires, rooms not yet
                // processed are not written in this run.
                CreateErrorFileAndWritErro(ex, " In StaffRoomsTransfer on Time:  ");
            }



        }

    }

}
