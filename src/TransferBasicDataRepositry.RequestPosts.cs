/*
 * Copies approved workflow requests for air tickets, resignations and promotions from the database
 * behind DestinationConnection into the one behind SourceConnection. Each method first reads every
 * qualifying request and looks up its extra data on the destination side. It then writes request
 * by request on the source side, using employee code plus a request date as the duplicate check,
 * so a request is inserted only once however often the methods run. Resignations also bring their
 * signature rows through _sourceEntities and may stop the employee's salary. Promotions also
 * rewrite the Employees and Salary_Details rows, inside one transaction scope per promotion.
 * Errors are logged through CreateErrorFileAndWritErro with the method's name.
 */
using DAL.DestinationTransfer;
using DAL.TransferData;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.ServiceProcess;

namespace BLL.TransferData
{
    public partial class TransferBasicDataRepositry :BaseRepository
    {
        #region ---------------------------------- Taskes ----------------------------------

     
       

        #region --------------------------------- Air Ticket ---------------------------------
        /// <summary>
        /// Copies department-approved, open air ticket requests with their selected offer into HR,
        /// and passes a web cancellation on to a request HR already has.
        /// </summary>
        private void AirTicketRequestPost()
        {
            // The try covers both phases, so any exception, even one from a single request, ends
            // the run for the requests after it and is logged at the catch below.
            try
            {
                // The list is filled while the destination connection is open and used after that
                // connection is closed, so all reads finish before any write starts.
                List<AirTicketRequest> airTicketRequests;
                using (System.Data.IDbConnection db = new System.Data.SqlClient.SqlConnection(DestinationConnection))
                {
                    // The where clause needs IsSelected=1, so the left join acts as an inner join:
                    // only requests with a selected offer come back, and the offer columns fill
                    // the same AirTicketRequest object. Rows that already carry a
                    // CancelRequestNumber are still read, so a cancellation can be passed on.
                    airTicketRequests = db.Query<AirTicketRequest>("SELECT WF_AirTicketRequest.AirTicketRequestCode,EmployeeCode,TicketFromDate,TicketFromDateHijri,TicketToDate,TicketToDateHijri,Comment,TrackCode,DepartmentApproval,CancelRequestNumber,CreatedBy,CreationDate,CreationDateHijri,Closed,PYear,Period,MainType,ModifiedBy,ModificationDate,ModificationDateHijri,AirTicketConditionCode,GoingAirlineCode,BackAirlineCode,AdultsCount,ChildrensCount,InfantsCount,IsVoucher,AmountBalance,AmountAgreement,PaymentPeriod,PaymentYear,WF_AirTicketOffer.GoingFromDate,WF_AirTicketOffer.GoingFromDateHijri,WF_AirTicketOffer.GoingToDate,WF_AirTicketOffer.GoingToDateHijri,WF_AirTicketOffer.BackFromDate,WF_AirTicketOffer.BackFromDateHijri,WF_AirTicketOffer.BackToDate,WF_AirTicketOffer.BackToDateHijri,WF_AirTicketOffer.AirlinesCompanyCode,WF_AirTicketOffer.AdultPrice,WF_AirTicketOffer.ChildPrice,WF_AirTicketOffer.InfantPrice FROM dbo.WF_AirTicketRequest left join WF_AirTicketOffer on WF_AirTicketOffer.AirTicketRequestCode=WF_AirTicketRequest.AirTicketRequestCode   where  DepartmentApproval=1 and WF_AirTicketOffer.IsSelected=1  and  (Closed is null or Closed=0)").ToList();
                    foreach (var item in airTicketRequests)
                    {
                        // The insert stores user names as well as codes, so they are looked up on
                        // this side; FirstOrDefault leaves the name null when no SecurityUser
                        // matches.
                        item.CreatedByUserName = db.Query<string>("SELECT  UserName from dbo.SecurityUser where SecurityUserCode=@code", new { code = item.CreatedBy }).FirstOrDefault();
                        if (item.ModifiedBy != null)
                            item.ModifiedByUserName = db.Query<string>("SELECT  UserName from dbo.SecurityUser where SecurityUserCode=@code", new { code = item.ModifiedBy }).FirstOrDefault();
                    }
                }



                // The connection is not opened here; Dapper opens and closes it around each call.
                using (System.Data.IDbConnection conn = new System.Data.SqlClient.SqlConnection(SourceConnection))
                {
                    foreach (var item in airTicketRequests)
                    {
                        // Every copied row goes in open, and MDT is stamped with the local time of
                        // this run.
                        item.Closed = false;
                        item.MDT = DateTime.Now;
                        // Only the number of rows returned matters, not their values. Employee
                        // plus ticket start date is the only key that ties a web request to its
                        // copy, because AirTicketRequestCode is not in the insert.
                        int Count = conn.Query<int>("SELECT  EmployeeCode from dbo.WF_AirTicketRequest where EmployeeCode=@code and TicketFromDate=@TicketFromDate", new { code = item.EmployeeCode, TicketFromDate = item.TicketFromDate }).Count();
                        // The update passes the web request's CancelRequestNumber to the matching
                        // HR row; a request cancelled before it reached HR is not inserted.
                        if (Count > 0)
                        {
                            // This runs on every run for a request that is already copied, and
                            // writes whatever CancelRequestNumber the web row holds at that
                            // moment.
                            string query = @"Update dbo.WF_AirTicketRequest " +
                                             " set CancelRequestNumber=@CancelRequestNumber " +
                                             " where EmployeeCode=@EmployeeCode and TicketFromDate=@TicketFromDate";
                            conn.Execute(query, item);
                        }
                        else if (item.CancelRequestNumber == null)
                        {
                            // The comment is still sent as a parameter; apostrophes are only
                            // swapped, so "don't" is stored as "don`t".
                            item.Comment = item.Comment?.Replace("'", "`");
                            string query = @"INSERT INTO dbo.WF_AirTicketRequest
           (EmployeeCode,TicketFromDate,TicketFromDateHijri,TicketToDate,TicketToDateHijri,Comment,TrackCode,DepartmentApproval,CancelRequestNumber,CreatedByUserName,CreatedBy,CreationDate,CreationDateHijri,Closed,PYear,Period,MainType,ModifiedByUserName,ModifiedBy,ModificationDate,ModificationDateHijri,AirTicketConditionCode,GoingAirlineCode,BackAirlineCode,GoingFromDate,GoingFromDateHijri,GoingToDate,GoingToDateHijri,BackFromDate,BackFromDateHijri,BackToDate,BackToDateHijri,AirlinesCompanyCode,AdultPrice,ChildPrice,InfantPrice,AdultsCount,ChildrensCount,InfantsCount,IsVoucher,AmountBalance,AmountAgreement,PaymentPeriod,PaymentYear,MDT) VALUES(@EmployeeCode,@TicketFromDate,@TicketFromDateHijri,@TicketToDate,@TicketToDateHijri,@Comment,@TrackCode,@DepartmentApproval,@CancelRequestNumber,@CreatedByUserName,@CreatedBy,@CreationDate,@CreationDateHijri,@Closed,@PYear,@Period,@MainType,@ModifiedByUserName,@ModifiedBy,@ModificationDate,@ModificationDateHijri,@AirTicketConditionCode,@GoingAirlineCode,@BackAirlineCode,@GoingFromDate,@GoingFromDateHijri,@GoingToDate,@GoingToDateHijri,@BackFromDate,@BackFromDateHijri,@BackToDate,@BackToDateHijri,@AirlinesCompanyCode,@AdultPrice,@ChildPrice,@InfantPrice,@AdultsCount,@ChildrensCount,@InfantsCount,@IsVoucher,@AmountBalance,@AmountAgreement,@PaymentPeriod,@PaymentYear,@MDT)";
                            // Dapper binds each @name to the property of the same name on item,
                            // including the offer fields joined at the read and the MDT set above.
                            conn.Execute(query, item);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // The text names the method so the log shows which transfer failed.
                CreateErrorFileAndWritErro(ex, " In AirTicketRequestPost on Time:  ");
            }
        }


        #endregion 

        #region ------------------------------- Resignation Request -------------------------------
        /// <summary>
        /// Copies open, department-approved, uncancelled resignation requests that the source side
        /// does not have yet, brings their signature rows with them, and stops the employee's
        /// salary when the WFStopSalary setting is on.
        /// </summary>
        private void ResignationRequestPost()
        {
            try
            {
                List<ResignationRequest> resignationRequests;
                // Stays false unless the config read below returns true.
                bool StopSalary = false;
                using (System.Data.IDbConnection db = new System.Data.SqlClient.SqlConnection(DestinationConnection))
                {
                    // Unlike air tickets, cancelled requests are filtered out here, so a
                    // cancellation made after transfer is not passed on by this method.
                    resignationRequests = db.Query<ResignationRequest>("SELECT ResignationRequestCode,EmployeeCode,ResignationDate,ResignationDateHijri,Comment,ResignationCode,TrackCode,DepartmentApproval,CancelRequestNumber,HRApproval,HRApprovalUserCode,HRApprovalDate,HRApprovalComment,HRApprovalDateHijri,CreatedBy,CreationDate,CreationDateHijri,Closed,MainType,ModifiedBy,ModificationDate,ModificationDateHijri,PostingDate,PostingDateHijri,AttachementFilePath FROM dbo.WF_ResignationRequest  where  DepartmentApproval=1   and  (Closed is null or Closed=0) and CancelRequestNumber is null").ToList();
                    foreach (var item in resignationRequests)
                    {
                        // Same user name lookup as for air tickets; the names are needed by the
                        // insert below.
                        item.CreatedByUserName = db.Query<string>("SELECT  UserName from dbo.SecurityUser where SecurityUserCode=@code", new { code = item.CreatedBy }).FirstOrDefault();
                        if (item.ModifiedBy != null)
                            item.ModifiedByUserName = db.Query<string>("SELECT  UserName from dbo.SecurityUser where SecurityUserCode=@code", new { code = item.ModifiedBy }).FirstOrDefault();
                    }
                    // SQL converts ConfigValue to bit. A missing key returns no rows, and
                    // FirstOrDefault then gives false. A value SQL cannot convert raises an error
                    // that is caught at the end of the method before anything is copied.
                    StopSalary = db.Query<bool>("SELECT Convert(bit,ConfigValue) FROM dbo.ConfigParameter  where  ConfigKey='WFStopSalary' ").FirstOrDefault();
                }

                using (System.Data.IDbConnection conn = new System.Data.SqlClient.SqlConnection(SourceConnection))
                {
                    foreach (var item in resignationRequests)
                    {
                        item.Closed = false;
                        item.MDT = DateTime.Now;
                        // Employee plus resignation date is the duplicate key, so requests copied
                        // on an earlier run are skipped, and so are their signatures and the
                        // salary stop.
                        int Count = conn.Query<int>("SELECT  EmployeeCode from dbo.WF_ResignationRequest where EmployeeCode=@code and ResignationDate=@ResignationDate", new { code = item.EmployeeCode, ResignationDate = item.ResignationDate }).Count();
                        if (Count == 0)
                        {
                            item.Comment = item.Comment?.Replace("'", "`");
                            // ResignationRequestCode is inserted as is, and the same value is used
                            // next to fetch the signature rows.
                            string query = @"INSERT INTO dbo.WF_ResignationRequest
           (ResignationRequestCode,EmployeeCode,ResignationDate,ResignationDateHijri,Comment,ResignationCode,TrackCode,DepartmentApproval,CancelRequestNumber,CreatedByUserName,CreatedBy,CreationDate,CreationDateHijri,Closed,MainType,ModifiedByUserName,ModificationDate,ModificationDateHijri,PostingDate,PostingDateHijri,AttachementFilePath,MDT) VALUES(@ResignationRequestCode,@EmployeeCode,@ResignationDate,@ResignationDateHijri,@Comment,@ResignationCode,@TrackCode,@DepartmentApproval,@CancelRequestNumber,@CreatedByUserName,@CreatedBy,@CreationDate,@CreationDateHijri,@Closed,@MainType,@ModifiedByUserName,@ModificationDate,@ModificationDateHijri,@PostingDate,@PostingDateHijri,@AttachementFilePath,@MDT) ";
                            conn.Execute(query, item);

                            // A second destination connection is opened for each newly inserted
                            // request, after the insert.
                            using (System.Data.IDbConnection db = new System.Data.SqlClient.SqlConnection(DestinationConnection))
                            {
                                // The aliases reshape each signature into a
                                // ResignationRequestsSignatures row: ResignationRequestCode
                                // becomes LinkSerial and StepNumber becomes SignerNumber. Because
                                // of the left join, a signature whose UserCode has no SecurityUser
                                // row gets null names.
                                var SignatureResignationRequest = db.Query<DAL.TransferData.ResignationRequestsSignatures>(@"SELECT ResignationRequestCode as LinkSerial,StepNumber as SignerNumber,SecurityUser.UserName as UserName,SecurityUser.Name as UserFullName,SecurityUser.Arabic_Name as UserArabic_Name,Approved,SignatureDate as SignDate,SignatureTime as SignTime,SignatureComment as SignComment,Turn,SignatureDateHijri as SignDatehijri FROM dbo.WF_ResignationRequestSignature left join SecurityUser on SecurityUser.SecurityUserCode=WF_ResignationRequestSignature.UserCode  where  ResignationRequestCode=@ResignationRequestCode ", new { ResignationRequestCode = item.ResignationRequestCode }).ToList();
                                foreach (var itemSig in SignatureResignationRequest)
                                {
                                    itemSig.MDT = DateTime.Now;
                                    _sourceEntities.ResignationRequestsSignatures.Add(itemSig);
                                }
                                // Signatures are saved once per request, through _sourceEntities
                                // and apart from the Dapper insert above.
                                _sourceEntities.SaveChanges();
                            }


                            // Reached only for a request inserted in this pass, so a salary is
                            // stopped once per resignation.
                            if (StopSalary)
                            {
                                // Sets the flag with a fixed reason text.
                                string query2 = "Update dbo.Employees "+
                                                 "          set StopSalary=1,StopSalaryReason='Resignation Request' where EmployeeCode=@EmployeeCode ";
                                conn.Execute(query2, new { EmployeeCode = item.EmployeeCode });
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Also receives failures from the signature save and the salary update.
                CreateErrorFileAndWritErro(ex, " In ResignationRequestPost on Time:  ");
            }


        }

       

        #endregion

        #region ------------------------------- Promotion Request -------------------------------
        /// <summary>
        /// Copies open, uncancelled, approved promotion requests into Promotions, moves the
        /// employee to the new placement and salary, and records each salary band change, with one
        /// transaction scope per promotion.
        /// </summary>
        private void PromotionRequestPost()
        {
            try
            {
                List<Promotion> promotions;
                using (System.Data.IDbConnection db = new System.Data.SqlClient.SqlConnection(DestinationConnection))
                {
                    // The helper is built with both connection strings and is used here only to
                    // read one setting.
                    CommonRepositry commonRepositry = new CommonRepositry(SourceConnection, DestinationConnection);
                    var val = commonRepositry.GetConfigValue("WFPromotionShowConfirmedApproval");
                    bool WFPromotionShowConfirmedApproval = true;
                    // Null or empty means false. Any other value goes to Convert.ToBoolean, which
                    // accepts only "True" or "False" (case ignored). Other text throws, and the
                    // catch at the end ends the run before any write.
                    if (val == null || val == string.Empty)
                    {
                        WFPromotionShowConfirmedApproval = false;
                    }
                    else
                    {
                        WFPromotionShowConfirmedApproval = Convert.ToBoolean(val);
                    }
                    if (WFPromotionShowConfirmedApproval == true)
                    {
                        // In this mode a request also needs HRApproval=1. The aliases rename the
                        // web columns to Promotions names: EffectDate becomes PromotionDate,
                        // LocationCode becomes NewLocation, CurrentPositionCode becomes
                        // OldPosition and PositionCode becomes NewPosition.
                        promotions = db.Query<Promotion>(@"SELECT PromotionRequestCode,EmployeeCode,EffectDate as PromotionDate,EffectDateHijri as PromotionDateHijri,PromotionReasonCode as PromotionReasonCode,LocationCode as NewLocation,SectionCode as NewSection,CurrentPositionCode as OldPosition,LevelCode as NewLevel,DivisionCode as NewDivision,DepartmentCode as NewDepartment,OldLocationCode as OldLocation,OldSectionCode as OldSection,PositionCode as NewPosition ,OldLevelCode as OldLevel,OldDivisionCode as OldDivision,OldDepartmentCode as OldDepartment FROM dbo.WF_PromotionRequest  where  DepartmentApproval=1 and HRApproval=1  and  (Closed is null or Closed=0) and CancelRequestNumber is null ").ToList();
                        foreach (var item in promotions)
                        {
                            // Each band row holds the band and its old and new amount; the totals
                            // and Salary_Details writes below are built from these.
                            item.WF_PromotionRequestDetail = db.Query<PromotionDetails>("SELECT BandCode,OldAmount,NewAmount FROM dbo.WF_PromotionRequestDetail  where  PromotionRequestCode=@PromotionRequestCode ", new { PromotionRequestCode = item.PromotionRequestCode }).ToList();
                        }
                    }
                    else
                    {

                        // Same columns and aliases as the confirmed mode, but without the
                        // HRApproval condition.
                        promotions = db.Query<Promotion>(@"SELECT PromotionRequestCode,EmployeeCode,EffectDate as PromotionDate,EffectDateHijri as PromotionDateHijri,PromotionReasonCode as PromotionReasonCode,LocationCode as NewLocation,SectionCode as NewSection,CurrentPositionCode as OldPosition,LevelCode as NewLevel,DivisionCode as NewDivision,DepartmentCode as NewDepartment,OldLocationCode as OldLocation,OldSectionCode as OldSection,PositionCode as NewPosition ,OldLevelCode as OldLevel,OldDivisionCode as OldDivision,OldDepartmentCode as OldDepartment FROM dbo.WF_PromotionRequest  where  DepartmentApproval=1   and  (Closed is null or Closed=0) and CancelRequestNumber is null ").ToList();
                        foreach (var item in promotions)
                        {
                            item.WF_PromotionRequestDetail = db.Query<PromotionDetails>("SELECT BandCode,OldAmount,NewAmount FROM dbo.WF_PromotionRequestDetail  where  PromotionRequestCode=@PromotionRequestCode ", new { PromotionRequestCode = item.PromotionRequestCode }).ToList();
                        }
                    }
                }

                using (System.Data.IDbConnection conn = new System.Data.SqlClient.SqlConnection(SourceConnection))
                {
                    try
                    {
                        // Adds the column that the insert below writes. Once the column exists the
                        // statement fails and the empty catch ignores that. It runs before, and
                        // outside, any transaction scope.
                        conn.Execute("alter table Promotions  add  WebLinkSerial decimal(11, 0)");
                    }
                    catch (Exception e)
                    {
                    }
                    foreach (var item in promotions)
                    {
                        var webLinkSerialPrefix = 10;
                        // The two-digit prefix is put in front of the request code as text; for
                        // example, code 345 gives "10345", stored as 10345.
                        item.WebLinkSerial = Convert.ToDecimal(webLinkSerialPrefix.ToString("00") + item.PromotionRequestCode.ToString());

                        // Dapper opens the closed connection inside this scope, so by default each
                        // call joins the scope's transaction. If Complete is not called, Dispose
                        // rolls back the insert, the employee update and every band write for this
                        // promotion.
                        using (var transactionScope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
                        {
                            bool detailFailed = false;
                            item.MDT = DateTime.Now;
                            // Employee plus promotion date is the duplicate key; a promotion
                            // copied earlier skips all writes.
                            int Count = conn.Query<int>("SELECT  EmployeeCode from dbo.Promotions where EmployeeCode=@code and PromotionDate=@PromotionDate", new { code = item.EmployeeCode, PromotionDate = item.PromotionDate }).Count();
                            if (Count == 0)
                            {
                                foreach (var itemDetails in item.WF_PromotionRequestDetail)
                                {
                                    // A band missing from Basis gives false from FirstOrDefault,
                                    // so it still counts toward the totals.
                                    var OutofTotal = conn.Query<bool>("SELECT  OutofTotal from dbo.Basis where BandCode=@BandCode ", new { BandCode = itemDetails.BandCode }).FirstOrDefault();
                                    if (OutofTotal==false)
                                    {
                                        // Amounts are added to whatever the properties hold. For
                                        // example, starting at 0, bands of 5000/4000 and 1000/800
                                        // give NewSalary 6000 and OldSalary 4800.
                                        item.NewSalary = item.NewSalary + itemDetails.NewAmount;
                                        item.OldSalary = item.OldSalary + itemDetails.OldAmount;
                                    }
                                    
                                }
                                // With those numbers, IncreasesAmount is 1200.
                                item.IncreasesAmount = item.NewSalary - item.OldSalary;
                                // Band 1 supplies the basic salary; without a band 1 row, both
                                // basic amounts get the default of their type.
                                item.NewBasicSalary = item.WF_PromotionRequestDetail.Where(w => w.BandCode == 1).Select(p => p.NewAmount).FirstOrDefault();
                                item.OldBasicSalary = item.WF_PromotionRequestDetail.Where(w => w.BandCode == 1).Select(p => p.OldAmount).FirstOrDefault();
                                // The next Serial is read inside the scope. It later becomes the
                                // LinkSerial that ties the Salary_DetailsOld rows to this
                                // promotion.
                                int max = conn.Query<int>("SELECT  max(Serial) from dbo.Promotions", new { }).FirstOrDefault(); ;
                                item.Serial = max + 1;
                                // Closed and SystemType are written as literal 0 rather than taken
                                // from item.
                                string query = @"INSERT INTO dbo.Promotions
           (Serial,EmployeeCode,PromotionReasonCode,PromotionDate,OldSalary,NewSalary,OldSection,OldPosition,OldLevel,NewSection,NewPosition,NewLevel,Closed,OldLocation,NewLocation,OldBasicSalary,NewBasicSalary,IncreasesAmount,PromotionDateHijri,MDT,WebLinkSerial,SystemType) VALUES(@Serial,@EmployeeCode,@PromotionReasonCode,@PromotionDate,@OldSalary,@NewSalary,@OldSection,@OldPosition,@OldLevel,@NewSection,@NewPosition,@NewLevel,0,@OldLocation,@NewLocation,@OldBasicSalary,@NewBasicSalary,@IncreasesAmount,@PromotionDateHijri,@MDT,@WebLinkSerial,0) ";
                                conn.Execute(query, item);

                                // The employee takes the new location, division, department,
                                // section, position and level, and TotalSalary becomes the summed
                                // NewSalary, out-of-total bands excluded.
                                string query2 = "Update Employees set        LocationCode=@NewLocation,DivisionCode=@NewDivision,DepartmentCode=@NewDepartment,SectionCode=@NewSection,PositionCode=@NewPosition,LevelCode=@NewLevel,TotalSalary=@NewSalary,MDT=@MDT where EmployeeCode=@EmployeeCode ";
                                conn.Execute(query2, item);

                                foreach (var itemDetails in item.WF_PromotionRequestDetail)
                                {
                                    // A failing band is logged, and the scope is then not
                                    // completed, so the whole promotion rolls back.
                                    try
                                    {
                                        // These values are copied onto the detail so Dapper can
                                        // bind @Serial, @EmployeeCode and @MDT from it in the
                                        // statements below.
                                        itemDetails.Serial = item.Serial;
                                        itemDetails.EmployeeCode = item.EmployeeCode;
                                        itemDetails.MDT = DateTime.Now;

                                        // FirstOrDefault gives 0 both when the band row is missing
                                        // and when its currency code is 0. Only that case writes
                                        // anything; a band with a non-zero currency is left
                                        // unchanged.
                                        int CurrencyCode = conn.Query<int>("SELECT  CurrencyCode from dbo.Salary_Details where EmployeeCode=@EmployeeCode and BandCode=@BandCode ", new { EmployeeCode = itemDetails.EmployeeCode, BandCode = itemDetails.BandCode }).FirstOrDefault();
                                        if (CurrencyCode == 0)
                                        {
                                            // Counting rows separates a missing band row, which is
                                            // inserted, from an existing row whose currency code
                                            // is 0, which is updated.
                                            int C_Details = conn.Query<int>("SELECT  BandCode from dbo.Salary_Details where EmployeeCode=@EmployeeCode and BandCode=@BandCode ", new { EmployeeCode = itemDetails.EmployeeCode, BandCode = itemDetails.BandCode }).Count();
                                            if (C_Details == 0)
                                            {
                                                // Amount gets the new amount. CurrencyAmount and
                                                // CurrencyCode are bound from the detail's
                                                // NewCurrencyAmount and CurrencyCode, which this
                                                // method does not set.
                                                string query3 = "INSERT INTO Salary_Details (EmployeeCode,BandCode,Amount,CurrencyAmount,CurrencyCode,MDT) values (@EmployeeCode,@BandCode,@NewAmount,@NewCurrencyAmount,@CurrencyCode,@MDT)  ";
                                                conn.Execute(query3, itemDetails);

                                            }
                                            else
                                            {
                                                // For an existing band only AmountAcc takes the new
                                                // amount; Amount is left as it is.
                                                string query3 = "Update Salary_Details set  AmountAcc=@NewAmount,MDT=@MDT where EmployeeCode=@EmployeeCode and BandCode=@BandCode ";
                                                conn.Execute(query3, itemDetails);
                                                // Allows at most one history row per employee, band
                                                // and promotion serial.
                                                int Count3 = conn.Query<int>("SELECT  BandCode from dbo.Salary_DetailsOld where EmployeeCode=@EmployeeCode and BandCode=@BandCode and LinkSerial=@LinkSerial ", new { EmployeeCode = itemDetails.EmployeeCode, BandCode = itemDetails.BandCode, LinkSerial = item.Serial }).Count();
                                                if (Count3 == 0)
                                                {
                                                    // The old amount goes into CurrencyAmount and the
                                                    // new one into NewCurrencyAmount, linked to the
                                                    // promotion through its Serial.
                                                    string query4 = "INSERT INTO dbo.Salary_DetailsOld           (EmployeeCode,BandCode,CurrencyAmount,LinkSerial,CurrencyCode,NewCurrencyAmount,MDT) VALUES(@EmployeeCode,@BandCode,@OldAmount,@Serial,@CurrencyCode,@NewAmount,@MDT) ";
                                                    conn.Execute(query4, itemDetails);
                                                }
                                            }
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        // The error is logged, and the other bands are still
                                        // attempted before the scope decides.
                                        CreateErrorFileAndWritErro(ex, " In PromotionRequestPost Details on Time:  ");
                                        detailFailed = true;
                                    }


                                }

                            }
                            // Reached even when the promotion already existed and nothing was
                            // written, but not after a detail failed in the inner catch.
                            if (!detailFailed)
                                transactionScope.Complete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the inner try end up here. The scope's Dispose rolls back the
                // current promotion, and the remaining promotions wait for a later run.
                CreateErrorFileAndWritErro(ex, " In PromotionRequestPost on Time:  ");
            }
        }


        #endregion 

        #endregion
    }
}
