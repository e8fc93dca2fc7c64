/*
 * Moves payroll and workflow data between two SQL Server databases: the workflow database reached
 * through DestinationConnection and the payroll database reached through SourceConnection.
 * TimeSheetRequestPost reads approved, uncancelled type-55 workflow requests and writes each one
 * into a payroll table as a fixed, web or ordinary transaction, one TransactionScope per request.
 * The approval steps go the other way: each takes the latest HRApprovalDate already stored in the
 * workflow database, reads payroll decisions from that day on, and copies them onto the matching
 * workflow rows. RequstApproval and PaySlip build _destinationEntities and _sourceEntities before
 * running their steps and call Dispose after them, and the approval steps read
 * _destinationEntities, so they rely on that setup. BankTransfer inserts or updates bank rows
 * changed since getDate.
 */
using BLL.TransferData.WorkFlow;
using Dapper;
using DAL.DestinationTransfer;
using DAL.TransferData;
using Models.Admin;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;

namespace BLL.TransferData
{
    public partial class TransferBasicDataRepositry : BaseRepository
    {
        /// <summary>
        /// There are two levels of error handling. The outer catch logs a failure to read the
        /// workflow requests or to open the payroll connection, and then nothing is posted. The
        /// inner catch logs a failure on one request and moves on to the next.
        /// </summary>
        void TimeSheetRequestPost()
        {
            try
            {
                List<MonthlyEffectsRequest> getMonthlyEffectsRequests;
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    // IsFixed is aliased to IsFixedType so that Dapper maps it onto the model's
                    // IsFixedType property. Period and PYear are not among the selected columns,
                    // so they keep whatever values the model gives them on construction.
                    getMonthlyEffectsRequests = db.Query<MonthlyEffectsRequest>("SELECT WF_TimeSheetRequestDetail.MasterRequestCode,EmployeeCode,RequestDate ,RequestDateHijri,BandCode,CalculatedByCode,Amount,IsFixed as IsFixedType,ClosingNumber,CurrencyCode  FROM dbo.WF_MasterRequests inner join WF_TimeSheetRequestDetail on WF_TimeSheetRequestDetail.MasterRequestCode=WF_MasterRequests.MasterRequestCode  where  DepartmentApproval=1   and  (Canceled is null or Canceled=0) and CancelRequestNumber is null and WF_MasterRequests.RequestTypeCode=55  ").ToList();
                }
                using (IDbConnection dbsource = new SqlConnection(SourceConnection))
                {
                    foreach (var getMonthlyEffectsRequest in getMonthlyEffectsRequests)
                    {
                        try
                        {
                            getMonthlyEffectsRequest.MDT = DateTime.Now;
                            // The duplicate lookup, the serial lookup and the insert for one
                            // request all run inside this scope. Leaving the block without
                            // reaching Complete, for example because of an exception, rolls back
                            // the work enlisted in it.
                            using (TransactionScope trans = new TransactionScope(TransactionScopeOption.Required))
                            {

                                // The start day is a day of the month. Requests dated on or after
                                // it are booked to the following payroll month.
                                int stratDay = GetDestinationStratDay();
                                var effectDate = getMonthlyEffectsRequest.RequestDate;
                                // A period is derived only when none is set. For example, with
                                // start day 20, a request on day 25 of month 3 gets Period 4. A
                                // request on day 10 of month 3 gets Period 3. A request on day 25
                                // of month 12 rolls over through AddMonths to Period 1 of the next
                                // year.
                                if (getMonthlyEffectsRequest.Period == 0)
                                {
                                    if (effectDate.Day >= stratDay)
                                    {
                                        effectDate = effectDate.AddMonths(1);
                                        getMonthlyEffectsRequest.Period = (byte)effectDate.Month;
                                        getMonthlyEffectsRequest.PYear = (short)effectDate.Year;
                                    }
                                    else
                                    {
                                        getMonthlyEffectsRequest.Period = (byte)effectDate.Month;
                                        getMonthlyEffectsRequest.PYear = (short)effectDate.Year;
                                    }

                                }
                                // WebLinkSerial holds the workflow master request code, and the
                                // duplicate checks below use it. PayWay is the calculation code
                                // narrowed to a byte. The comment text embeds RequestDate in its
                                // default string form.
                                var transactions = new Transactions
                                {
                                    PYear = getMonthlyEffectsRequest.PYear,
                                    Period = getMonthlyEffectsRequest.Period,
                                    TransactionDate = getMonthlyEffectsRequest.RequestDate,
                                    EmployeeCode = getMonthlyEffectsRequest.EmployeeCode,
                                    BandCode = getMonthlyEffectsRequest.BandCode,
                                    SpecialCostCenter = getMonthlyEffectsRequest.CostCenter,
                                    CalculateType = getMonthlyEffectsRequest.CalculatedByCode,
                                    PayWay = (byte)getMonthlyEffectsRequest.CalculatedByCode,
                                    WebLinkSerial = getMonthlyEffectsRequest.MasterRequestCode,
                                    Comment = "This Amount For :" + getMonthlyEffectsRequest.RequestDate,
                                    AddBy = "Web TimeSheet Request",
                                    MDT = DateTime.Now,
                                    CalculateNumber = getMonthlyEffectsRequest.ClosingNumber,
                                    CurrencyCode = getMonthlyEffectsRequest.CurrencyCode

                                };
                                // When CurrencyCode is not 0, the value goes only to
                                // CurrencyAmount and Amount is left unset. When CurrencyCode is 0,
                                // the value goes to Amount.
                                if (getMonthlyEffectsRequest.CurrencyCode != 0)
                                    transactions.CurrencyAmount = (double)getMonthlyEffectsRequest.Amount;
                                else
                                    transactions.Amount = (double)getMonthlyEffectsRequest.Amount;
                                // A fixed transaction is keyed only by employee and band, not by
                                // period or request. If a row already exists for that pair,
                                // nothing is written, and the existing row is not updated.
                                if (getMonthlyEffectsRequest.IsFixedType)
                                {
                                    var transactionsId = dbsource.Query<int>("SELECT  Serial from dbo.FixedTransaction  where BandCode=@BandCode  and EmployeeCode=@EmployeeCode ", new { BandCode = getMonthlyEffectsRequest.BandCode, EmployeeCode = getMonthlyEffectsRequest.EmployeeCode }).Count();
                                    if (transactionsId == 0)
                                    {
                                        // The new serial is the table's current maximum plus one.
                                        // On an empty table ISNULL returns 0, so the first serial
                                        // is 1.
                                        var newid = dbsource.Query<int>("SELECT  isnull(Max(Serial),0) from dbo.FixedTransaction ").FirstOrDefault();
                                        transactions.Serial = newid + 1;
                                        string strInsert = "INSERT INTO dbo.FixedTransaction           (Serial,EmployeeCode,Amount,BandCode,PayWay,Comment,AddBy,CalculateType,SpecialCostCenter,MDT,CurrencyCode) VALUES(@Serial,@EmployeeCode,@Amount,@BandCode,@PayWay,@Comment,@AddBy,@CalculateType,@SpecialCostCenter,@MDT,@CurrencyCode)";
                                        dbsource.Execute(strInsert, transactions);
                                    }
                                }
                                else
                                {
                                    // IsWebTransaction decides which table receives the non-fixed
                                    // transaction: WebTransactions or Transactions.
                                    if (IsWebTransaction)
                                    {
                                        // Amount is still null here when the request carried a
                                        // currency amount. It is set to 0 before the
                                        // WebTransactions insert.
                                        if (transactions.Amount == null)
                                            transactions.Amount = 0;
                                        // A request counts as already posted when a row has the
                                        // same workflow request code, transaction date, employee
                                        // and band. This lets the method run again over the same
                                        // approved requests without writing them twice.
                                        var transactionsId = dbsource.Query<int>("SELECT  Serial from dbo.WebTransactions  where WebLinkSerial=@requestId and TransactionDate=@TransactionDate and EmployeeCode=@EmployeeCode and  BandCode=@BandCode", new
                                        {
                                            requestId = transactions.WebLinkSerial,
                                            TransactionDate = transactions.TransactionDate,
                                            EmployeeCode = getMonthlyEffectsRequest.EmployeeCode,
                                            BandCode = transactions.BandCode
                                        }).Count();
                                        if (transactionsId == 0)
                                        {
                                            var newid = dbsource.Query<int>("SELECT  isnull(Max(Serial),0) from dbo.WebTransactions ").FirstOrDefault();
                                            transactions.Serial = newid + 1;
                                            // LinkType is written as the literal 164. LinkSerial
                                            // comes from the Transactions object, which is not
                                            // assigned here.
                                            string strInsert = "INSERT INTO dbo.WebTransactions        (Serial,EmployeeCode,PYear,Period,Amount,BandCode,PayWay,LinkSerial,TransactionDate,Comment,AddBy,CalculateType,MDT,WebLinkSerial,SpecialCostCenter,CalculateNumber,LinkType,CurrencyCode,CurrencyAmount) VALUES(@Serial,@EmployeeCode,@PYear,@Period,@Amount,@BandCode,@PayWay,@LinkSerial,@TransactionDate,@Comment,@AddBy,@CalculateType,@MDT,@WebLinkSerial,@SpecialCostCenter,@CalculateNumber,164,@CurrencyCode,@CurrencyAmount)";
                                            dbsource.Execute(strInsert, transactions);
                                        }
                                    }
                                    else
                                    {
                                        // This uses the same duplicate key as the web branch, but
                                        // builds it from the request values directly. Unlike the
                                        // web branch, Amount is not defaulted to 0 here, so a
                                        // currency-based request passes a null Amount.
                                        var transactionsId = dbsource.Query<int>("SELECT  Serial from dbo.Transactions  where WebLinkSerial=@WebLinkSerial and TransactionDate=@TransactionDate and EmployeeCode=@EmployeeCode and  BandCode=@BandCode ", new { WebLinkSerial = getMonthlyEffectsRequest.MasterRequestCode, TransactionDate = getMonthlyEffectsRequest.RequestDate, EmployeeCode = getMonthlyEffectsRequest.EmployeeCode, BandCode = getMonthlyEffectsRequest.BandCode }).Count();
                                        if (transactionsId == 0)
                                        {
                                            var newid = dbsource.Query<int>("SELECT  isnull(Max(Serial),0) from dbo.Transactions ").FirstOrDefault();
                                            transactions.Serial = newid + 1;
                                            // LinkSerial is written as the literal 0.
                                            string strInsert = "INSERT INTO dbo.Transactions           (Serial,EmployeeCode,PYear,Period,Amount,BandCode,PayWay,WebLinkSerial,TransactionDate,Comment,AddBy,CalculateType,MDT,CalculateNumber,LinkSerial,CurrencyCode,CurrencyAmount) VALUES(@Serial,@EmployeeCode,@PYear,@Period,@Amount,@BandCode,@PayWay,@WebLinkSerial,@TransactionDate,@Comment,@AddBy,@CalculateType,@MDT,@CalculateNumber,0,@CurrencyCode,@CurrencyAmount)";
                                            dbsource.Execute(strInsert, transactions);
                                        }
                                    }
                                }
                                // The commit happens only after the insert, or after the decision
                                // that nothing needs writing.
                                trans.Complete();
                            }
                        }
                        catch (Exception e)
                        {
                            // The error is logged and the loop continues with the next request.
                            // That request's scope has already rolled back.
                            CreateErrorFileAndWritErro(e, " In MonthlyEffectsRequestRequestPost List on Time:  ");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CreateErrorFileAndWritErro(e, " In MonthlyEffectsRequestRequestPost on Time:  ");
            }
        }
        /// <summary>
        /// Sets IsSynced to 1 on the master request whose MasterRequestCode equals requestId. It
        /// opens its own connection, and an error is passed on to the caller.
        /// </summary>
        void UpdateSynced(int requestId)
        {
            using (IDbConnection dbDestination = new SqlConnection(DestinationConnection))
            {
                string strUpdate = "update  WF_MasterRequests set  IsSynced =1 where   MasterRequestCode=@requestId";
                dbDestination.Execute(strUpdate, new { requestId });

            }
        }
        /// <summary>
        /// Vacation approvals are copied before permission approvals. Each step catches and logs
        /// its own errors, so a failure in the first does not stop the second. Dispose then
        /// releases the contexts created here.
        /// </summary>
        public void RequstApproval()
        {
            _destinationEntities = new DestinationEntities(DestinationConnection);
            _sourceEntities = new SourceEntities(SourceConnection);
            RequestVacationApproval();
            RequestPermissionApproval();
            Dispose();
        }
        void RequestVacationApproval()
        {
            try
            {
                // Every HRApprovalDate is loaded into memory before Max is taken. When no date is
                // stored, the current time is used. The source query compares against date.Date,
                // so rows approved earlier on that same day are read and written again on each
                // run.
                var date = _destinationEntities.WF_VacationRequest.Select(s => s.HRApprovalDate).ToList().Max() ?? DateTime.Now;
                List<SourceVacationRequest> vacationRequests;
                using (IDbConnection dbsource = new SqlConnection(SourceConnection))
                {
                    // Only rows with a decision (Approved2 not 0) that have no CalcelLink are
                    // read.
                    vacationRequests = dbsource.Query<SourceVacationRequest>("SELECT Serial, Approved2, Approved2Date, Approved2Comment,Approved2DateHijri,FromDate,ToDate,EmployeeCode,VacationCode,MainType,UnitNumber FROM dbo.VacationRequest  where  Approved2!=0 and Approved2Date is not null and  Approved2Date>=@ApprovedDate and CalcelLink is null ", new { ApprovedDate = date.Date }).ToList();
                }
                // Each nullable source column is read with .Value, which throws when the column is
                // null. The whole list is built before any update, so one such row sends the
                // method to the catch and no vacation row is updated in that run.
                var wfVacationRequests = vacationRequests.Select(s => new WF_VacationRequest
                {
                    VacationRequestId = s.Serial,
                    HRApproval = s.Approved2.Value,
                    HRApprovalDate = s.Approved2Date,
                    HRApprovalComment = s.Approved2Comment,
                    HRApprovalDateHijri = s.Approved2DateHijri,
                    FromDate = s.FromDate.Value,
                    ToDate = s.ToDate.Value,
                    EmployeeId = s.EmployeeCode.Value,
                    VacationTypeId = s.VacationCode.Value,
                    MainType = s.MainType.Value,
                    UnitNumber = s.UnitNumber.Value,
                }).ToList();
                using (IDbConnection dbDestination = new SqlConnection(DestinationConnection))
                {
                    foreach (var wfVacationRequest in wfVacationRequests)
                    {
                        EmailTemplate employeeRequestNotificationTemplate = null;
                        // An HR decision of 2 is copied as a department decision of 2. Any other
                        // nonzero decision sets the department decision to 1.
                        if (wfVacationRequest.HRApproval == 2)
                        {
                            wfVacationRequest.DepartmentApproval = 2;
                        }
                        else
                        {
                            wfVacationRequest.DepartmentApproval = 1;
                        }
                        // Rows are matched on dates, employee, vacation type, main type and unit
                        // number, not on VacationRequestId. Every workflow row with those values
                        // is updated, and a source row with no match changes nothing.
                        string strUpdate = @"UPDATE WF_VacationRequest SET HRApproval = @HRApproval,HRApprovalDate = @HRApprovalDate,HRApprovalComment = @HRApprovalComment,HRApprovalDateHijri = @HRApprovalDateHijri,DepartmentApproval=@DepartmentApproval where FromDate=@FromDate and ToDate=@ToDate and EmployeeId=@EmployeeId and VacationTypeId=@VacationTypeId and MainType=@MainType and UnitNumber=@UnitNumber";
                        int res = dbDestination.Execute(strUpdate, wfVacationRequest);
                        if (res == 1)
                        {

                        }
                    }

                }
            }
            catch (Exception e)
            {
                CreateErrorFileAndWritErro(e, " In RequestVacationApproval on Time:  ");
            }
        }

        void RequestPermissionApproval()
        {
            try
            {
                // The lower date bound is chosen the same way as for vacations, from the latest
                // stored HRApprovalDate or the current time.
                var date = _destinationEntities.WF_PermissionRequest.Select(s => s.HRApprovalDate).ToList().Max() ?? DateTime.Now;
                List<TimePermissions> oTimePermissionsRequest;
                using (IDbConnection dbsource = new SqlConnection(SourceConnection))
                {
                    oTimePermissionsRequest = dbsource.Query<TimePermissions>("SELECT MySerial, Approved2, Approved2Date, Approved2Comment ,EmployeeCode, PermissionsDate, TimeFrom, TimeTo FROM dbo.TimePermissions  where  Approved2!=0 and Approved2Date is not null and  Approved2Date>=@ApprovedDate", new { ApprovedDate = date.Date }).ToList();
                }
                // TimeSpan.Parse throws on a null or badly formatted TimeFrom or TimeTo. As with
                // vacations, one bad row stops the whole batch before any update.
                var wfPermissionRequests = oTimePermissionsRequest.Select(s => new WF_PermissionRequest
                {
                    PermissionRequestId = s.MySerial,
                    HRApproval = s.Approved2.Value,
                    HRApprovalDate = s.Approved2Date,
                    HRApprovalComment = s.Approved2Comment,
                    EmployeeId = s.EmployeeCode.Value,
                    PermissionsDate = s.PermissionsDate.Value,
                    TimeFrom = TimeSpan.Parse(s.TimeFrom),
                    TimeTo = TimeSpan.Parse(s.TimeTo)

                }).ToList();
                using (IDbConnection dbDestination = new SqlConnection(DestinationConnection))
                {
                    foreach (var wfPermissionRequest in wfPermissionRequests)
                    {
                        if (wfPermissionRequest.HRApproval == 2)
                        {
                            wfPermissionRequest.DepartmentApproval = 2;
                        }
                        else
                        {
                            wfPermissionRequest.DepartmentApproval = 1;
                        }
                        // Rows are matched on employee, permission date and the two times, not on
                        // PermissionRequestId.
                        string strUpdate = @"UPDATE WF_PermissionRequest SET HRApproval = @HRApproval,HRApprovalDate = @HRApprovalDate,HRApprovalComment = @HRApprovalComment,DepartmentApproval=@DepartmentApproval where EmployeeId=@EmployeeId and PermissionsDate=@PermissionsDate and TimeFrom=@TimeFrom and TimeTo=@TimeTo";
                        dbDestination.Execute(strUpdate, wfPermissionRequest);

                    }

                }
            }
            catch (Exception e)
            {
                CreateErrorFileAndWritErro(e, " In RequestPermissionApproval on Time:  ");
            }
        }

        /// <summary>
        /// This follows the same pattern as the vacation and permission steps, but it reads only
        /// the decision columns.
        /// </summary>
        void RequestOverTimeApproval()
        {
            try
            {
                var date = _destinationEntities.WF_OverTimeRequest.Select(s => s.HRApprovalDate).ToList().Max() ?? DateTime.Now;
                List<OverTimeRequest> oOverTimeRequest;
                using (IDbConnection dbsource = new SqlConnection(SourceConnection))
                {
                    // Only payroll overtime rows with a decision (Approved2 not 0) are read.
                    oOverTimeRequest = dbsource.Query<OverTimeRequest>("SELECT Serial, Approved2, Approved2Date, Approved2Comment FROM dbo.OverTimeRequests  where  Approved2!=0 and Approved2Date is not null and  Approved2Date>=@ApprovedDate", new { ApprovedDate = date.Date }).ToList();
                }
                var wfOverTimeRequests = oOverTimeRequest.Select(s => new WF_OverTimeRequest
                {
                    OverTimeRequestId = s.Serial,
                    HRApproval = s.Approved2.Value,
                    HRApprovalDate = s.Approved2Date,
                    HRApprovalComment = s.Approved2Comment

                }).ToList();
                using (IDbConnection dbDestination = new SqlConnection(DestinationConnection))
                {
                    foreach (var wfOverTimeRequest in wfOverTimeRequests)
                    {
                        if (wfOverTimeRequest.HRApproval == 2)
                        {
                            wfOverTimeRequest.DepartmentApproval = 2;
                        }
                        else
                        {
                            wfOverTimeRequest.DepartmentApproval = 1;
                        }
                        // Unlike the vacation and permission updates, the match here is on the
                        // request id. OverTimeRequestId is taken from the source Serial.
                        string strUpdate = @"UPDATE WF_OverTimeRequest SET HRApproval = @HRApproval,HRApprovalDate = @HRApprovalDate,HRApprovalComment = @HRApprovalComment,DepartmentApproval=@DepartmentApproval where OverTimeRequestId=@OverTimeRequestId";
                        dbDestination.Execute(strUpdate, wfOverTimeRequest);

                    }

                }
            }
            catch (Exception e)
            {
                CreateErrorFileAndWritErro(e, " In RequestOverTimeApproval on Time:  ");
            }
        }
        /// <summary>
        /// salaryDate is passed to the two result transfers. ResultNetExtensionTransfer takes no
        /// date. The contexts are rebuilt for each call and released by Dispose at the end.
        /// </summary>
        public void PaySlip(DateTime salaryDate)
        {

            _destinationEntities = new DestinationEntities(DestinationConnection);
            _sourceEntities = new SourceEntities(SourceConnection);
            ResultNetTransfer(salaryDate);
            ResultsTransfer(salaryDate);
            ResultNetExtensionTransfer();
            Dispose();
        }

        /// <summary>
        /// Bank rows whose MDT is on or after the day of getDate are copied into the workflow
        /// database. A row is updated when its BankCode already exists there and inserted
        /// otherwise. There is no error handling here, so exceptions reach the caller.
        /// </summary>
        void BankTransfer()
        {
            List<Bank> getBanks;
            using (IDbConnection dbsource = new SqlConnection(SourceConnection))
            {
                getBanks = dbsource.Query<Bank>("SELECT  BankCode ,Name  ,Arabic_Name,BankNet,StringNet,AccountNumber,CompanyCode,CurrencyCode,Stop,NetSalariesAccount  from Banks where MDT>=@mdt", new { mdt = getDate.Date }).ToList();
            }
            using (IDbConnection dbDestination = new SqlConnection(DestinationConnection))
            {

                foreach (var getBank in getBanks)
                {
                    // Only the number of matching rows is used. Any count above 0 takes the update
                    // path.
                    var banksId = dbDestination.Query<int>("SELECT  BankCode from dbo.Banks where BankCode=@code", new { code = getBank.BankCode }).Count();
                    if (banksId > 0)
                    {
                        string strUpdate = @"Update dbo.Banks  set Name= @Name ,Arabic_Name=@Arabic_Name ,BankNet=@BankNet,StringNet=@StringNet,AccountNumber=@AccountNumber,CompanyCode=@CompanyCode,CurrencyCode=@CurrencyCode,Stop=@Stop,NetSalariesAccount=@NetSalariesAccount  where BankCode=@BankCode";
                        dbDestination.Execute(strUpdate, getBank);
                    }
                    else
                    {

                        // BankCode is an identity column in the destination table. Identity insert
                        // is switched on and off within the same batch so that the source BankCode
                        // is kept as the key, which lets later runs find the row and update it.
                        string strInsert = "SET IDENTITY_INSERT [dbo].[Banks] ON " +
                        "INSERT INTO dbo.Banks  (BankCode ,Name ,Arabic_Name,BankNet,StringNet,AccountNumber,CompanyCode,CurrencyCode,Stop,NetSalariesAccount ) VALUES(@BankCode, @Name, @Arabic_Name,@BankNet,@StringNet,@AccountNumber,@CompanyCode,@CurrencyCode,@Stop,@NetSalariesAccount ) " +
                        "SET IDENTITY_INSERT [dbo].[Banks] OFF";
                        dbDestination.Execute(strInsert, getBank);
                    }
                }
            }
        }
    }
}
