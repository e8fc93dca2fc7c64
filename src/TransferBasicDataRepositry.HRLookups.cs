/*
 * Copies HR lookup and penalty data from the source database to the destination database. Most
 * methods read the rows whose MDT is on or after getDate.Date from SourceConnection into a list
 * and dispose that connection, then open DestinationConnection and, for each row, look up its key
 * and run an UPDATE if it is found or an INSERT if not. HolidyMapTransfer works differently: it
 * replaces the current year's holidays inside one transaction. Every method catches its own
 * exceptions and hands them to CreateErrorFileAndWritErro with a label, so one failed table does
 * not stop the next method from being called.
 */
using Dapper;
using DAL.DestinationTransfer;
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
        /// Upserts resignation reasons changed since getDate's day, keyed on ResignationCode. A
        /// failure anywhere ends the whole method, and rows already written stay written, because
        /// there is no transaction.
        /// </summary>
        private void ResignatioReasonTransfer()
        {
            try
            {
                List<ResignationReasons> myList; 
                using (IDbConnection cn = new SqlConnection(SourceConnection))
                {
                    // Using getDate.Date drops the time part, so if getDate is mid-afternoon, the
                    // filter starts at that day's midnight and also picks up rows changed earlier
                    // that day.
                    myList = cn.Query<ResignationReasons>(@"SELECT  ResignationCode,Name,Arabic_Name,GeneralTerminatedCode,NotCalculatedWithTurnover FROM  dbo.ResignationReasons where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }
              
                // The source read is fully materialised by ToList and its connection disposed
                // before this one opens, so only one connection is open at a time.
                using (IDbConnection cn = new SqlConnection(DestinationConnection))
                {
                    foreach (ResignationReasons item in myList)
                    {
                        // Count is the number of destination rows with this code. Zero means
                        // insert, and one or more means update. If the key were duplicated, the
                        // UPDATE would rewrite every matching row.
                        var count = cn.Query<int>("SELECT ResignationCode from dbo.ResignationReasons where ResignationCode=@ResignationCode  ", new { ResignationCode = item.ResignationCode }).Count();
                        if (count > 0)
                        {
                            // Dapper binds each @name to the matching property of item, so the
                            // entity's property names must match these parameter names.
                            string sqlquery = @"Update dbo.ResignationReasons  set Name=@Name,Arabic_Name=@Arabic_Name,GeneralTerminatedCode=@GeneralTerminatedCode,NotCalculatedWithTurnover=@NotCalculatedWithTurnover   where ResignationCode=@ResignationCode ";
                            cn.Execute(sqlquery, item);
                        }
                        else
                        {
                            string sqlquery = "INSERT INTO dbo.ResignationReasons  (ResignationCode,Name,Arabic_Name,GeneralTerminatedCode,NotCalculatedWithTurnover  ) VALUES(@ResignationCode,@Name,@Arabic_Name,@GeneralTerminatedCode,@NotCalculatedWithTurnover   )";
                            cn.Execute(sqlquery, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // The label plus the exception is all that is logged. The method returns normally,
                // so the caller cannot tell the transfer stopped partway.
                CreateErrorFileAndWritErro(ex, " In ResignatioReasonTransfer on Time:  ");
            }
        }


        /// <summary>
        /// Upserts HR status rows changed since getDate's day, keyed on HRStatusCode, with the same
        /// read-then-check-then-write pattern and single outer catch as the resignation reasons.
        /// </summary>
        private void HRStatusTransfer()
        {
            try
            {
                List<HRStatus> myList;
                using (IDbConnection cn = new SqlConnection(SourceConnection))
                {
                    myList = cn.Query<HRStatus>(@"select HRStatusCode,Name,Arabic_Name,PayStatusCode,OutOfAttendanceMachine,OutOfCount,OutOfAttendanceSystem,TerminatedProcedure,StatusProcedureCode,HRActive FROM dbo.HRStatus where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }

                using (IDbConnection cn = new SqlConnection(DestinationConnection))
                {
                    foreach (HRStatus item in myList)
                    {
                        // A zero count sends the row to the INSERT branch, which writes all ten
                        // selected columns including the key.
                        var count = cn.Query<int>("SELECT HRStatusCode from dbo.HRStatus where HRStatusCode=@HRStatusCode  ", new { HRStatusCode = item.HRStatusCode }).Count();
                        if (count > 0)
                        {
                            string sqlquery = @"Update dbo.HRStatus  set Name=@Name,Arabic_Name=@Arabic_Name,PayStatusCode=@PayStatusCode,OutOfAttendanceMachine=@OutOfAttendanceMachine,OutOfCount=@OutOfCount,OutOfAttendanceSystem=@OutOfAttendanceSystem,TerminatedProcedure=@TerminatedProcedure,StatusProcedureCode=@StatusProcedureCode,HRActive=@HRActive    where HRStatusCode=@HRStatusCode ";
                            cn.Execute(sqlquery, item);
                        }
                        else
                        {
                            string sqlquery = "INSERT INTO dbo.HRStatus  (HRStatusCode,Name,Arabic_Name,PayStatusCode,OutOfAttendanceMachine,OutOfCount,OutOfAttendanceSystem,TerminatedProcedure,StatusProcedureCode,HRActive  ) VALUES(@HRStatusCode,@Name,@Arabic_Name,@PayStatusCode,@OutOfAttendanceMachine,@OutOfCount,@OutOfAttendanceSystem,@TerminatedProcedure,@StatusProcedureCode,@HRActive   )";
                            cn.Execute(sqlquery, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In HRStatusTransfer on Time:  ");
            }
        }
        /// <summary>
        /// Upserts vacation calculation methods keyed on VacationCalcCode. Only the columns named
        /// in the UPDATE and INSERT below reach the destination.
        /// </summary>
        private void VacationCalculationWaysTransfer()
        {
            try
            {
                List<VacationCalculationWays> myList;
                using (IDbConnection cn = new SqlConnection(SourceConnection))
                {
                    myList = cn.Query<VacationCalculationWays>(@"select VacationCalcCode,Name,Arabic_Name,LessThanTen,MoreThanTenOr50,Dayoff,TakeHoliday,HolidayAccordToCalendar,DayoffAccordToCalendar,CalculateAccord,Discount6Month,BalnceVactionInScreenAnnualOnly,CalculateDueAndConsumptionBetweenStartAndEndofContract,StartContract,EndContract,IgnoreAnyConsumption,RemoveAnyDayoffBalanceAfterCloseMonth,RemoveAnyHolidayBalanceAfterCloseMonth,Months1,Months2,Months3,Months4,Months5,DueA1,DueA2,DueA3,DueA4,DueA5,DueB1,DueB2,DueB3,DueB4,DueB5,DistantAreaBalance,PostAnnualConsumeToDayoff,DayoffMinimum,PostingBalanceToNextYearAnnual,PostingBalanceToNextYearDayoff,PostingBalanceToNextYearHolidays,HolidaysBalanceAlwaysZero,BalnceVactionInScreen,AnnualPostingTo,DayoffPostingTo,HolidaysPostingTo,RemoveAnyDayoffBalanceAfterCloseMonthDaysCount,DayoffFactorNonConsumption,HolidayFactorNonConsumption,ConsumptionTheHolidaysCorrespondHolidayDate,ConsumptionTheDayoffCorrespondDayoffDate,DistributionByDays,DropDayoffBalanceDueInCaseOfCameDuringAnotherVacation,CalculateAccordCode FROM dbo.VacationCalculationWays where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }

                using (IDbConnection cn = new SqlConnection(DestinationConnection))
                {
                    foreach (VacationCalculationWays item in myList)
                    {
                        // The key lookup runs once per source row on the same open destination
                        // connection, so N changed rows cost N lookups plus N writes.
                        var count = cn.Query<int>("SELECT VacationCalcCode from dbo.VacationCalculationWays where VacationCalcCode=@VacationCalcCode  ", new { VacationCalcCode = item.VacationCalcCode }).Count();
                        if (count > 0)
                        {
                            // Existing rows get just these four columns plus the key match. Any
                            // other destination columns keep their current values.
                            string sqlquery = @"Update dbo.VacationCalculationWays  set Name=@Name,Arabic_Name=@Arabic_Name,LessThanTen=@LessThanTen,CalculateAccordCode=@CalculateAccordCode    where VacationCalcCode=@VacationCalcCode ";
                            cn.Execute(sqlquery, item);
                        }
                        else
                        {
                            string sqlquery = "INSERT INTO dbo.VacationCalculationWays  (VacationCalcCode,Name,Arabic_Name,LessThanTen ,CalculateAccordCode ) VALUES(@VacationCalcCode,@Name,@Arabic_Name,@LessThanTen ,@CalculateAccordCode  )";
                            cn.Execute(sqlquery, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In VacationCalculationWaysTransfer on Time:  ");
            }
        }

        /// <summary>
        /// Rebuilds the destination holiday calendar from January 1 of the current year onward. It
        /// deletes those days and reinserts every source row from that date on, all inside one
        /// TransactionScope.
        /// </summary>
        private void HolidyMapTransfer()
        {
            try
            {
                // The cut-off comes from DateTime.Now, not getDate. A run in any month of a year
                // works from January 1 of that same year, so earlier years are never touched.
                DateTime myDate = new DateTime(DateTime.Now.Year, 1, 1);


                List<HolidyMap> myList;
                using (IDbConnection cn = new SqlConnection(SourceConnection))
                {
                    // This filters on DayDate rather than MDT, so every holiday from the cut-off
                    // on is read on each run, whether or not it changed.
                    myList = cn.Query<HolidyMap>(@"select DayDate,Name,Arabic_Name,Type,Serial,MyYear,OnlyReligionCode,DayDateHijri FROM dbo.HolidaysMap where DayDate>=@MyDate", new { MyDate = myDate.Date }).ToList();
                }

                // The connection is created before the scope but opened by Dapper on its first
                // Execute inside it, so it enlists in the ambient transaction.
                using (IDbConnection cn = new SqlConnection(DestinationConnection))
                using (var scope = new System.Transactions.TransactionScope())
                {

                    // The delete runs only when the source returned rows. An empty read therefore
                    // leaves the destination's current calendar in place instead of clearing it.
                    if (myList.Count > 0)
                    {
                        // The delete and the inserts commit together. If an insert throws, the
                        // scope rolls back and the destination keeps this year's calendar as it was.
                        string sqlquery = @"delete from  dbo.HolidaysMap where DayDate>=@MyDate";
                        cn.Execute(sqlquery, new { MyDate = myDate.Date});
                    }

                    foreach (HolidyMap item in myList)
                    {
                        // A zero OnlyReligionCode is written as NULL. For example, a source row
                        // with code 0 is stored with no religion code, while a row with code 2
                        // keeps 2.
                        if (item.OnlyReligionCode == 0)
                        {
                            item.OnlyReligionCode = null;
                        }
                        // Serial is read from the source but not in this column list, so the
                        // destination supplies its own value for it, if the column has one.
                        string sqlquery = "INSERT INTO dbo.HolidaysMap  (DayDate,Name,Arabic_Name,Type,MyYear,OnlyReligionCode,DayDateHijri  ) VALUES(@DayDate,@Name,@Arabic_Name,@Type,@MyYear,@OnlyReligionCode,@DayDateHijri   )";
                        cn.Execute(sqlquery, item);
                    }
                    // Complete marks the transaction to commit when the scope is disposed. If any
                    // earlier step throws, this line is skipped, disposal rolls everything back
                    // and the catch logs the error.
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In HolidyMapTransfer on Time:  ");
            }
        }


        /// <summary>
        /// Upserts time schedule types changed since getDate's day, keyed on TimeScheduleTypeCode,
        /// with one outer catch for the whole batch.
        /// </summary>
        private void TimeScheduleTypesTransfer()
        {
            try
            {
                List<TimeScheduleTypes> myList;
                using (IDbConnection cn = new SqlConnection(SourceConnection))
                {
                    myList = cn.Query<TimeScheduleTypes>(@"select TimeScheduleTypeCode,Name,Arabic_Name,DayoffNumber1,DayoffNumber2,OutOfAutomaticSetWeekendDayInAttendanceSheet FROM dbo.TimeScheduleTypes where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }


                using (IDbConnection cn = new SqlConnection(DestinationConnection))
                {
                    foreach (TimeScheduleTypes item in myList)
                    {
                        // One or more destination rows with this code send the item to the UPDATE,
                        // which rewrites the name and day-off columns.
                        var count = cn.Query<int>("SELECT TimeScheduleTypeCode from dbo.TimeScheduleTypes where TimeScheduleTypeCode=@TimeScheduleTypeCode ", new { TimeScheduleTypeCode =item.TimeScheduleTypeCode}).Count();
                        if (count > 0)
                        {
                            string sqlquery = @"Update dbo.TimeScheduleTypes  set Name=@Name,Arabic_Name=@Arabic_Name,DayoffNumber1=@DayoffNumber1,DayoffNumber2=@DayoffNumber2,OutOfAutomaticSetWeekendDayInAttendanceSheet=@OutOfAutomaticSetWeekendDayInAttendanceSheet   where TimeScheduleTypeCode=@TimeScheduleTypeCode ";
                            cn.Execute(sqlquery, item);
                        }
                        else
                        {
                            string sqlquery = "INSERT INTO dbo.TimeScheduleTypes  (TimeScheduleTypeCode,Name,Arabic_Name,DayoffNumber1,DayoffNumber2,OutOfAutomaticSetWeekendDayInAttendanceSheet  ) VALUES(@TimeScheduleTypeCode,@Name,@Arabic_Name,@DayoffNumber1,@DayoffNumber2,@OutOfAutomaticSetWeekendDayInAttendanceSheet   )";
                            cn.Execute(sqlquery, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In TimeScheduleTypesTransfer on Time:  ");
            }
        }


        /// <summary>
        /// Upserts air ticket entitlements changed since getDate's day, with EmployeeCode as the
        /// key. The source query selects every column, but only EmployeeCode and AirlineCode are
        /// written.
        /// </summary>
        private void AirTicketDueTransfer()
        {
            try
            {
                List<AirTicketDue> myList;
                using (IDbConnection cn = new SqlConnection(SourceConnection))
                {
                    myList = cn.Query<AirTicketDue>(@"select * FROM dbo.AirTicketDue where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }


                using (IDbConnection cn = new SqlConnection(DestinationConnection))
                {
                    foreach (AirTicketDue item in myList)
                    {
                        // The existence test matches on EmployeeCode alone, so the destination is
                        // treated as having at most one row per employee.
                        var count = cn.Query<int>("SELECT EmployeeCode from dbo.AirTicketDue where EmployeeCode=@EmployeeCode ", new { EmployeeCode = item.EmployeeCode }).Count();
                        if (count > 0)
                        {
                            // An existing employee row gets only its AirlineCode replaced.
                            string sqlquery = @"Update dbo.AirTicketDue  set AirlineCode=@AirlineCode  where EmployeeCode=@EmployeeCode ";
                            cn.Execute(sqlquery, item);
                        }
                        else
                        {
                            string sqlquery = "INSERT INTO dbo.AirTicketDue  (EmployeeCode,AirlineCode ) VALUES(@EmployeeCode,@AirlineCode )";
                            cn.Execute(sqlquery, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In AirTicketDueTransfer on Time:  ");
            }
        }

        /// <summary>
        /// Upserts promotion reasons changed since getDate's day, keyed on PromotionReasonCode.
        /// Before writing, it fills a missing name from the other language.
        /// </summary>
        private void PromotionReasonsTransfer()
        {
            try
            {
                List<PromotionReason> myList;
                using (IDbConnection cn = new SqlConnection(SourceConnection))
                {
                    myList = cn.Query<PromotionReason>(@"select * FROM dbo.PromotionReasons where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }


                using (IDbConnection cn = new SqlConnection(DestinationConnection))
                {
                    foreach (PromotionReason item in myList)
                    {
                        var count = cn.Query<int>("SELECT PromotionReasonCode from dbo.PromotionReasons where PromotionReasonCode=@PromotionReasonCode ", new { PromotionReasonCode = item.PromotionReasonCode }).Count();

                        // Fills the missing name from the other language. If only Name is set,
                        // Arabic_Name copies it, and if only Arabic_Name is set, the second check
                        // copies it into Name. If both are null, both stay null.
                        if(item.Arabic_Name == null)
                        {
                            item.Arabic_Name = item.Name;
                        }

                        if(item.Name == null)
                        {
                            item.Name = item.Arabic_Name;
                        }
                        if (count > 0)
                        {
                            string sqlquery = @"Update dbo.PromotionReasons  set Name=@Name ,Arabic_Name=@Arabic_Name,SocialIncrease=@SocialIncrease where PromotionReasonCode=@PromotionReasonCode ";
                            cn.Execute(sqlquery, item);
                        }
                        else
                        {
                            // IDENTITY_INSERT is switched on for this batch so the source's
                            // PromotionReasonCode is stored as the identity value instead of a
                            // newly generated one, then switched off again in the same command.
                            string sqlquery = "SET IDENTITY_INSERT dbo.PromotionReasons ON INSERT INTO dbo.PromotionReasons  (PromotionReasonCode,Name,Arabic_Name,SocialIncrease ) VALUES(@PromotionReasonCode,@Name,@Arabic_Name,@SocialIncrease ) SET IDENTITY_INSERT dbo.PromotionReasons OFF";
                            cn.Execute(sqlquery, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In PromotionReasonsTransfer on Time:  ");
            }
        }

        /// <summary>
        /// Upserts penalty categories changed since getDate's day, keyed on PenaltyCategoryCode,
        /// and carries MDT across from the source row.
        /// </summary>
        private void PenaltyCategoriesTransfer()
        {
            try
            {
                List<PenaltyCategories> myList;
                using (IDbConnection cn = new SqlConnection(SourceConnection))
                {
                    myList = cn.Query<PenaltyCategories>(@"select * FROM dbo.PenaltyCategories where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }


                using (IDbConnection cn = new SqlConnection(DestinationConnection))
                {
                    foreach (PenaltyCategories item in myList)
                    {
                        // This inner try isolates each row. A failed update or insert is logged
                        // under the TransferList label and the loop goes on to the next row, while
                        // the outer catch covers the source read and opening the connection.
                        try
                        {
                            var count = cn.Query<int>("SELECT PenaltyCategoryCode from dbo.PenaltyCategories where PenaltyCategoryCode=@PenaltyCategoryCode ", new { PenaltyCategoryCode = item.PenaltyCategoryCode }).Count();
                            if (count > 0)
                            {
                                // MDT is copied from the source rather than stamped fresh, so the
                                // destination keeps the source's modification time.
                                string sqlquery = @"Update dbo.PenaltyCategories  set Name=@Name ,Arabic_Name=@Arabic_Name,Closed=@Closed,MDT=@MDT where PenaltyCategoryCode=@PenaltyCategoryCode ";
                                cn.Execute(sqlquery, item);
                            }
                            else
                            {
                                string sqlquery = "INSERT INTO dbo.PenaltyCategories  (PenaltyCategoryCode,Name,Arabic_Name,Closed,MDT ) VALUES(@PenaltyCategoryCode,@Name,@Arabic_Name,@Closed,@MDT  )";
                                cn.Execute(sqlquery, item);
                            }
                        }
                        catch (Exception ex)
                        {
                            CreateErrorFileAndWritErro(ex, " In PenaltyCategoriesTransferList on Time:  ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In PenaltyCategoriesTransfer on Time:  ");
            }
        }
        
        /// <summary>
        /// Upserts the penalty definitions changed since getDate's day, keyed on PenaltyCode, using
        /// the same per-row try so one bad row does not stop the rest.
        /// </summary>
        private void PenaltiesListTransfer()
        {
            try
            {
                List<PenaltiesList> myList;
                using (IDbConnection cn = new SqlConnection(SourceConnection))
                {
                    myList = cn.Query<PenaltiesList>(@"select * FROM dbo.PenaltiesList where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }


                using (IDbConnection cn = new SqlConnection(DestinationConnection))
                {
                    foreach (PenaltiesList item in myList)
                    {
                        try
                        {
                            var count = cn.Query<int>("SELECT PenaltyCode from dbo.PenaltiesList where PenaltyCode=@PenaltyCode ", new { PenaltyCode = item.PenaltyCode }).Count();
                            if (count > 0)
                            {
                                string sqlquery = @"Update dbo.PenaltiesList  set Name=@Name ,Arabic_Name=@Arabic_Name,Amount1=@Amount1,Amount2=@Amount2,Amount3=@Amount3,Amount4=@Amount4,AmountValue=@AmountValue,Closed=@Closed,PenaltyCategoryCode=@PenaltyCategoryCode where PenaltyCode=@PenaltyCode ";
                                cn.Execute(sqlquery, item);
                            }
                            else
                            {
                                // The leading space and the IDENTITY_INSERT wrapper let the source
                                // PenaltyCode be written into an identity column. The whole text
                                // runs as one batch on this connection.
                                string sqlquery = " SET IDENTITY_INSERT [dbo].[PenaltiesList] ON INSERT INTO dbo.PenaltiesList  (PenaltyCode,Name,Arabic_Name,Amount1,Amount2,Amount3,Amount4,AmountValue,Closed,PenaltyCategoryCode ) VALUES(@PenaltyCode,@Name,@Arabic_Name,@Amount1,@Amount2,@Amount3,@Amount4,@AmountValue,@Closed,@PenaltyCategoryCode  ) SET IDENTITY_INSERT [dbo].[PenaltiesList] OFF";
                                cn.Execute(sqlquery, item);
                            }
                        }
                        catch (Exception ex)
                        {
                            CreateErrorFileAndWritErro(ex, " In PenaltiesListTransferList on Time:  ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In PenaltiesListTransfer on Time:  ");
            }
        }

        /// <summary>
        /// Upserts penalty records changed since getDate's day. The existence test matches on
        /// Serial, so a row's PenaltyCode and EmployeeCode can change through the UPDATE.
        /// </summary>
        private void PenaltiesTransfer()
        {
            try
            {
                List<Penalties> myList;
                using (IDbConnection cn = new SqlConnection(SourceConnection))
                {
                    myList = cn.Query<Penalties>(@"select * FROM dbo.Penalties where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }


                using (IDbConnection cn = new SqlConnection(DestinationConnection))
                {
                    foreach (Penalties item in myList)
                    {
                        try
                        {
                            // The selected column is irrelevant. Only the number of rows with this
                            // Serial decides between update and insert.
                            var count = cn.Query<int>("SELECT PenaltyCode from dbo.Penalties where Serial=@Serial ", new { Serial = item.Serial }).Count();
                            if (count > 0)
                            {
                                string sqlquery = @"Update dbo.Penalties  set EmployeeCode=@EmployeeCode ,PenaltyCode=@PenaltyCode,Once=@Once,Date=@Date,Amount=@Amount,Period=@Period,PYear=@PYear,Closed=@Closed,ExpirationDate=@ExpirationDate where Serial=@Serial ";
                                cn.Execute(sqlquery, item);
                            }
                            else
                            {
                                // Serial is inserted explicitly, with no IDENTITY_INSERT wrapper,
                                // unlike the promotion reason, penalty list and religion inserts.
                                string sqlquery = "INSERT INTO dbo.Penalties  (Serial,EmployeeCode,PenaltyCode,Once,Date,Amount,Period,PYear,Closed,ExpirationDate ) VALUES(@Serial,@EmployeeCode,@PenaltyCode,@Once,@Date,@Amount,@Period,@PYear,@Closed,@ExpirationDate  )";
                                cn.Execute(sqlquery, item);
                            }
                        }
                        catch (Exception ex)
                        {
                            CreateErrorFileAndWritErro(ex, " In PenaltiesTransferList on Time:  ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In PenaltiesTransfer on Time:  ");
            }
        }
        /// <summary>
        /// Upserts religions changed since getDate's day, keyed on ReligionCode, with a per-row try
        /// so a failure on one religion is logged and the others still transfer.
        /// </summary>
        private void ReligionTransfer()
        {
            try
            {
                List<Religion> myList;
                using (IDbConnection cn = new SqlConnection(SourceConnection))
                {
                    myList = cn.Query<Religion>(@"SELECT  ReligionCode ,Name  ,Arabic_Name from dbo.Religion where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
                }


                using (IDbConnection cn = new SqlConnection(DestinationConnection))
                {
                    foreach (Religion item in myList)
                    {
                        try
                        {
                            var count = cn.Query<int>("SELECT  ReligionCode from dbo.Religion  where ReligionCode=@ReligionCode", new { ReligionCode = item.ReligionCode }).Count();
                            if (count > 0)
                            {
                                string sqlquery = "Update dbo.Religion  set Name= @Name ,Arabic_Name=@Arabic_Name  where ReligionCode=@ReligionCode";
                                cn.Execute(sqlquery, item);
                            }
                            else
                            {
                                // New religions keep their source ReligionCode through
                                // IDENTITY_INSERT. Reusing the same codes keeps them usable as
                                // values such as HolidaysMap.OnlyReligionCode, which
                                // HolidyMapTransfer copies across.
                                string sqlquery = @" SET IDENTITY_INSERT dbo.Religion ON  INSERT INTO dbo.Religion  (ReligionCode ,Name ,Arabic_Name) VALUES(@ReligionCode, @Name, @Arabic_Name ) SET IDENTITY_INSERT dbo.Religion OFF";
                                cn.Execute(sqlquery, item);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The per-row label differs from the method-level one in the outer
                            // catch, so the log shows whether a single row or the whole transfer
                            // failed.
                            CreateErrorFileAndWritErro(ex, " In ReligionTransferList on Time:  ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                CreateErrorFileAndWritErro(ex, " In ReligionTransfer on Time:  ");
            }
        }


    }
}
