/*
 * Copies lookup rows from the database at SourceConnection into the one at DestinationConnection.
 * The tables are insurers, general types, currencies, nationalities, marital statuses, locations,
 * positions, contracts, vacation types and time-permission kinds, and only rows whose MDT falls on
 * or after the calendar day of getDate are taken. Every method follows one path: it reads the
 * changed rows into a list over a short-lived source connection and closes it, then opens the
 * destination and, row by row, looks the key up and runs an UPDATE when it is found or an INSERT
 * when it is not. Several inserts turn IDENTITY_INSERT on so the destination keeps the source's
 * codes. Failures are logged through CreateErrorFileAndWritErro instead of being thrown, and no
 * transaction is used, so rows written before a failure stay written.
 */
using BLL.TransferData.Basic_Data;
using DAL.DestinationTransfer;
using RazorEngine;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using System.Transactions;
using System.Data;

using Location = DAL.DestinationTransfer.Location;
using Insurer = DAL.DestinationTransfer.Insurer;
using GeneralType = BLL.TransferData.Basic_Data.GeneralType;
using Currency = DAL.DestinationTransfer.Currency;
using Nationality = DAL.DestinationTransfer.Nationality;
using MaritalStatu = DAL.DestinationTransfer.MaritalStatu;
using Position = DAL.DestinationTransfer.Position;
using Contract = DAL.DestinationTransfer.Contract;
using VacationType = BLL.TransferData.Basic_Data.VacationType;
using TimePermissionsKind = DAL.DestinationTransfer.TimePermissionsKind;

namespace BLL.TransferData
{
    public partial class TransferBasicDataRepositry : BaseRepository
    {

        #region Insurance Data
        /// <summary>
        /// Upserts insurer rows keyed by InsurerCode. The first exception from either database ends
        /// the whole method after it is logged, so later insurers in the list are skipped for this
        /// run.
        /// </summary>
        private void InsurersTransfer()
        {
            try
            {
                List<Insurer> Insurers;
                // Date drops the time of day. If getDate holds 15:30 on some day, @mdt becomes
                // 00:00 that day, so rows changed earlier that same day are still picked up. Rows
                // with a NULL MDT never pass the comparison.
                var parameters = new { mdt = getDate.Date };
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    // buffered: true plus ToList pulls every matching row into memory before the
                    // using block disposes the source connection, because the loop below needs the
                    // data after that connection is gone. Dapper maps columns to same-named
                    // Insurer properties and drops columns that have no matching property.
                    Insurers = db.Query<Insurer>(
                           @"SELECT  *   from Insurer where MDT>=@mdt",
                           param: parameters
                           , buffered: true).ToList();
                }
                // The connection is never opened explicitly, so Dapper opens and closes it around
                // each Query and Execute call. Session settings such as IDENTITY_INSERT therefore
                // do not carry over from one call to the next.
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in Insurers)
                    {
                        // Counts the returned rows rather than reading a value; the selected
                        // column itself is unused. A count of 0 means the code is absent in the
                        // destination.
                        int count = db.Query<int>(
                      @"SELECT InsurerCode from dbo.Insurer where InsurerCode=@Code",
                      param: new { Code = item.InsurerCode }
                      , buffered: true).Count();
                        // Any count above 0 takes the UPDATE branch. If the destination held the
                        // same code twice, the count would be 2 and the UPDATE would change both
                        // rows.
                        if (count > 0)
                        {
                            // Dapper binds @Name, @Arabic_Name and @InsurerCode from the
                            // same-named properties of item. Only Name and Arabic_Name are
                            // overwritten, and the key is left as it is.
                            var updateItems = @"Update dbo.Insurer  set Name= @Name ,Arabic_Name=@Arabic_Name   where InsurerCode=@InsurerCode";
                            db.Execute(updateItems, item);
                        }
                        else
                        {
                            // IDENTITY_INSERT ON lets the INSERT write an explicit InsurerCode
                            // into an identity column, so the destination code matches the source,
                            // and OFF restores generated values. All three statements go in one
                            // batch because the setting lasts only for the session, and SQL Server
                            // allows it on just one table per session at a time.
                            var quryItem = " SET IDENTITY_INSERT dbo.Insurer ON INSERT INTO dbo.Insurer  (InsurerCode ,Name ,Arabic_Name) VALUES(@InsurerCode, @Name, @Arabic_Name) SET IDENTITY_INSERT dbo.Insurer OFF";
                            db.Execute(quryItem, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs and swallows the error, so callers get no exception and cannot tell that
                // the transfer stopped partway.
                CreateErrorFileAndWritErro(ex, " In InsurersTransfer on Time:  ");
            }

        }
        #endregion

        #region General Data

        /// <summary>
        /// Runs the same upsert as for insurers, keyed by GeneralTypeCode, and also carries
        /// ManagerCode in both the update and the insert.
        /// </summary>
        private void GeneralTypeTransfer()
        {
            try
            {
                List<GeneralType> generalTypes;
                var parameters = new { mdt = getDate.Date };
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    generalTypes = db.Query<GeneralType>(
                           @"SELECT  *   from GeneralTypes where MDT>=@mdt",
                           param: parameters
                           , buffered: true).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in generalTypes)
                    {
                        int count = db.Query<int>(
                      @"SELECT GeneralTypeCode from dbo.GeneralTypes where GeneralTypeCode=@Code",
                      param: new { Code = item.GeneralTypeCode }
                      , buffered: true).Count();
                        if (count > 0)
                        {
                            var updateItems = @"Update dbo.GeneralTypes  set Name= @Name ,Arabic_Name=@Arabic_Name,ManagerCode=@ManagerCode   where GeneralTypeCode=@GeneralTypeCode";
                            db.Execute(updateItems, item);
                        }
                        else
                        {
                            // A plain INSERT with no IDENTITY_INSERT, so GeneralTypeCode is
                            // written as an ordinary column value. SQL Server rejects such an
                            // insert if the destination column is an identity, and that error ends
                            // the method.
                            var quryItem = "INSERT INTO dbo.GeneralTypes  (GeneralTypeCode ,Name ,Arabic_Name,ManagerCode) VALUES(@GeneralTypeCode, @Name, @Arabic_Name,@ManagerCode)";
                            db.Execute(quryItem, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CreateErrorFileAndWritErro(ex, " In GeneralTypeTransfer on Time:  ");
            }

        }

        /// <summary>
        /// Upserts currencies keyed by CurrencyCode. Unlike most methods here, each row has its own
        /// try, so a currency that fails is logged and the loop moves on to the next one.
        /// </summary>
        public void CurrenciesTransfer()
        {
            try
            {
                List<Currency> currencies;
                var parameters = new { mdt = getDate.Date };
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    currencies = db.Query<Currency>(
                           @"SELECT  *   from Currencies where MDT>=@mdt",
                           param: parameters
                           , buffered: true).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in currencies)
                    {
                        try
                        {
                            int count = db.Query<int>(
                                @"SELECT CurrencyCode from dbo.Currencies where CurrencyCode=@Code",
                                param: new { Code = item.CurrencyCode }
                                , buffered: true).Count();
                            if (count > 0)
                            {
                                var updateItems = @"Update dbo.Currencies  set Name= @Name ,Arabic_Name=@Arabic_Name   where CurrencyCode=@CurrencyCode";
                                db.Execute(updateItems, item);
                            }
                            else
                            {
                                // Serial receives the same value as CurrencyCode, since both are
                                // bound from @CurrencyCode. The identity-insert wrapper needs the
                                // destination table to have an identity column, and the catch
                                // below covers the case where it has none.
                                var quryItem = "SET IDENTITY_INSERT dbo.Currencies ON INSERT INTO dbo.Currencies  (CurrencyCode ,Name ,Arabic_Name,Serial) VALUES(@CurrencyCode, @Name, @Arabic_Name,@CurrencyCode) SET IDENTITY_INSERT dbo.Currencies OFF";
                                db.Execute(quryItem, item);
                            }
                        }
                        catch (Exception ex)
                        {
                            // SQL Server rejects SET IDENTITY_INSERT on a table without an
                            // identity column, with a message containing this text. When that
                            // happens, the row is inserted again without the wrapper. The branch
                            // is chosen by matching the message text only.
                            if (ex.Message.Contains("does not have the identity"))
                            {
                                // This retry sits inside the catch and not inside a try. If it
                                // fails, the exception reaches the outer catch and ends the whole
                                // method, skipping the remaining currencies.
                                var quryItem = " INSERT INTO dbo.Currencies  (CurrencyCode ,Name ,Arabic_Name,Serial) VALUES(@CurrencyCode, @Name, @Arabic_Name,@CurrencyCode) ";
                                db.Execute(quryItem, item);
                            }
                            else
                            {
                                // Any other per-row failure is logged under its own label, and the
                                // loop continues with the next currency.
                                CreateErrorFileAndWritErro(ex, " In CurrenciesTransferList on Time:  ");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by failures in the source read, in the destination connection, or in the
                // fallback insert above.
                CreateErrorFileAndWritErro(ex, " In CurrenciesTransfer on Time:  ");
            }

        }

        /// <summary>
        /// Upserts nationalities keyed by NationalityCode and also copies NationalityType. The
        /// first error stops the method.
        /// </summary>
        private void NationalityTransfer()
        {
            try
            {
                List<Nationality> nationalities;
                var parameters = new { mdt = getDate.Date };
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    nationalities = db.Query<Nationality>(
                           @"SELECT  *   from Nationality where MDT>=@mdt",
                           param: parameters
                           , buffered: true).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in nationalities)
                    {
                        int count = db.Query<int>(
                                @"SELECT NationalityCode from dbo.Nationality where NationalityCode=@Code",
                                param: new { Code = item.NationalityCode }
                                , buffered: true).Count();
                        if (count > 0)
                        {
                            var updateItems = @"Update dbo.Nationality  set Name= @Name ,Arabic_Name=@Arabic_Name,NationalityType=@NationalityType   where NationalityCode=@NationalityCode";
                            db.Execute(updateItems, item);
                        }
                        else
                        {
                            // As with currencies, Serial is set to the key value, here
                            // @NationalityCode, inside an IDENTITY_INSERT batch so the source code
                            // is kept.
                            var quryItem = "SET IDENTITY_INSERT dbo.Nationality ON INSERT INTO dbo.Nationality  (NationalityCode ,Name ,Arabic_Name,NationalityType,Serial) VALUES(@NationalityCode, @Name, @Arabic_Name,@NationalityType,@NationalityCode) SET IDENTITY_INSERT dbo.Nationality OFF";
                            db.Execute(quryItem, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CreateErrorFileAndWritErro(ex, " In NationalityTransfer on Time:  ");
            }

        }
        /// <summary>
        /// Upserts marital statuses keyed by MaritalCode. The rows are typed as MaritalStatu, which
        /// the alias maps to the destination class.
        /// </summary>
        private void MaritalStatusTransfer()
        {
            try
            {
                List<MaritalStatu> maritalStatuses;
                var parameters = new { mdt = getDate.Date };
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    maritalStatuses = db.Query<MaritalStatu>(
                           @"SELECT  *   from MaritalStatus where MDT>=@mdt",
                           param: parameters
                           , buffered: true).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in maritalStatuses)
                    {
                        int count = db.Query<int>(
                                @"SELECT MaritalCode from dbo.MaritalStatus where MaritalCode=@Code",
                                param: new { Code = item.MaritalCode }
                                , buffered: true).Count();
                        if (count > 0)
                        {
                            var updateItems = @"Update dbo.MaritalStatus  set Name= @Name ,Arabic_Name=@Arabic_Name   where MaritalCode=@MaritalCode";
                            db.Execute(updateItems, item);
                        }
                        else
                        {
                            // Serial again mirrors the key. There is no fallback for a table
                            // without an identity, so that error would reach the outer catch and
                            // end the method.
                            var quryItem = "SET IDENTITY_INSERT dbo.MaritalStatus ON INSERT INTO dbo.MaritalStatus  (MaritalCode ,Name ,Arabic_Name,Serial) VALUES(@MaritalCode, @Name, @Arabic_Name,@MaritalCode) SET IDENTITY_INSERT dbo.MaritalStatus OFF";
                            db.Execute(quryItem, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CreateErrorFileAndWritErro(ex, " In MaritalStatusTransfer on Time:  ");
            }

        }

        #endregion

        #region Locations TransferTransfer

        /// <summary>
        /// Upserts locations keyed by LocationCode and also copies ManagerCode.
        /// </summary>
        private void LocationsTransfer()
        {
            try
            {
                List<Location> locations;
                var parameters = new { mdt = getDate.Date };
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    locations = db.Query<Location>(
                           @"SELECT  *   from Location where MDT>=@mdt",
                           param: parameters
                           , buffered: true).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in locations)
                    {
                        int count = db.Query<int>(
                                @"SELECT LocationCode from dbo.Location where LocationCode=@Code",
                                param: new { Code = item.LocationCode }
                                , buffered: true).Count();
                        if (count > 0)
                        {
                            var updateItems = @"Update dbo.Location  set Name= @Name ,Arabic_Name=@Arabic_Name ,ManagerCode=@ManagerCode  where LocationCode=@LocationCode";
                            db.Execute(updateItems, item);
                        }
                        else
                        {
                            // IsMain is the literal 0 for every new location, whatever the source
                            // row holds. Updates never touch IsMain, so a value already in the
                            // destination is kept.
                            var quryItem = "INSERT INTO dbo.Location  (LocationCode ,Name ,Arabic_Name,IsMain,ManagerCode) VALUES(@LocationCode, @Name, @Arabic_Name,0,@ManagerCode)";
                            db.Execute(quryItem, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CreateErrorFileAndWritErro(ex, " In LocationsTransfer on Time:  ");
            }

        }

        #endregion

        #region Positions TransferTransfer

        /// <summary>
        /// Upserts positions keyed by PositionCode, copying the salary range, level, group, central
        /// and budget fields.
        /// </summary>
        private void PositionsTransfer()
        {
            try
            {
                List<Position> positions;
                var parameters = new { mdt = getDate.Date };
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    positions = db.Query<Position>(
                           @"SELECT  *   from Positions where MDT>=@mdt",
                           param: parameters
                           , buffered: true).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in positions)
                    {
                        // Each row has its own try: a position that fails is logged with the
                        // "List" label, and the loop continues with the next one.
                        try
                        {
                            // The key column is read as string here, unlike the int reads in the
                            // other methods. Only the number of rows returned is used.
                            int count = db.Query<string>(
                                 @"SELECT PositionCode from dbo.Positions where PositionCode=@Code",
                                 param: new { Code = item.PositionCode }
                                 , buffered: true).Count();
                            if (count > 0)
                            {
                                var updateItems = @"Update dbo.Positions  set Name= @Name ,Arabic_Name=@Arabic_Name ,MaximumSalary=@MaximumSalary,MinimumSalary=@MinimumSalary,LevelCode=@LevelCode,PositionGroupCode=@PositionGroupCode,CentralCode=@CentralCode,BudgetSalary=@BudgetSalary  where PositionCode=@PositionCode";
                                db.Execute(updateItems, item);
                            }
                            else
                            {
                                // No IDENTITY_INSERT wrapper, so PositionCode is written as a
                                // normal column value.
                                var quryItem = "INSERT INTO dbo.Positions  (PositionCode ,Name ,Arabic_Name,MaximumSalary,MinimumSalary,LevelCode,PositionGroupCode,CentralCode,BudgetSalary) VALUES(@PositionCode, @Name, @Arabic_Name,@MaximumSalary,@MinimumSalary,@LevelCode,@PositionGroupCode,@CentralCode,@BudgetSalary)";
                                db.Execute(quryItem, item);
                            }
                        }
                        catch (Exception ex)
                        {
                            CreateErrorFileAndWritErro(ex, " In PositionsTransfer List on Time:  ");
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                CreateErrorFileAndWritErro(ex, " In PositionsTransfer on Time:  ");
            }
        }

        #endregion

        #region Contracts
        /// <summary>
        /// Upserts contracts keyed by ContractCode. Errors are caught only around the whole method,
        /// so one contract that fails ends the run for the rest.
        /// </summary>
        public void ContractsTransfer()
        {
            try
            {
                List<Contract> contracts;
                var parameters = new { mdt = getDate.Date };
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    contracts = db.Query<Contract>(
                           @"SELECT  *   from Contract where MDT>=@mdt",
                           param: parameters
                           , buffered: true).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in contracts)
                    {
                        int count = db.Query<int>(
                                        @"SELECT ContractCode from dbo.Contract where ContractCode=@Code",
                                        param: new { Code = item.ContractCode }
                                        , buffered: true).Count();
                        if (count > 0)
                        {
                            var updateItems = @"Update dbo.Contract  set Name= @Name ,Arabic_Name=@Arabic_Name,Period=@Period,Probation=@Probation,ProbationDurationByDays=@ProbationDurationByDays,WDName=@WDName,FixedTerm=@FixedTerm,Closed=@Closed ,ContractGroupCode=@ContractGroupCode  where ContractCode=@ContractCode";
                            db.Execute(updateItems, item);
                        }
                        else
                        {
                            // Writes the source ContractCode explicitly under IDENTITY_INSERT, in
                            // one batch for the same session reason as the insurer insert.
                            var quryItem = " SET IDENTITY_INSERT dbo.Contract ON INSERT INTO dbo.Contract  (ContractCode,Name,Arabic_Name,Period,Probation,ProbationDurationByDays,WDName,FixedTerm,Closed,ContractGroupCode) VALUES(@ContractCode,@Name,@Arabic_Name,@Period,@Probation,@ProbationDurationByDays,@WDName,@FixedTerm,@Closed,@ContractGroupCode) SET IDENTITY_INSERT dbo.Contract OFF";
                            db.Execute(quryItem, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CreateErrorFileAndWritErro(ex, " In ContractsTransfer on Time:  ");
            }

        }
        #endregion




        /// <summary>
        /// Upserts vacation types keyed by VacationCode. The INSERT lists more columns than the
        /// UPDATE, so fields such as ExceptionDaysPerYear, WDName or DeductionDays are set when a
        /// row is first created but are left unchanged by later updates.
        /// </summary>
        private void VacationTypeTransfer()
        {
            try
            {
                List<VacationType> vacationTypes;
                var parameters = new { mdt = getDate.Date };
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    vacationTypes = db.Query<VacationType>(
                           @"SELECT  *   from VacationType where MDT>=@mdt",
                           param: parameters
                           , buffered: true).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in vacationTypes)
                    {
                        int count = db.Query<int>(
                                @"SELECT VacationCode from dbo.VacationType where VacationCode=@Code",
                                param: new { Code = item.VacationCode }
                                , buffered: true).Count();
                        if (count > 0)
                        {
                            // Each @name must have a same-named property on VacationType. A name
                            // without one fails when the statement runs, and since there is no
                            // per-row catch, that failure stops the method.
                            var updateItems = @"Update dbo.VacationType  set Name= @Name ,Arabic_Name=@Arabic_Name,Abbreviation=@Abbreviation,discount=@discount,BandCode=@BandCode,AnnalLessenDue=@AnnalLessenDue,DayoffLessenDue=@DayoffLessenDue,HolidayLessenDue=@HolidayLessenDue,ByRequest=@ByRequest,MYColor=@MYColor,Closed=@Closed,FinanceEffect=@FinanceEffect,ConnectWithBus=@ConnectWithBus,DeductH=@DeductH,TransportationAllowance=@TransportationAllowance,VacationCollectCode=@VacationCollectCode,HidInDiscrepancy=@HidInDiscrepancy,Present=@Present,RequestSystem=@RequestSystem,HidinAttendanceSystem=@HidinAttendanceSystem,OutofHolidayPayment=@OutofHolidayPayment,AutomaticPenalty=@AutomaticPenalty ,MaximumDaysConsumedPerYear=@MaximumDaysConsumedPerYear ,TheMinimumNumberOfDaysAtATime=@TheMinimumNumberOfDaysAtATime,TheMaximumNumberOfDaysAtATime=@TheMaximumNumberOfDaysAtATime ,BonusEffect=@BonusEffect,MandatoryComment=@MandatoryComment,AttachedFileMandatory=@AttachedFileMandatory,FixedNumberOfDays=@FixedNumberOfDays  where VacationCode=@VacationCode";
                            db.Execute(updateItems, item);
                        }
                        else
                        {
                            // The bracketed [dbo].[VacationType] names the same table as
                            // dbo.VacationType. The batch turns IDENTITY_INSERT on and off around
                            // the insert, as the other identity inserts do.
                            var quryItem = " SET IDENTITY_INSERT [dbo].[VacationType] ON INSERT INTO dbo.VacationType  (VacationCode ,Name ,Arabic_Name ,Abbreviation,discount,BandCode,AnnalLessenDue,DayoffLessenDue,HolidayLessenDue,ByRequest,MYColor,Closed,FinanceEffect,ConnectWithBus,DeductH,TransportationAllowance,VacationCollectCode,HidInDiscrepancy,Present,RequestSystem,HidinAttendanceSystem,OutofHolidayPayment,AutomaticPenalty,ExceptionDaysPerYear,HidingInLeavesView,FlexibleTimeTaken,AnnalLessenInCaseMoreDays,DayoffLessenInCaseMoreDays,HolidayLessenInCaseMoreDays,DeductThisDaysInEndOfServiceReward,DeductThisDaysInEndOfVacationBalance,VirtualWorkingHours,OutOfTotalAvailableHours,ForShowOnlyInAttendanceSystem,DropHolidayBalance,MaximumDaysConsumedPerYear,DeductionDays,HidInAttendanceSystemTemporary,WDName,OutOfImportAttendanceSheet,AccountHours,ConvertToPresentLetterInAttendanceSystem,YealyEvaluationPoint,YealyEvaluationExemption,DeductThisDaysWithPayWayByDays,TheMinimumNumberOfDaysAtATime,TheMaximumNumberOfDaysAtATime,BonusEffect,MandatoryComment,AttachedFileMandatory,FixedNumberOfDays) VALUES(@VacationCode, @Name, @Arabic_Name ,@Abbreviation,@discount,@BandCode ,@AnnalLessenDue ,@DayoffLessenDue ,@HolidayLessenDue ,@ByRequest ,@MYColor ,@Closed ,@FinanceEffect ,@ConnectWithBus ,@DeductH ,@TransportationAllowance ,@VacationCollectCode ,@HidInDiscrepancy ,@Present ,@RequestSystem ,@HidinAttendanceSystem ,@OutofHolidayPayment ,@AutomaticPenalty ,@ExceptionDaysPerYear ,@HidingInLeavesView ,@FlexibleTimeTaken ,@AnnalLessenInCaseMoreDays ,@DayoffLessenInCaseMoreDays ,@HolidayLessenInCaseMoreDays ,@DeductThisDaysInEndOfServiceReward ,@DeductThisDaysInEndOfVacationBalance ,@VirtualWorkingHours ,@OutOfTotalAvailableHours ,@ForShowOnlyInAttendanceSystem ,@DropHolidayBalance ,@MaximumDaysConsumedPerYear ,@DeductionDays ,@HidInAttendanceSystemTemporary ,@WDName ,@OutOfImportAttendanceSheet ,@AccountHours ,@ConvertToPresentLetterInAttendanceSystem ,@YealyEvaluationPoint,@YealyEvaluationExemption,@DeductThisDaysWithPayWayByDays,@TheMinimumNumberOfDaysAtATime,@TheMaximumNumberOfDaysAtATime,@BonusEffect,@MandatoryComment,@AttachedFileMandatory,@FixedNumberOfDays) SET IDENTITY_INSERT [dbo].[VacationType] OFF";
                            db.Execute(quryItem, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CreateErrorFileAndWritErro(ex, " In VacationTypeTransfer on Time:  ");
            }
        }
        #region TimmPermissionKindTransfer

        /// <summary>
        /// Upserts time-permission kinds keyed by ComeLateOrOutEarly, copying only Name and
        /// Arabic_Name.
        /// </summary>
        private void TimmPermissionKindTransfer()
        {
            try
            {
                var timePermissionsKinds = new List<TimePermissionsKind>();
                var parameters = new { mdt = getDate.Date };
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    timePermissionsKinds = db.Query<TimePermissionsKind>(
                           @"SELECT  *   from TimePermissionsKinds where MDT>=@mdt",
                           param: parameters
                           , buffered: true).ToList();
                }
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in timePermissionsKinds)
                    {
                        // A missing key returns no rows and sends the item to the INSERT branch.
                        // Duplicate keys in the destination still take the UPDATE, which then
                        // changes every matching row.
                        int count = db.Query<int>(
                                @"SELECT ComeLateOrOutEarly from dbo.TimePermissionsKinds where ComeLateOrOutEarly=@Code",
                                param: new { Code = item.ComeLateOrOutEarly }
                                , buffered: true).Count();
                        if (count > 0)
                        {
                            var updateItems = @"Update dbo.TimePermissionsKinds  set Name= @Name ,Arabic_Name=@Arabic_Name   where ComeLateOrOutEarly=@ComeLateOrOutEarly";
                            db.Execute(updateItems, item);
                        }
                        else
                        {
                            // A plain INSERT: ComeLateOrOutEarly is supplied as an ordinary value,
                            // with no IDENTITY_INSERT wrapper.
                            var quryItem = "INSERT INTO dbo.TimePermissionsKinds  (ComeLateOrOutEarly ,Name ,Arabic_Name) VALUES(@ComeLateOrOutEarly, @Name, @Arabic_Name)";
                            db.Execute(quryItem, item);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // As in the other methods, the error is logged and not rethrown, so the caller
                // carries on as if the transfer had finished.
                CreateErrorFileAndWritErro(ex, " In TimmPermissionKindTransfer on Time:  ");
            }
        }

        #endregion
    }
}
