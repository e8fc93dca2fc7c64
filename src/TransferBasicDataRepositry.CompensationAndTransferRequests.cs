/*
 * Posts approved self-service requests into payroll and personnel tables. A
 * compensation-for-a-rest-day request becomes a vacation special balance row, a money transaction
 * or an overtime transaction. A transfer request becomes a Promotions row plus an update of the
 * employee's organisational placement. Each writer takes the table's current maximum Serial plus
 * one and checks for a row already keyed on the request before inserting, so running the same
 * request again adds nothing. IsWebTransaction picks between the WebTransactions and Transactions
 * tables, while band numbers, calculation numbers and config values are read through separate
 * connections on DestinationConnection.
 */
using BLL.TransferData.WorkFlow;
using Dapper;
using Models.Admin;
using Models.TransferData;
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
        /// Credits the request's final compensation days to the employee as a special vacation
        /// balance row. The serial read and the duplicate check both use the caller's connection.
        /// </summary>
        private void HandleBalanceMode(IDbConnection db, WF_CompensationRequestForADayOfRest item)
        {
            // ISNULL turns an empty table into 0, so the first row gets Serial 1; with an existing
            // maximum of 57 the new row gets 58.
            int serial = db
                        .Query<int>(@"SELECT  isnull(Max(Serial),0) from dbo.VacationSpecialBalance ").FirstOrDefault();
            // Effect code 2, collect code 4 and request type 162 are fixed here, and together with
            // WebRequestId they form the key that the duplicate check below matches on.
            VacationSpecialBalance vacationSpecialBalance = new VacationSpecialBalance
            {
                Serial = serial + 1,
                EmployeeCode = item.EmployeeCode,
                VacationEffectCode = 2,
                Balance = item.FinalCompensationDayAfterFactor,
                PYear = item.PYear,
                Period = item.Period,
                SpecialDate = item.RequestDate,
                WebRequestId = item.CompensationRequestForADayOfRestId,
                VacationCollectCode = 4,
                Reason = "This Day Is Four Balance :" + item.RequestDate.ToString(),
                AddBy = "Web Request",
                MDT = DateTime.Now,
                WebRequestType = 162
            };
            // Count() over the returned serials gives the number of rows already posted for this
            // request with the same collect, type and effect codes.
            int count = db
                        .Query<int>(@"SELECT  Serial from dbo.VacationSpecialBalance where WebRequestId=@requestId and VacationCollectCode=@vactionCollectcode and WebRequestType=@WebRequestType and VacationEffectCode=@VacationEffectCode ", new { requestId = vacationSpecialBalance.WebRequestId, vactionCollectcode = vacationSpecialBalance.VacationCollectCode, WebRequestType = vacationSpecialBalance.WebRequestType, VacationEffectCode = vacationSpecialBalance.VacationEffectCode }).Count();
            // Only a first posting is inserted; on a repeat the table is left unchanged and the
            // computed serial goes unused.
            if (count == 0)
            {
                // TType is written as the literal 24 rather than taken from the object; every
                // other value binds by name to a vacationSpecialBalance property.
                string sqlcmdtrans = "INSERT INTO dbo.VacationSpecialBalance           (Serial,EmployeeCode,PYear,Period,Balance,VacationCollectCode,VacationEffectCode,SpecialDate,TType,Reason,AddBy,MDT,WebRequestType,WebRequestId) VALUES(@Serial,@EmployeeCode,@PYear,@Period,@Balance,@VacationCollectCode,@VacationEffectCode,@SpecialDate,24,@Reason,@AddBy,@MDT,@WebRequestType,@WebRequestId)";

                db.Execute(sqlcmdtrans, vacationSpecialBalance);

            }
        }
        /// <summary>
        /// Posts the compensation as a money transaction. The serial is read from the same table
        /// the row is later inserted into, so both IsWebTransaction branches must stay aligned.
        /// </summary>
        private void HandleMoneyMode(IDbConnection db, WF_CompensationRequestForADayOfRest item)
        {
            int serial = 0;
            if (IsWebTransaction)
            {
                 serial =db
                        .Query<int>(@"SELECT  isnull(Max(Serial),0) from dbo.WebTransactions ").FirstOrDefault();
            }
            else
            {
                serial = db
                        .Query<int>(@"SELECT  isnull(Max(Serial),0) from dbo.Transactions ").FirstOrDefault();
            }
            // FactorTypeCode feeds both CalculateType and PayWay, and the request id goes into
            // WebLinkSerial, which the duplicate checks below use as the request key.
            Transactions Transaction = new Transactions
            {
                Serial = serial + 1,
                PYear = item.PYear,
                Period = item.Period,
                TransactionDate = item.RequestDate,
                EmployeeCode = item.EmployeeCode,
                Amount = item.FinalCompensationDayAfterFactor,
                CalculateType = item.FactorTypeCode,
                PayWay = item.FactorTypeCode,
                WebLinkSerial = item.CompensationRequestForADayOfRestId,
                Comment = "This Amount For :" + item.RequestDate.ToString(),
                AddBy = "Web Request",
                MDT = DateTime.Now,
                SpecialCostCenter = item.CostCenter
            };


            // BandCode and CalculateNumber come from the allowance type's configuration on
            // DestinationConnection, not from db. If no type row matches, FirstOrDefault yields 0
            // for both and the row is posted with band 0.
            using (IDbConnection connectionSystem = new SqlConnection(DestinationConnection))
            {
                Transaction.BandCode = connectionSystem
                        .Query<int>(@"SELECT  ItemNumber from dbo.WF_CompensationAllowanceTypes where CompensationAllowanceTypeCode=@CompensationAllowanceTypeCode", new { CompensationAllowanceTypeCode = item.CompensationAllowanceTypeCode }).FirstOrDefault();

                // A second query on the same type code; a missing row leaves CalculateNumber at
                // the default of its type.
                Transaction.CalculateNumber = connectionSystem
                        .Query<byte>(@"SELECT  CalculationNumber from dbo.WF_CompensationAllowanceTypes where CompensationAllowanceTypeCode=@CompensationAllowanceTypeCode", new { CompensationAllowanceTypeCode = item.CompensationAllowanceTypeCode }).FirstOrDefault();
            }
            if (IsWebTransaction)
            {
                // A row counts as a duplicate only when request id, transaction date, employee and
                // band all match, so the same request under another band is still posted.
                int count = db
                        .Query<int>(@"SELECT  Serial from dbo.WebTransactions  where WebLinkSerial=@requestId and TransactionDate=@TransactionDate and EmployeeCode=@EmployeeCode and  BandCode=@BandCode", new { requestId = Transaction.WebLinkSerial, TransactionDate = Transaction.TransactionDate, item.EmployeeCode, Transaction.BandCode })
                        .Count();
                if (count == 0)
                {
                    // LinkType is written as the literal 162, the same request-type number
                    // HandleBalanceMode stores in WebRequestType.
                    string sqlcmdtrans = "INSERT INTO dbo.WebTransactions        (Serial,EmployeeCode,PYear,Period,Amount,BandCode,PayWay,LinkSerial,TransactionDate,Comment,AddBy,CalculateType,MDT,WebLinkSerial,SpecialCostCenter,CalculateNumber,LinkType) VALUES(@Serial,@EmployeeCode,@PYear,@Period,@Amount,@BandCode,@PayWay,@LinkSerial,@TransactionDate,@Comment,@AddBy,@CalculateType,@MDT,@WebLinkSerial,@SpecialCostCenter,@CalculateNumber,162)";

                    db.Execute(sqlcmdtrans, Transaction);

                }
            }
            else
            {
                // Same duplicate key as the web branch; item.RequestDate is the value already
                // copied into Transaction.TransactionDate.
                int count = db
                        .Query<int>(@"SELECT  Serial from dbo.Transactions where WebLinkSerial=@requestId and TransactionDate=@TransactionDate and EmployeeCode=@EmployeeCode and BandCode=@BandCode", new { requestId = Transaction.WebLinkSerial, TransactionDate = item.RequestDate, item.EmployeeCode, Transaction.BandCode })
                        .Count();
                if (count == 0)
                {
                    // Unlike the web insert, LinkSerial is written as the literal 0 here and no
                    // LinkType column is set.
                    string sqlcmdtrans = "INSERT INTO dbo.Transactions           (Serial,EmployeeCode,PYear,Period,Amount,BandCode,PayWay,WebLinkSerial,TransactionDate,Comment,AddBy,CalculateType,MDT,SpecialCostCenter,LinkSerial,CalculateNumber) VALUES(@Serial,@EmployeeCode,@PYear,@Period,@Amount,@BandCode,@PayWay,@WebLinkSerial,@TransactionDate,@Comment,@AddBy,@CalculateType,@MDT,@SpecialCostCenter,0,@CalculateNumber)";

                    db.Execute(sqlcmdtrans, Transaction);
                }
            }
        }
        /// <summary>
        /// Posts the compensation as an overtime transaction. It follows the steps of
        /// HandleMoneyMode but takes the band from OverTimeBandCode and looks up no calculation
        /// number.
        /// </summary>
        private void HandleOverTime(IDbConnection db, WF_CompensationRequestForADayOfRest item)
        {
            int serial = 0;
            if (IsWebTransaction)
            {
                serial = db
                       .Query<int>(@"SELECT  isnull(Max(Serial),0) from dbo.WebTransactions ").FirstOrDefault();
            }
            else
            {
                serial = db
                        .Query<int>(@"SELECT  isnull(Max(Serial),0) from dbo.Transactions ").FirstOrDefault();
            }
            Transactions Transaction = new Transactions
            {
                Serial = serial + 1,
                PYear = item.PYear,
                Period = item.Period,
                TransactionDate = item.RequestDate,
                EmployeeCode = item.EmployeeCode,
                Amount = item.FinalCompensationDayAfterFactor,
                CalculateType = item.FactorTypeCode,
                PayWay = item.FactorTypeCode,
                WebLinkSerial = item.CompensationRequestForADayOfRestId,
                Comment = "This OverTime For :" + item.RequestDate.ToString(),
                AddBy = "Web Request",
                MDT = DateTime.Now,
                SpecialCostCenter = item.CostCenter
            };
            using (IDbConnection connectionSystem = new SqlConnection(DestinationConnection))
            {
                // Because BandCode is part of the duplicate key, an overtime posting and a money
                // posting of the same request are told apart whenever the type's two band columns
                // differ.
                Transaction.BandCode = connectionSystem
                           .Query<int>(@"SELECT  OverTimeBandCode from dbo.WF_CompensationAllowanceTypes where CompensationAllowanceTypeCode=@CompensationAllowanceTypeCode", new { CompensationAllowanceTypeCode = item.CompensationAllowanceTypeCode }).FirstOrDefault();
            }
            if (IsWebTransaction)
            {
                int count = db
                       .Query<int>(@"SELECT  Serial from dbo.WebTransactions  where WebLinkSerial=@requestId and TransactionDate=@TransactionDate and EmployeeCode=@EmployeeCode and  BandCode=@BandCode", new { requestId = Transaction.WebLinkSerial, TransactionDate = Transaction.TransactionDate, item.EmployeeCode, Transaction.BandCode })
                       .Count();
                if (count == 0)
                {
                    // The web insert still binds @CalculateNumber, which this method does not
                    // assign.
                    string sqlcmdtrans = "INSERT INTO dbo.WebTransactions        (Serial,EmployeeCode,PYear,Period,Amount,BandCode,PayWay,LinkSerial,TransactionDate,Comment,AddBy,CalculateType,MDT,WebLinkSerial,SpecialCostCenter,CalculateNumber,LinkType) VALUES(@Serial,@EmployeeCode,@PYear,@Period,@Amount,@BandCode,@PayWay,@LinkSerial,@TransactionDate,@Comment,@AddBy,@CalculateType,@MDT,@WebLinkSerial,@SpecialCostCenter,@CalculateNumber,162)";

                    db.Execute(sqlcmdtrans, Transaction);

                }
            }
            else
            {
                int count = db
                        .Query<int>(@"SELECT  Serial from dbo.Transactions where WebLinkSerial=@requestId and TransactionDate=@TransactionDate and EmployeeCode=@EmployeeCode and BandCode=@BandCode ", new { requestId = Transaction.WebLinkSerial, TransactionDate = item.RequestDate, item.EmployeeCode, Transaction.BandCode })
                        .Count();
                if (count == 0)
                {
                    // Compared with the insert in HandleMoneyMode, this column list leaves out
                    // CalculateNumber.
                    string sqlcmdtrans = "INSERT INTO dbo.Transactions           (Serial,EmployeeCode,PYear,Period,Amount,BandCode,PayWay,WebLinkSerial,TransactionDate,Comment,AddBy,CalculateType,MDT,SpecialCostCenter,LinkSerial) VALUES(@Serial,@EmployeeCode,@PYear,@Period,@Amount,@BandCode,@PayWay,@WebLinkSerial,@TransactionDate,@Comment,@AddBy,@CalculateType,@MDT,@SpecialCostCenter,0)";

                    db.Execute(sqlcmdtrans, Transaction);
                }
            }
        }

        /// <summary>
        /// Reads the configured time value for a clock direction: 0 selects the WFTimInValue key
        /// and any other value selects WFTimOutValue. A missing key makes FirstOrDefault return
        /// null.
        /// </summary>
        private string GetTimeValue(byte inOut)
        {
            string WFTimValue;
            if (inOut == 0)
            {
                using (IDbConnection connectionSystem = new SqlConnection(DestinationConnection))
                {
                    WFTimValue = connectionSystem.Query<string>(@"SELECT ConfigValue FROM dbo.ConfigParameter 
                                                                where  ConfigKey=@key", new { key = "WFTimInValue" }).FirstOrDefault();
                }
            }
            else
            {
                using (IDbConnection connectionSystem = new SqlConnection(DestinationConnection))
                {
                    WFTimValue = connectionSystem.Query<string>(@"SELECT ConfigValue FROM dbo.ConfigParameter 
                                                                where  ConfigKey=@key", new { key = "WFTimOutValue" }).FirstOrDefault();
                }
            }

            return WFTimValue;
        }
        /// <summary>
        /// Moves department-approved, uncancelled, unsynced transfer requests of type 25 into
        /// Promotions and updates each employee's placement. Any exception ends the whole run and
        /// is written to the error file, so the requests after the failing one wait for a later
        /// call.
        /// </summary>
        private void TransferRequestPost()
        {
            try
            {
                // 68 is only a starting value that the config read below overwrites; a missing key
                // gives 0 from FirstOrDefault, which still enables the hierarchy walk.
                int AddOrganizationStructureFrom = 68;

                List<Promotion> promotions;
                using (IDbConnection connection = new SqlConnection(DestinationConnection))
                {
                    // Columns are aliased onto Promotion property names for Dapper to map;
                    // TransferType becomes PromotionReasonCode and the master request code becomes
                    // PromotionRequestCode.
                    promotions = connection.Query<Promotion>(@"SELECT WF_TransferRequest.MasterRequestCode as PromotionRequestCode,EmployeeCode,RequestDate as PromotionDate,RequestDateHijri as PromotionDateHijri,NewPositionCode as NewPosition,NewSectionCode as NewSection,NewDivisionCode as NewDivision,NewDepartmentCode as NewDepartment,NewCostCenter as NewCostCenter,NewLevelCode as NewLevel,NewGeneralTypeCode as NewGeneralType,OldPositionCode as OldPosition,OldSectionCode as OldSection ,OldDivisionCode as OldDivision,OldDepartmentCode as OldDepartment ,WF_TransferRequest.CostCenter as OldCostCenter,OldLevelCode as OldLevel,OldGeneralTypeCode as OldGeneralType,NewLocationCode as NewLocation,OldLocationCode as OldLocation,TransferType as PromotionReasonCode FROM dbo.WF_MasterRequests inner join WF_TransferRequest on WF_TransferRequest.MasterRequestCode=WF_MasterRequests.MasterRequestCode  where  DepartmentApproval=1   and  (Canceled is null or Canceled=0) and CancelRequestNumber is null and WF_MasterRequests.RequestTypeCode=25 and WF_MasterRequests.IsSynced !=1  ").ToList();

                    AddOrganizationStructureFrom = connection.Query<int>(@"SELECT ConfigValue FROM dbo.ConfigParameter 
                                                                where  ConfigKey=@key", new { key = "AddOrganizationStructureFrom" }).FirstOrDefault();
                }


                using (IDbConnection connectionSystem = new SqlConnection(SourceConnection))
                {
                    try
                    {
                        // Adds the WebLinkSerial column to Promotions; once the column exists SQL
                        // Server rejects the statement, and the empty catch lets processing
                        // continue.
                        string sql = "alter table Promotions  add   WebLinkSerial decimal(11, 0)";
                        connectionSystem.Execute(sql);
                    }
                    catch (Exception)
                    {
                    }
                    foreach (var item in promotions)
                    {
                        int requestTypeCode = 25;
                        // Prefixes the two-digit request type to the request code: request 345
                        // gives the text "25345", stored as the decimal 25345.
                        item.WebLinkSerial =Convert.ToDecimal(requestTypeCode.ToString("00") + item.PromotionRequestCode.ToString());
                        item.MDT = DateTime.Now;
                        // Groups the duplicate check, the insert, the employee update and the sync
                        // flag for one request in one ambient transaction, which commits on
                        // dispose only after Complete.
                        using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            // A promotion with the same employee, date and reason code means the
                            // request was already posted; it is skipped and its IsSynced flag
                            // stays unchanged, so later runs read it again.
                            int countDataForChangePost = connectionSystem
                            .Query<int>(@"SELECT  EmployeeCode from dbo.Promotions where EmployeeCode=@code and PromotionDate=@PromotionDate and PromotionReasonCode=@PromotionReasonCode", new { code = item.EmployeeCode, PromotionDate = item.PromotionDate, PromotionReasonCode = item.PromotionReasonCode }).Count();

                            if (countDataForChangePost == 0)
                            {
                                // Next serial, by the same maximum-plus-one rule as the other
                                // writers.
                                int serialD = connectionSystem.Query<int>(@"SELECT isnull(max(Serial),0) from dbo.Promotions").FirstOrDefault();
                                item.Serial = serialD + 1;
                                // Closed is written as 0 and SystemType as 1; the item's
                                // NewGeneralType and OldGeneralType values go into the
                                // GeneralTypeCode columns.
                                string sqlcmd = "INSERT INTO dbo.Promotions           (Serial,EmployeeCode,PromotionDate,OldSection,OldPosition,NewSection,NewPosition,Closed,PromotionDateHijri,MDT,OldCostCenter,OldGeneralTypeCode,NewCostCenter,NewGeneralTypeCode,NewLocation,OldLocation,NewLevel,OldLevel,PromotionReasonCode,WebLinkSerial,SystemType ) VALUES(@Serial,@EmployeeCode,@PromotionDate,@OldSection,@OldPosition,@NewSection,@NewPosition,0,@PromotionDateHijri,@MDT,@OldCostCenter,@OldGeneralType,@NewCostCenter,@NewGeneralType,@NewLocation,@OldLocation,@NewLevel,@OldLevel,@PromotionReasonCode,@WebLinkSerial,1) ";
                                connectionSystem.Execute(sqlcmd, item);
                                // Walks up the hierarchy from the new division: Divisions gives
                                // Org4, Org4 gives Org5, and so on up to Org9. The walk stops at
                                // the first empty parent, so the higher levels stay empty on the
                                // item.
                                if (AddOrganizationStructureFrom != 68)
                                {
                                    // When the config value is 68 none of these lookups run, so
                                    // this method leaves the item's Org codes unset before the
                                    // update.
                                    item.Org4Code = connectionSystem.Query<string>(@"SELECT  FatherCode from dbo.Divisions where DivisionCode=@code ", new { code = Convert.ToString((object)item.NewDivision) }).FirstOrDefault();
                                    if (!string.IsNullOrEmpty(item.Org4Code))
                                        item.Org5Code = connectionSystem.Query<string>(@"SELECT  FatherCode from dbo.Org4 where Org4Code=@code ", new { code = item.Org4Code }).FirstOrDefault();

                                    if (!string.IsNullOrEmpty(item.Org5Code))
                                        item.Org6Code = connectionSystem.Query<string>(@"SELECT  FatherCode from dbo.Org5 where Org5Code=@code ", new { code = item.Org5Code }).FirstOrDefault();

                                    if (!string.IsNullOrEmpty(item.Org6Code))
                                        item.Org7Code = connectionSystem.Query<string>(@"SELECT  FatherCode from dbo.Org6 where Org6Code=@code ", new { code = item.Org6Code }).FirstOrDefault();

                                    if (!string.IsNullOrEmpty(item.Org7Code))
                                        item.Org8Code = connectionSystem.Query<string>(@"SELECT  FatherCode from dbo.Org7 where Org7Code=@code ", new { code = item.Org7Code }).FirstOrDefault();

                                    if (!string.IsNullOrEmpty(item.Org8Code))
                                        item.Org9Code = connectionSystem.Query<string>(@"SELECT  FatherCode from dbo.Org8 where Org8Code=@code ", new { code = item.Org8Code }).FirstOrDefault();
                                    
                                }
                                // Overwrites position, organisation, cost centre, location and
                                // level with the request's new values. An Org level left empty on
                                // the item keeps the employee's value.
                                string sqlUpdateEmoloyee = "Update Employees set   DivisionCode=@NewDivision,DepartmentCode=@NewDepartment,SectionCode=@NewSection,PositionCode=@NewPosition,MDT=@MDT,CostCenter=@NewCostCenter,GeneralTypeCode=@NewGeneralType,LocationCode=@NewLocation,LevelCode=@NewLevel,Org4Code=isnull(@Org4Code,Org4Code),Org5Code=isnull(@Org5Code,Org5Code),Org6Code=isnull(@Org6Code,Org6Code),Org7Code=isnull(@Org7Code,Org7Code),Org8Code=isnull(@Org8Code,Org8Code),Org9Code=isnull(@Org9Code,Org9Code)  where EmployeeCode=@EmployeeCode ";

                                // Execute returns the affected row count. With 0, no employee has
                                // this code, and the request stays unsynced even though its
                                // Promotions row was inserted.
                                int resultupdate = connectionSystem.Execute(sqlUpdateEmoloyee, item);
                                if (resultupdate > 0)
                                {
                                    using (IDbConnection connection = new SqlConnection(DestinationConnection))
                                    {
                                        // Setting IsSynced to 1 removes the request from the
                                        // pending query at the start of this method, so it is not
                                        // posted again.
                                        string sqlIsSync = "update  WF_MasterRequests set  IsSynced =1 where   MasterRequestCode=@PromotionRequestCode";
                                        connection.Execute(sqlIsSync,item);

                                    }
                                }
                            }

                            // Reached for both posted and skipped requests. An exception before it
                            // leaves the scope uncompleted so its work rolls back, and the outer
                            // catch then ends the loop.
                            transactionScope.Complete();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Logs the failure instead of rethrowing, so callers never see an exception from
                // this method.
                CreateErrorFileAndWritErro(ex, " In TransferRequestPost on Time:  ");
            }
        }

    }

}
