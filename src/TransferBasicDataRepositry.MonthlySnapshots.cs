/*
 * Copies monthly payroll snapshot tables from the source database to the destination database,
 * creating each destination table on first use. The public transfer methods work out a
 * year-and-month table suffix from the destination start day. They then call a Check method that
 * probes the destination table and creates it from a fixed schema when SQL Server reports it
 * missing. Only after that check succeeds do they read the whole same-named table from
 * SourceConnection with Dapper and pass the rows to a Sync method on a DestinationConnection. The
 * Sync methods upsert row by row: a lookup on a key decides between UPDATE and INSERT, and a
 * failure on one row is logged before the loop moves on, while the time-attendance helpers follow
 * the same probe-and-upsert shape keyed on employee and date.
 */
using BLL.TransferData.WorkFlow;
using Dapper;
using DAL.DestinationTransfer;
using DAL.TransferData;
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
        /// Upserts each attendance item into dbo.{tableName}, using EmployeeCode plus Date as the
        /// key, which is the pair CheckTimeAttendancefound makes the table's primary key. Items are
        /// handled one at a time with one lookup and one write each, and there is no transaction,
        /// so rows written before a failure stay written. An empty list writes nothing. The caller
        /// supplies the connection, and Dapper opens and closes it around each command when it is
        /// passed in closed.
        /// </summary>
        private static void SyncTimeAttendance(List<TimeAttend143605> itemList, IDbConnection db, string tableName)
        {
            foreach (var s in itemList)
            {
                try
                {
                    // Reads the EmployeeCode of every matching row and counts them, and any count
                    // above zero takes the UPDATE branch. The table name is placed into the SQL
                    // text, while the key values go in as parameters.
                    var Cnt = db.Query<int>($@"SELECT  EmployeeCode from dbo.{tableName} where EmployeeCode=@code and Date=@date" , new { code = s.EmployeeCode,date=s.Date }).ToList().Count();
                    if (Cnt > 0)
                    {
                        // The UPDATE rewrites the times, minute totals, codes and department
                        // columns only. Audit-style columns such as AddBy, AddDate, Modified, HR
                        // and DateHijri keep whatever the destination row already holds. Dapper
                        // binds each @name to the property of s with the same name.
                        string sql = $@"Update dbo.{tableName}  set AcTimeIn=@AcTimeIn,AcTimeOut=@AcTimeOut,OriginalTimeIn=@OriginalTimeIn,OriginalTimeOut=@OriginalTimeOut,VacationCode=@VacationCode,ComeLateMinutes=@ComeLateMinutes,OutEarlyMinutes=@OutEarlyMinutes,LenkSerial=@LenkSerial,WorkMinutes=@WorkMinutes,OverMinutes=@OverMinutes,LeaveEarlyMinutes=@LeaveEarlyMinutes,OverApproval=@OverApproval,ShiftCode=@ShiftCode,Department=@Department ,TimeIn1=@TimeIn1,TimeIn2=@TimeIn2,TimeIn3=@TimeIn3,TimeIn4=@TimeIn4,TimeOut1=@TimeOut1,TimeOut2=@TimeOut2,TimeOut3=@TimeOut3,TimeOut4=@TimeOut4 ,ShortMinutes=@ShortMinutes ,DVacationCode=@DVacationCode  where EmployeeCode=@EmployeeCode and Date=@Date";
                        db.Execute(sql, s);
                    }
                    else
                    {
                        // A new row carries every column of the schema, so each @name here must
                        // exist as a property of TimeAttend143605 or SQL Server rejects the
                        // undeclared variable. A column added to the CREATE TABLE in
                        // CheckTimeAttendancefound is copied only if it is also added to this
                        // list.
                        string sql = $@"INSERT INTO dbo.{tableName}  (MySerial,EmployeeCode,Date,AcTimeIn,AcTimeOut,OriginalTimeIn,OriginalTimeOut,MyComment,AddBy,AddDate,LastChangeBy,ChangeDate,Action,Modified,VacationCode,ComeLateMinutes,OutEarlyMinutes,TimePermissionsMySerialIn,TimePermissionsMySerialOut,DefaultInCode,DefaultOutCode,DefaultVacationCode,LenkSerial,WorkMinutes,DateOut,OverMinutes,LeaveEarlyMinutes,OverApproval,MissionOut,MissionReturn,MissionType,DateIn,ShiftCode,ModifiedIN,ModifiedOut,Department,HR,Mac,OverApprovalComment,TimeIn1,TimeIn2,TimeIn3,TimeIn4,TimeOut1,TimeOut2,TimeOut3,TimeOut4,OverTimeRate,OvertimeSign,Credits,DayoffOverTime,AttendanceMyComment,LateMinutesDeductConfirmed,LateSign,ShortMinutes,ShortMinutesConfirmed,ShortMinutesSign,HolidayOverTime,TimePermissionsMinutes,TimePermissionsComment,DaysDeductLate,DaysDeductShort,DaysDeductMiss,WrongNumber,DateHijri,DVacationCode) VALUES(@MySerial,@EmployeeCode,@Date,@AcTimeIn,@AcTimeOut,@OriginalTimeIn,@OriginalTimeOut,@MyComment,@AddBy,@AddDate,@LastChangeBy,@ChangeDate,@Action,@Modified,@VacationCode,@ComeLateMinutes,@OutEarlyMinutes,@TimePermissionsMySerialIn,@TimePermissionsMySerialOut,@DefaultInCode,@DefaultOutCode,@DefaultVacationCode,@LenkSerial,@WorkMinutes,@DateOut,@OverMinutes,@LeaveEarlyMinutes,@OverApproval,@MissionOut,@MissionReturn,@MissionType,@DateIn,@ShiftCode,@ModifiedIN,@ModifiedOut,@Department,@HR,@Mac,@OverApprovalComment,@TimeIn1,@TimeIn2,@TimeIn3,@TimeIn4,@TimeOut1,@TimeOut2,@TimeOut3,@TimeOut4,@OverTimeRate,@OvertimeSign,@Credits,@DayoffOverTime,@AttendanceMyComment,@LateMinutesDeductConfirmed,@LateSign,@ShortMinutes,@ShortMinutesConfirmed,@ShortMinutesSign,@HolidayOverTime,@TimePermissionsMinutes,@TimePermissionsComment,@DaysDeductLate,@DaysDeductShort,@DaysDeductMiss,@WrongNumber,@DateHijri ,@DVacationCode)";
                        db.Execute(sql, s);
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one item is logged with this label and the loop continues with
                    // the next item, so one bad row does not stop the rest of the batch.
                    CreateErrorFileAndWritErro(ex, " In SyncTimeAttendance List on Time:  ");


                }
            }

        }


        /// <summary>
        /// Makes sure the destination attendance table exists. It returns true when the table was
        /// already there or has just been created, and false when the probe fails with some other
        /// SqlException. An exception thrown by the CREATE TABLE itself is raised inside the catch
        /// block, so it is not caught here and reaches the caller, as does any exception that is
        /// not a SqlException.
        /// </summary>
        private bool CheckTimeAttendancefound(string tableName )
        {

            try
            {
                using (IDbConnection dbModelCon = new SqlConnection(DestinationConnection))
                {
                    // The SELECT is only a probe whose rows are materialized and discarded. A
                    // table that exists without a MySerial column fails with an invalid-column
                    // error, which is neither 208 nor an invalid-object message, so it is logged
                    // and false is returned instead of being recreated.
                    dbModelCon.Query<int>($@"SELECT  MySerial  from {tableName}").ToList();


                    return true;
                }
            }
            catch (SqlException SQLEx)
            {
                // A missing table is detected by SQL Server error 208 or by its message text. Any
                // other SqlException is logged and falls through to return false.
                if (SQLEx.Message.Contains("Invalid object name") || SQLEx.Number == 208)
                {
                    // if the table is not found create it and continue 
                    using (IDbConnection dbModelCon = new SqlConnection(DestinationConnection))
                    {

                        // The clustered primary key on EmployeeCode and Date is the same pair
                        // SyncTimeAttendance looks up, so a second INSERT for one employee and day
                        // is rejected rather than duplicated. The bit flags Modified, ModifiedIN,
                        // ModifiedOut, OvertimeSign, LateSign and ShortMinutesSign default to 0.
                        // The constraint names embed tableName so each monthly table gets its own
                        // names.
                        dbModelCon.Execute($@" create table {tableName}(
	[MySerial] [float] NULL,
	[EmployeeCode] [int] NOT NULL,
	[Date] [datetime] NOT NULL,
	[AcTimeIn] [nvarchar](5) NULL,
	[AcTimeOut] [nvarchar](5) NULL,
	[OriginalTimeIn] [nvarchar](8) NULL,
	[OriginalTimeOut] [nvarchar](8) NULL,
	[MyComment] [nvarchar](255) NULL,
	[AddBy] [nvarchar](20) NULL,
	[AddDate] [datetime] NULL,
	[LastChangeBy] [nvarchar](20) NULL,
	[ChangeDate] [datetime] NULL,
	[Action] [tinyint] NULL,
	[Modified] [bit] NULL CONSTRAINT [DF_{tableName}_Modified]  DEFAULT ((0)),
	[VacationCode] [tinyint] NULL,
	[ComeLateMinutes] [int] NULL,
	[OutEarlyMinutes] [int] NULL,
	[TimePermissionsMySerialIn] [int] NULL,
	[TimePermissionsMySerialOut] [int] NULL,
	[DefaultInCode] [tinyint] NULL,
	[DefaultOutCode] [tinyint] NULL,
	[DefaultVacationCode] [tinyint] NULL,
	[LenkSerial] [float] NULL,
	[WorkMinutes] [int] NULL,
	[DateOut] [datetime] NULL,
	[OverMinutes] [int] NULL,
	[LeaveEarlyMinutes] [int] NULL,
	[OverApproval] [int] NULL,
	[MissionOut] [nvarchar](8) NULL,
	[MissionReturn] [nvarchar](8) NULL,
	[MissionType] [int] NULL,
	[DateIn] [datetime] NULL,
	[ShiftCode] [int] NULL,
	[ModifiedIN] [bit] NULL CONSTRAINT [DF_{tableName}_ModifiedIN]  DEFAULT ((0)),
	[ModifiedOut] [bit] NULL CONSTRAINT [DF_{tableName}_ModifiedOut]  DEFAULT ((0)),
	[Department] [nvarchar](2) NULL,
	[HR] [nvarchar](2) NULL,
	[Mac] [nvarchar](2) NULL,
	[OverApprovalComment] [nvarchar](200) NULL,
	[TimeIn1] [nvarchar](8) NULL,
	[TimeIn2][nvarchar](8) NULL,
	[TimeIn3] [nvarchar](8) NULL,
	[TimeIn4] [nvarchar](8) NULL,
	[TimeOut1] [nvarchar](8) NULL,
	[TimeOut2] [nvarchar](8) NULL,
	[TimeOut3] [nvarchar](8) NULL,
	[TimeOut4] [nvarchar](8) NULL,
	[OverTimeRate] [float] NULL,
	[OvertimeSign] [bit] NULL CONSTRAINT [DF_{tableName}_OvertimeSign]  DEFAULT ((0)),
	[Credits] [float] NULL,
	[DayoffOverTime] [float] NULL,
	[AttendanceMyComment] [nvarchar](255) NULL,
	[LateMinutesDeductConfirmed] [float] NULL,
	[LateSign] [bit] NULL CONSTRAINT [DF_{tableName}_LateSign]  DEFAULT ((0)),
	[ShortMinutes] [float] NULL,
	[ShortMinutesConfirmed] [float] NULL,
	[ShortMinutesSign] [bit] NULL CONSTRAINT [DF_{tableName}_ShortMinutesSign]  DEFAULT ((0)),
	[HolidayOverTime] [float] NULL,
	[TimePermissionsMinutes] [float] NULL,
	[TimePermissionsComment] [nvarchar](255) NULL,
	[DaysDeductLate] [float] NULL,
	[DaysDeductShort] [float] NULL,
	[DaysDeductMiss] [float] NULL,
	[WrongNumber] [int] NULL,
	[DateHijri] [nvarchar](10) NULL,DVacationCode [tinyint] NULL, CONSTRAINT [PK_{tableName}] PRIMARY KEY CLUSTERED 
(
	[EmployeeCode] ASC,
	[Date] ASC
)WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]) ON[PRIMARY]");
                    }
                    // Returning true tells the caller to go on with the empty, newly created
                    // table.
                    return true;

                }
                CreateErrorFileAndWritErro(SQLEx, " In CheckTimeAttendancefound on Time:  ");
            }
            return false;
        }

        /// <summary>
        /// Copies one monthly salary-details table from the source to the destination database. The
        /// target month is the given month, or the next one once day has reached the destination
        /// start day. The destination table is ensured first, then the source table is read in full
        /// and upserted row by row.
        /// </summary>
        public void X_SalaryTransfer(int year, int month, int day, DateTime workdate)
        {
            int strtday = GetDestinationStratDay();

            int newMonth = month;
            int newyear = year;
                
            // Days on or after the start day belong to the following period. Example: with a start
            // day of 21, day 25 of month 5 gives month 6 of the same year, and day 25 of month 12
            // gives month 1 of the next year, while day 20 of month 5 keeps month 5.
            if (day >= strtday)
            {
                newMonth = month == 12 ? 1 : month + 1;
               newyear = month == 12 ? year + 1 : year;

            }

            // The suffix is the year followed by a two-digit month, so year Y and month 6 give
            // X_Salary_Details, then Y, then 06. The same name is used for both the source and the
            // destination table.
            string SourceTable = "X_Salary_Details" + newyear.ToString() + newMonth.ToString("00");

            // The destination table is checked, and created if absent, before the source is read.
            // False means the probe failed with a SqlException other than a missing table, and the
            // whole transfer is skipped.
            if (!CheckXSalaryfound(SourceTable))
                return;


            List<XSalaryDetails> salaryDetails = new List<XSalaryDetails>();
            try
            {

                using (IDbConnection dbModelCon = new SqlConnection(SourceConnection))
                {
                    // Dapper maps columns to XSalaryDetails properties by name, so source columns
                    // with no matching property are dropped and properties with no matching column
                    // keep their defaults.
                    salaryDetails = dbModelCon.Query<XSalaryDetails>("SELECT * FROM dbo." + SourceTable).ToList();


                }
            }
            catch (SqlException SQLEx)
            {
                // A missing source table ends the run, but the destination table may already have
                // been created by the check above. Any other SqlException is logged and leaves
                // salaryDetails empty, so the sync below writes nothing. Exceptions that are not
                // SqlException are not caught here.
                if (SQLEx.Message.Contains("Invalid object name") || SQLEx.Number == 208)
                {
                    return;
                }
                CreateErrorFileAndWritErro(SQLEx, " In X_SalaryTransfer on Time:  ");

            }

            // A separate destination connection is used for all the writes, and an empty
            // salaryDetails list leaves the destination unchanged.
            using (IDbConnection dbModelCon = new SqlConnection(DestinationConnection))
            {

                SyncXSalary(salaryDetails, dbModelCon, SourceTable);

            }
          

        }

        /// <summary>
        /// Uses the same probe-and-create contract as CheckTimeAttendancefound, but for the
        /// salary-details table, probing its EmployeeCode column.
        /// </summary>
        private bool CheckXSalaryfound(string tableName)
        {

            try
            {
                using (IDbConnection dbModelCon = new SqlConnection(DestinationConnection))
                {
                    dbModelCon.Query<int>($@"SELECT  EmployeeCode  from {tableName}").ToList();


                    return true;
                }
            }
            catch (SqlException SQLEx)
            {
                if (SQLEx.Message.Contains("Invalid object name") || SQLEx.Number == 208)
                {
                    // if the table is not found create it and continue 
                    using (IDbConnection dbModelCon = new SqlConnection(DestinationConnection))
                    {

                        // This table has no primary key, only the IDENTITY column SerialAuto, so
                        // the database does not stop two rows with the same EmployeeCode and
                        // BandCode. The lookup in SyncXSalary is what decides whether such a pair
                        // is updated or added.
                        dbModelCon.Execute($@" create table {tableName}(
	[EmployeeCode] [int] NOT NULL,
	[BandCode] [int] NOT NULL,
	[Amount] [float] NULL,
	[CurrencyCode] [tinyint] NULL,
	[CurrencyAmount] [float] NULL,
	[AmountAcc] [float] NULL,
	[CurrencyAmountAcc] [float] NULL,
	[TempChangeValue] [float] NULL,
	[ArabicAmount] [nvarchar](255) NULL,
	[CalculateNumber] [int] NULL,
	[EnglishAmount] [nvarchar](255) NULL,
	[SerialAuto] [int] IDENTITY(1,1) NOT NULL,
	[SpecialCostCenter] [nvarchar](50) NULL,
	[StartDate] [datetime] NULL,
	[StartDateHijri] [nvarchar](10) NULL,
	[EndDate] [datetime] NULL,
	[EndDateHijri] [nvarchar](10) NULL,
	[RecordAddBy] [nvarchar](20) NULL,
	[RecordAddDate] [datetime] NULL,
	[RecordLastChangeBy] [nvarchar](20) NULL,
	[RecordChangeDate] [datetime] NULL,
	[MDT] [datetime] NULL
) ON [PRIMARY]");
                    }
                    return true;

                }
                // Reached for a SqlException that does not look like a missing table, after which
                // the method returns false.
                CreateErrorFileAndWritErro(SQLEx, " In CheckXSalaryfound on Time:  ");
            }
            return false;
        }

        /// <summary>
        /// Upserts each salary-detail row into dbo.{tableName} keyed on EmployeeCode plus BandCode.
        /// Each row gets one lookup and one write with no transaction, and a failing row is logged
        /// and skipped.
        /// </summary>
        private static void SyncXSalary(List<XSalaryDetails> itemList, IDbConnection db, string tableName)
        {
            foreach (var s in itemList)
            {
                try
                {
                    // Counts rows with the same employee and band. With no primary key there may
                    // be several, and then the UPDATE below rewrites every one of them.
                    var Cnt = db.Query<int>($@"SELECT  EmployeeCode from dbo.{tableName} where EmployeeCode=@code and BandCode=@BandCode" , new { code = s.EmployeeCode,BandCode=s.BandCode }).ToList().Count();
                    if (Cnt > 0)
                    {
                        // Every stored column except the two key columns and SerialAuto is
                        // overwritten with the source values, so the matched destination row ends
                        // up equal to the source row field for field.
                        string sql = $@"Update dbo.{tableName}  set 	Amount=@Amount,	CurrencyCode=@CurrencyCode,	CurrencyAmount=@CurrencyAmount,	AmountAcc=@AmountAcc,	CurrencyAmountAcc=@CurrencyAmountAcc,	TempChangeValue=@TempChangeValue ,	ArabicAmount=@ArabicAmount,	CalculateNumber=@CalculateNumber ,	EnglishAmount=@EnglishAmount,		SpecialCostCenter=@SpecialCostCenter,	StartDate=@StartDate ,	StartDateHijri=@StartDateHijri,	EndDate=@EndDate,	EndDateHijri=@EndDateHijri ,	RecordAddBy=@RecordAddBy,	RecordAddDate=@RecordAddDate ,	RecordLastChangeBy=@RecordLastChangeBy,	RecordChangeDate=@RecordChangeDate ,	MDT=@MDT   where EmployeeCode=@EmployeeCode and BandCode=@BandCode";
                        db.Execute(sql, s);
                    }
                    else
                    {
                        // SerialAuto is left out because it is an IDENTITY column that SQL Server
                        // assigns, so destination SerialAuto values need not match the source
                        // ones.
                        string sql = $@"INSERT INTO dbo.{tableName}  (EmployeeCode,	BandCode,	Amount,	CurrencyCode,	CurrencyAmount,	AmountAcc,	CurrencyAmountAcc,	TempChangeValue ,	ArabicAmount,	CalculateNumber ,	EnglishAmount,		SpecialCostCenter,	StartDate ,	StartDateHijri,	EndDate,	EndDateHijri ,	RecordAddBy,	RecordAddDate ,	RecordLastChangeBy,	RecordChangeDate ,	MDT ) VALUES(@EmployeeCode,	@BandCode,	@Amount,	@CurrencyCode,	@CurrencyAmount,	@AmountAcc,	@CurrencyAmountAcc,	@TempChangeValue ,	@ArabicAmount,	@CalculateNumber ,	@EnglishAmount ,	@SpecialCostCenter,	@StartDate ,	@StartDateHijri,	@EndDate,	@EndDateHijri ,	@RecordAddBy,	@RecordAddDate ,	@RecordLastChangeBy,	@RecordChangeDate ,	@MDT )";
                        db.Execute(sql, s);
                    }
                }
                catch (Exception ex)
                {
                    // The label names this method so the log shows which sync failed, and the loop
                    // then goes on to the next row.
                    CreateErrorFileAndWritErro(ex, " In SyncXSalary List on Time:  ");


                }
            }

        }
        /// <summary>
        /// Copies one monthly employee snapshot table using the same period rule and steps as
        /// X_SalaryTransfer, but with Employee rows and the X_Employees table prefix.
        /// </summary>
        public void X_EmployeeTransfer(int year, int month, int day, DateTime workdate)
        {
            int strtday = GetDestinationStratDay();

            int newMonth = month;
            int newyear = year;

            // Works the same as the salary transfer: a day on or after the start day moves to the
            // next month, and month 12 wraps to month 1 of year + 1.
            if (day >= strtday)
            {
                newMonth = month == 12 ? 1 : month + 1;
                newyear = month == 12 ? year + 1 : year;

            }

            // Example: year Y and month 6 give X_Employees, then Y, then 06, and this name serves
            // as both source and destination table.
            string SourceTable = "X_Employees" + newyear.ToString() + newMonth.ToString("00");

            // False ends the run before any source read.
            if (!CheckXEmployeefound(SourceTable))
                return;


            List<Employee> employees = new List<Employee>();
            try
            {

                using (IDbConnection dbModelCon = new SqlConnection(SourceConnection))
                {
                    // Columns are matched to Employee properties by name, so any column the
                    // Employee type lacks is not carried to the destination.
                    employees = dbModelCon.Query<Employee>("SELECT * FROM dbo." + SourceTable).ToList();


                }
            }
            catch (SqlException SQLEx)
            {
                // A missing source table ends the run after the destination table may already have
                // been created. Other SqlExceptions are logged and leave an empty list.
                if (SQLEx.Message.Contains("Invalid object name") || SQLEx.Number == 208)
                {
                    return;
                }
                CreateErrorFileAndWritErro(SQLEx, " In X_EmployeeTransfer on Time:  ");

            }

            using (IDbConnection dbModelCon = new SqlConnection(DestinationConnection))
            {

                // SyncXEmployee receives the destination connection and the same table name that
                // was read on the source side.
                SyncXEmployee(employees, dbModelCon, SourceTable);

            }


        }



        /// <summary>
        /// Probes the employee snapshot table's EmployeeCode column and creates the table when SQL
        /// Server reports it missing, with the same true/false contract as the other Check methods.
        /// </summary>
        private bool CheckXEmployeefound(string tableName)
        {

            try
            {
                using (IDbConnection dbModelCon = new SqlConnection(DestinationConnection))
                {
                    dbModelCon.Query<int>($@"SELECT  EmployeeCode  from {tableName}").ToList();


                    return true;
                }
            }
            catch (SqlException SQLEx)
            {
                if (SQLEx.Message.Contains("Invalid object name") || SQLEx.Number == 208)
                {
                    // if the table is not found create it and continue 
                    using (IDbConnection dbModelCon = new SqlConnection(DestinationConnection))
                    {

                        // Unlike the attendance table, this one has no primary key or identity
                        // column, and EmployeeCode is its only NOT NULL column.
                        dbModelCon.Execute($@" create table {tableName}(
	[EmployeeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Sex] [bit] NULL,
	[BirthDate] [datetime] NULL,
	[BirthCityCode] [int] NULL,
	[BirthDestination] [nvarchar](30) NULL,
	[BirthDestinationArabic] [nvarchar](30) NULL,
	[LocationCode] [tinyint] NULL,
	[DivisionCode] [nvarchar](20) NULL,
	[DepartmentCode] [nvarchar](20) NULL,
	[SectionCode] [nvarchar](20) NULL,
	[PositionCode] [nvarchar](30) NULL,
	[LevelCode] [tinyint] NULL,
	[LokerNumber] [float] NULL,
	[IDTypeCode] [tinyint] NULL,
	[IdIssueFrom] [nvarchar](255) NULL,
	[IdIssueFromArabic] [nvarchar](255) NULL,
	[IdNumber] [nvarchar](20) NULL,
	[IDpolice_station] [nvarchar](50) NULL,
	[IdCityCode] [int] NULL,
	[IdIssueDate] [datetime] NULL,
	[IdExpireDate] [datetime] NULL,
	[Blood] [nvarchar](2) NULL,
	[Children_Number] [tinyint] NULL,
	[ContractCode] [tinyint] NULL,
	[HiringDate] [datetime] NULL,
	[ContractDate] [datetime] NULL,
	[ContractExpireDate] [datetime] NULL,
	[ProbationDate] [datetime] NULL,
	[ExperienceDate] [datetime] NULL,
	[NextWageReviewDate] [datetime] NULL,
	[LastWage] [datetime] NULL,
	[ChainDate] [datetime] NULL,
	[InsuranceCode] [tinyint] NULL,
	[InsuranceNumber] [float] NULL,
	[ReligionCode] [tinyint] NULL,
	[NationalityCode] [tinyint] NULL,
	[TotalSalary] [float] NULL,
	[MaritalCode] [tinyint] NULL,
	[RestaurantCode] [tinyint] NULL,
	[GeneralTypeCode] [tinyint] NULL,
	[CurrencyCode] [tinyint] NULL,
	[TempValue] [float] NULL,
	[SickOld] [float] NULL,
	[New] [bit] NULL,
	[ResignationCode] [tinyint] NULL,
	[ResignationDate] [datetime] NULL,
	[Hirable] [bit] NULL,
	[ResignationComment] [nvarchar](255) NULL,
	[BankCode] [tinyint] NULL,
	[BankAccountNumber] [nvarchar](100) NULL,	
	[Active] [tinyint] NULL,
	[GuestCode] [tinyint] NULL,
	[CityCode] [int] NULL,
	[EngFullAddress] [nvarchar](200) NULL,
	[ArabicFullAddress] [nvarchar](200) NULL,
	[OldFullAddress] [nvarchar](255) NULL,
	[Area] [nvarchar](50) NULL,
	[Police_Station] [nvarchar](50) NULL,
	[EngArea] [nvarchar](50) NULL,
	[EngPolice_Station] [nvarchar](50) NULL,
	[Minimum12] [float] NULL,
	[FixedServeCharge] [float] NULL,
	[MotherName] [nvarchar](50) NULL,
	[Telephone] [nvarchar](30) NULL,
	[Mobile] [nvarchar](50) NULL,
	[EMail] [nvarchar](100) NULL,
	[CurrPercent] [float] NULL,
	[Hidden] [bit] NULL,
	[Transfer] [bit] NULL,
	[VacationCalcCode] [tinyint] NULL,
	[DayRate] [float] NULL,
	[WorkHoures] [float] NULL,
	[AccountCode] [nvarchar](15) NULL,
	[CostCenter] [nvarchar](10) NULL,
	[AccountHours] [nvarchar](15) NULL,
	[OldSalary] [float] NULL,
	[RoomNumber] [nvarchar](50) NULL,
	[RetestMedical] [bit] NULL,
	[Liveinsurance] [float] NULL,
	[BasicSalary] [float] NULL,	
	[ServiceFixedFactor] [float] NULL,
	[StopPayment] [bit] NULL,
	[NotApplicableToHolidayAllowance] [bit] NULL,
	[TaskForce] [bit] NULL,
	[ExSalary] [float] NULL,
	[Security] [tinyint] NULL,
	[ColleagueBox] [bit] NULL,
	[StopSalaryReason] [nvarchar](30) NULL,
	[NotApplicableToTransportationAllowance] [bit] NULL,
	[StopSalary] [bit] NULL,
	[ResignationPostingDate] [datetime] NULL,
	[OutofattendanceMachine] [bit] NULL,	
	[StopServiceCharge] [bit] NULL,
	[PensionCode] [int] NULL,
	[GrossUpCode] [tinyint] NULL,
	[StopPaymentThisMonthOnly] [bit] NULL,
	[SpecialID] [nvarchar](255) NULL,
	[TimeRuleCode] [int] NULL,
	[EmployeeType] [tinyint] NULL,
	[BirthDateHijri] [nvarchar](10) NULL,
	[ContractDateHijri] [nvarchar](10) NULL,
	[ContractExpireDateHijri] [nvarchar](10) NULL,
	[HiringDateHijri] [nvarchar](10) NULL,
	[ProbationDateHijri] [nvarchar](10) NULL,
	[ExperienceDateHijri] [nvarchar](10) NULL,
	[LastWageHijri] [nvarchar](10) NULL,
	[InsureDateHijri] [nvarchar](10) NULL,
	[ResignationDateHijri] [nvarchar](10) NULL,
	[ResignationPostingDateHijri] [nvarchar](10) NULL,
	[TaxTypeCode] [int] NULL,
	[HRStatusCode] [int] NULL,
	[PayStatusCode] [int] NULL,
	[KeepHimActiveForOneMonth] [bit] NULL,
	[PostingRecordDate] [datetime] NULL,
	[LastMyoffsetBoll] [float] NULL,
	[EmployeeGradeCode] [int] NULL,
	[ProjectCode] [int] NULL,
	[GroupACode] [int] NULL,
	[GroupBCode] [int] NULL,
	[GroupCCode] [int] NULL,
	[GroupDCode] [int] NULL,
	[LocationDate] [datetime] NULL,
	[LocationDateHijri] [nvarchar](10) NULL,
	[MDT] [datetime] NULL
) ON [PRIMARY]");
                    }
                    return true;

                }
                CreateErrorFileAndWritErro(SQLEx, " In CheckXEmployeefound on Time:  ");
            }
            // False signals that the destination table could not be confirmed, and
            // X_EmployeeTransfer then returns without reading the source.
            return false;
        }

    }
}
