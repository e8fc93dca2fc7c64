/*
 * Copies employee-related rows from the source database into the destination database and keeps
 * the destination's user, section, authority and workflow-track links in step with them. Each
 * transfer method opens a source connection and reads a batch with Dapper. It then closes that
 * connection, opens a destination connection and, row by row, runs a SELECT to see whether a
 * matching row exists before choosing UPDATE, INSERT or nothing. Filters on MDT and HiringDate are
 * bounded by getDate, and the Country app setting picks between HRStatus-based and Active-based
 * status filters. Errors go to CreateErrorFileAndWritErro instead of escaping. DeleteEmployee
 * works the other way round: it removes destination employees the source no longer has, along with
 * their dependent rows, in one transaction per employee.
 */
using DAL.DestinationTransfer;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Configuration;

namespace BLL.TransferData
{
    public partial class TransferBasicDataRepositry : BaseRepository
    {
        /// <summary>
        /// Gives one employee a WF_OtherEmployeeTrack row for every default WF_Track that carries a
        /// GeneralRequestTypeCode, skipping any (employee, request type, code) triple already
        /// present. The track rows read from WF_Track double as insert parameters: EmployeeId is
        /// filled in, and GeneralRequestTypeCode is written to OtherCode. The existence check runs
        /// just before each insert, so two default tracks with the same request type and code yield
        /// one row: the second finds the first's row and is skipped.
        /// </summary>
        private static void HandelDefaultGeneralRequestTypeTrack(IDbConnection db, DAL.DestinationTransfer.Employee item)
        {

            List<OtherEmployeeTrack> Lst = new List<OtherEmployeeTrack>();

            Lst = db.Query<OtherEmployeeTrack>("SELECT TrackId,RequestTypeId,GeneralRequestTypeCode from dbo.WF_Track where GeneralRequestTypeCode is not null  and IsDefault=@isdef ", new { isdef = true }).ToList();

            foreach (var track in Lst)
            {
                // Only the number of matching rows matters; the selected EmployeeId values are
                // discarded. item.EmployeeCode is compared with WF_OtherEmployeeTrack.EmployeeId.
                var CountNotCurrent = db.Query<Int32>("SELECT EmployeeId from dbo.WF_OtherEmployeeTrack where EmployeeId=@Code and RequestTypeId=@requestId and OtherCode=@GeneralRequestTypeCode ", new { Code = item.EmployeeCode, requestId = track.RequestTypeId, GeneralRequestTypeCode = track.GeneralRequestTypeCode }).Count();


                if (CountNotCurrent == 0)
                {
                    // Setting EmployeeId on the fetched track lets that one object supply every
                    // insert parameter, so no separate parameter object is built.
                    track.EmployeeId = item.EmployeeCode;
                    string _InsertTrackQueryUpdate = "INSERT INTO dbo.WF_OtherEmployeeTrack " +
                                                                " (EmployeeId,RequestTypeId,TrackId,OtherCode) " +
                                                                "VALUES" +
                                                                "(@EmployeeId,@RequestTypeId,@TrackId,@GeneralRequestTypeCode)";
                    db.Execute(_InsertTrackQueryUpdate, track);
                }


            }




        }

        /// <summary>
        /// Same steps as the general request version, keyed on TimePermissionCode. Only default
        /// tracks with a non-null TimePermissionCode are read, and that code is both the
        /// duplicate-check value and what is stored in OtherCode.
        /// </summary>
        private static void HandelDefaultPermissionTypeTrack(IDbConnection db, DAL.DestinationTransfer.Employee item)
        {

            List<OtherEmployeeTrack> Lst = new List<OtherEmployeeTrack>();

            Lst = db.Query<OtherEmployeeTrack>("SELECT TrackId,RequestTypeId,TimePermissionCode from dbo.WF_Track where TimePermissionCode is not null  and IsDefault=@isdef ", new { isdef = true }).ToList();

            foreach (var track in Lst)
            {
                var CountNotCurrent = db.Query<Int32>("SELECT EmployeeId from dbo.WF_OtherEmployeeTrack where EmployeeId=@Code and RequestTypeId=@requestId and OtherCode=@TimePermissionCode ", new { Code = item.EmployeeCode, requestId = track.RequestTypeId, TimePermissionCode = track.TimePermissionCode }).Count();


                if (CountNotCurrent == 0)
                {
                    track.EmployeeId = item.EmployeeCode;
                    string _InsertTrackQueryUpdate = "INSERT INTO dbo.WF_OtherEmployeeTrack " +
                                                                " (EmployeeId,RequestTypeId,TrackId,OtherCode) " +
                                                                "VALUES" +
                                                                "(@EmployeeId,@RequestTypeId,@TrackId,@TimePermissionCode)";
                    db.Execute(_InsertTrackQueryUpdate, track);
                }


            }




        }


        /// <summary>
        /// Same steps again, with LetterAuthenticationCode as the code that is checked and stored
        /// in OtherCode.
        /// </summary>
        private static void HandelDefaulTLetterRequestTypeTrack(IDbConnection db, DAL.DestinationTransfer.Employee item)
        {

            List<OtherEmployeeTrack> Lst = new List<OtherEmployeeTrack>();

            Lst = db.Query<OtherEmployeeTrack>("SELECT TrackId,RequestTypeId,LetterAuthenticationCode from dbo.WF_Track where LetterAuthenticationCode is not null  and IsDefault=@isdef ", new { isdef = true }).ToList();

            foreach (var track in Lst)
            {
                var CountNotCurrent = db.Query<Int32>("SELECT EmployeeId from dbo.WF_OtherEmployeeTrack where EmployeeId=@Code and RequestTypeId=@requestId and OtherCode=@LetterAuthenticationCode ", new { Code = item.EmployeeCode, requestId = track.RequestTypeId, LetterAuthenticationCode = track.LetterAuthenticationCode }).Count();


                if (CountNotCurrent == 0)
                {
                    track.EmployeeId = item.EmployeeCode;
                    string _InsertTrackQueryUpdate = "INSERT INTO dbo.WF_OtherEmployeeTrack " +
                                                                " (EmployeeId,RequestTypeId,TrackId,OtherCode) " +
                                                                "VALUES" +
                                                                "(@EmployeeId,@RequestTypeId,@TrackId,@LetterAuthenticationCode)";
                    db.Execute(_InsertTrackQueryUpdate, track);
                }


            }




        }
        /// <summary>
        /// Links each security user code in UserList to the employee in SecurityUserEmployee, once
        /// per pair. FullOption is copied from the Salaries flag of that user's SecurityUserSection
        /// row for the employee's section, and FirstOrDefault gives false when there is no such
        /// row. For example, user 7 with no SecurityUserSection row for the employee's section gets
        /// FullOption false. An empty UserList does nothing, and an existing link is left as it is.
        /// </summary>
        private static void InsertSecurityUserEmployee(List<int> UserList, IDbConnection db, DAL.DestinationTransfer.Employee item)
        {
            foreach (var s in UserList)
            {
                var countSec = db.Query<int>(@"SELECT SecurityUserEmployeeCode from SecurityUserEmployee where SecurityUserCode=@SecurityUserCode and EmployeeCode=@EmployeeCode ", new { SecurityUserCode = s, EmployeeCode = item.EmployeeCode }).Count();
                // This lookup runs for every user, including when the link already exists and the
                // value goes unused.
                var SalaryItemView = db.Query<bool>(@"SELECT Salaries from SecurityUserSection where SectionCode=@SectionCode and SecurityUserCode=@SecurityUserCode ", new { SectionCode = item.SectionCode, SecurityUserCode = s }).FirstOrDefault();

                if (countSec == 0)
                {
                    var userEmployee = new SecurityUserEmployee { SecurityUserCode = s, EmployeeCode = item.EmployeeCode, LocationCode = item.LocationCode, FullOption = SalaryItemView };
                    var queryEmpSec = @"INSERT INTO dbo.SecurityUserEmployee " +
                                                            " (SecurityUserCode,EmployeeCode,LocationCode,FullOption) " +
                                                            "VALUES" +
                                                            "(@SecurityUserCode,@EmployeeCode,@LocationCode,@FullOption)";



                    db.Execute(queryEmpSec, userEmployee);
                }
            }

        }

        /// <summary>
        /// Upserts EmployeesExtend rows from source to destination, keyed on EmployeeExtendCode. It
        /// has no MDT filter, unlike the education and status transfers, so every qualifying row is
        /// read and rewritten on each call.
        /// </summary>
        private void EmployeeExtendTransfer()
        {
            try
            {

                List<EmployeesExtend> Lst = new List<EmployeesExtend>();
                using (IDbConnection connSource = new SqlConnection(SourceConnection))
                {
                    // Only employees whose section exists in Sections and who were hired on or
                    // before the bound are taken.
                    string query = @"SELECT EmployeeExtendCode,ManagerCode,ManagerCode2 ,TimeScheduleTypeCode ,ResidenceNumber,ResidenceExpireDate,ResidenceExpireDateHijri,ResidenceJob,ExtensionNumber ,EMail2,LastStartDate,LastStartDateHijri,DefaultShiftCode,StandardNet,OutOfTimePenaltiesActions,HeHasNoRightToReceiveTheSalaryReceipt,PassportNumber,PassportIssueDate,PassportExpireDate,SalaryPayWayCode " +
                 "FROM dbo.EmployeesExtend where EmployeeExtendCode in (select EmployeeCode from  Employees where " +
                 " SectionCode in (select SectionCode from Sections) and HiringDate<=@mdt )";
                    // The bound is midnight at the start of the day after getDate. Anyone hired at
                    // any time on getDate's day is included, as is a hire stamped exactly at that
                    // next midnight.
                    Lst = connSource.Query<EmployeesExtend>(query, new { mdt = getDate.Date.AddDays(1) }).ToList();
                }


                // The source connection is closed before this one opens; all rows are held in
                // memory between the two.
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in Lst)
                    {
                        // The per-row catch logs the error and continues, so one failing row does
                        // not stop the rest. The outer catch covers the source read and failures
                        // outside the loop.
                        try
                        {
                            var query = @"SELECT EmployeeExtendCode from dbo.EmployeesExtend where EmployeeExtendCode=@Code  ";
                            // A count above zero means the row exists and is updated; zero means
                            // it is inserted. Both statements take their parameters from the same
                            // EmployeesExtend object, so its property names must match the
                            // placeholders.
                            var CountNotCurrent = db.Query<int>(query, new { Code = item.EmployeeExtendCode }).Count();
                            if (CountNotCurrent > 0)
                            {
                                // Every copied column except the key is overwritten, with nulls
                                // from the source written as NULL.
                                var _InsertQueryUpdate = "UPDATE EmployeesExtend " +
                                                        " SET " +
                                                        "ManagerCode2 = @ManagerCode2,ManagerCode = @ManagerCode," +
                                                        "TimeScheduleTypeCode=@TimeScheduleTypeCode ,ResidenceNumber=@ResidenceNumber ,ResidenceExpireDate=@ResidenceExpireDate,ResidenceExpireDateHijri=@ResidenceExpireDateHijri," +
                                                        " ResidenceJob=@ResidenceJob,ExtensionNumber=@ExtensionNumber,EMail2=@EMail2 ,LastStartDate=@LastStartDate,LastStartDateHijri=@LastStartDateHijri,DefaultShiftCode=@DefaultShiftCode ," +
                                                        "StandardNet=@StandardNet,HeHasNoRightToReceiveTheSalaryReceipt=@HeHasNoRightToReceiveTheSalaryReceipt,OutOfTimePenaltiesActions=@OutOfTimePenaltiesActions ,PassportNumber=@PassportNumber,PassportIssueDate=@PassportIssueDate,PassportExpireDate=@PassportExpireDate , SalaryPayWayCode=@SalaryPayWayCode  where EmployeeExtendCode=@EmployeeExtendCode ";
                                db.Execute(_InsertQueryUpdate, item);


                            }
                            else
                            {
                                var _InserttQuery = "INSERT INTO dbo.EmployeesExtend " +
                                                        " ([EmployeeExtendCode],[ManagerCode2],[ManagerCode],TimeScheduleTypeCode,ResidenceNumber,ResidenceExpireDate,ResidenceExpireDateHijri,ResidenceJob,ExtensionNumber,EMail2,LastStartDate,LastStartDateHijri,DefaultShiftCode," +
                                                        "StandardNet,HeHasNoRightToReceiveTheSalaryReceipt,OutOfTimePenaltiesActions,PassportNumber,PassportIssueDate,PassportExpireDate,SalaryPayWayCode) " +
                                                        "VALUES" +
                                                        "(@EmployeeExtendCode,@ManagerCode2,@ManagerCode,@TimeScheduleTypeCode,@ResidenceNumber,@ResidenceExpireDate,@ResidenceExpireDateHijri,@ResidenceJob,@ExtensionNumber,@EMail2,@LastStartDate,@LastStartDateHijri,@DefaultShiftCode," +
                                                        "@StandardNet,@HeHasNoRightToReceiveTheSalaryReceipt,@OutOfTimePenaltiesActions,@PassportNumber,@PassportIssueDate,@PassportExpireDate,@SalaryPayWayCode)";




                                db.Execute(_InserttQuery, item);


                            }


                        }
                        catch (Exception Ex)
                        {
                            // The message names the row loop, which tells it apart from the outer
                            // catch below.
                            CreateErrorFileAndWritErro(Ex, " In EmployeeExtendTransfer List on Time:  ");
                        }


                    }

                }


            }
            catch (Exception Ex)
            {
                CreateErrorFileAndWritErro(Ex, " In EmployeeExtendTransfer on Time:  ");
            }

        }



        /// <summary>
        /// Upserts EmployeeEducationData for active employees whose education row changed on or
        /// after the start of getDate's day. There is no per-row catch: the first failing row ends
        /// the loop, the rest of the batch is skipped in this call, and the outer catch logs the
        /// error.
        /// </summary>
        private void EmployeeEducationDataTransfer()
        {
            try
            {
                // A missing Country setting makes ToString throw, and the outer catch logs that
                // before anything is read.
                var Country = System.Configuration.ConfigurationManager.AppSettings["Country"].ToString().ToUpper();
                // For "SA", an employee counts as active through the HRActive flag of its
                // HRStatus; for any other country the Employees.Active column is used. The
                // fragment is concatenated into the query text and comes only from these two fixed
                // strings.
                var extendquery = Country == "SA" ? "HRStatusCode  in (select HRStatusCode from HRStatus where HRActive=1)" : " Active=1";
                List<EmployeeEducationData> Lst = new List<EmployeeEducationData>();
                using (IDbConnection connSource = new SqlConnection(SourceConnection))
                {
                    string query = @"SELECT [EmployeeCode]      ,[UniversityCode]      ,[FacultyCode]      ,[QualificationCode]      ,[SpecializationCode]      ,[GradeCode]      ,[gradeYear]      ,[EducationDescription]  FROM [dbo].[EmployeeEducationData] where EmployeeCode in (select EmployeeCode from  Employees where " + extendquery+ " and SectionCode in (select SectionCode from Sections))" +
                                     " and MDT>=@mdt";
                    // MDT>=getDate.Date keeps rows modified at any time since midnight at the
                    // start of getDate's day.
                    Lst = connSource.Query<EmployeeEducationData>(query, new { mdt = getDate.Date }).ToList();
                }


                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in Lst)
                    {

                        // The match is on EmployeeCode alone, so the update changes every
                        // destination row of that employee. If the source has two rows for one
                        // employee, the first is inserted and the second then overwrites it,
                        // leaving one row with the second row's values.
                        var query = @"SELECT EmployeeCode from dbo.EmployeeEducationData where EmployeeCode=@Code ";
                        var CountNotCurrent = db.Query<int>(query, new { Code = item.EmployeeCode }).Count();
                        if (CountNotCurrent > 0)
                        {
                            var _InsertQueryUpdate = @"Update dbo.EmployeeEducationData  set UniversityCode=@UniversityCode,FacultyCode=@FacultyCode,QualificationCode=@QualificationCode,SpecializationCode=@SpecializationCode,GradeCode=@GradeCode,gradeYear=@gradeYear,EducationDescription=@EducationDescription    where EmployeeCode=@EmployeeCode ";
                            db.Execute(_InsertQueryUpdate, item);


                        }
                        else
                        {
                            var _InsertQuery = "INSERT INTO dbo.EmployeeEducationData " +
                                                    " (EmployeeCode,UniversityCode,FacultyCode,QualificationCode,SpecializationCode,GradeCode,gradeYear,EducationDescription ) " +
                                                    "VALUES" +
                                                    "(@EmployeeCode,@UniversityCode,@FacultyCode,@QualificationCode,@SpecializationCode,@GradeCode,@gradeYear,@EducationDescription)";


                            db.Execute(_InsertQuery, item);
                        }


                    }

                }


            }
            catch (Exception Ex)
            {
                CreateErrorFileAndWritErro(Ex, " In EmployeeEducationDataTransfer on Time:  ");
            }

        }

        /// <summary>
        /// Marks SecurityUser rows inactive for employees who meet three conditions: the source
        /// treats them as inactive, they resigned on or before getDate's day, and they were
        /// modified since the start of that day. Employees without a SecurityUser row are skipped,
        /// and no user is created.
        /// </summary>
        private void DeactivateUser()
        {
            try
            {
                var Country = System.Configuration.ConfigurationManager.AppSettings["Country"].ToString().ToUpper();
                // This is the reverse of the active filter in ActivateUser: HRActive!=1 for "SA",
                // Active!=1 otherwise.
                var extendquery = Country == "SA" ? "HRStatusCode  in (select HRStatusCode from HRStatus where HRActive!=1)" : " Active!=1";
                List<DAL.DestinationTransfer.Employee> LstActivateEmployee = new List<DAL.DestinationTransfer.Employee>();
                using (IDbConnection connSource = new SqlConnection(SourceConnection))
                {
                    // A NULL ResignationDate fails the <= comparison in SQL, so an inactive
                    // employee without a resignation date is not picked up here.
                    string query = @"SELECT  EmployeeCode,HRStatusCode,Active  " +
                "FROM dbo.Employees where "+ extendquery + " and MDT>=@mdt and ResignationDate<=@currentDate";
                    LstActivateEmployee = connSource.Query<DAL.DestinationTransfer.Employee>(query, new { mdt = getDate.Date, currentDate = getDate.Date }).ToList();
                }


                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in LstActivateEmployee)
                    {
                        // Only EmployeeCode and IsActive are set, because those are the two
                        // parameters the update uses.
                        SecurityUser securityUser = new SecurityUser { EmployeeCode = item.EmployeeCode, IsActive = false };


                        var query = @"SELECT EmployeeCode from dbo.SecurityUser where EmployeeCode=@Code ";
                        var CountNotCurrent = db.Query<int>(query, new { Code = item.EmployeeCode }).Count();




                        if (CountNotCurrent > 0)
                        {
                            var _InsertQueryUpdate =
                                           "update dbo.SecurityUser " +
                                           " set IsActive=@IsActive " +
                                           " where EmployeeCode=@EmployeeCode";
                            // Dapper runs the UPDATE through Query. The statement returns no rows,
                            // so the result is empty and is ignored.
                            db.Query<int>(_InsertQueryUpdate, securityUser);


                        }
                    }
                }


            }
            catch (Exception Ex)
            {
                CreateErrorFileAndWritErro(Ex, " In DeactivateUser on Time:  ");
            }

        }
        /// <summary>
        /// Mirror of DeactivateUser: sets IsActive true on the SecurityUser rows of employees who
        /// were modified since the start of getDate's day and are active under the Country rule.
        /// There is no resignation-date condition here.
        /// </summary>
        private void ActivateUser()
        {
            try
            {
                var Country = System.Configuration.ConfigurationManager.AppSettings["Country"].ToString().ToUpper();
                var extendquery = Country == "SA" ? "HRStatusCode  in (select HRStatusCode from HRStatus where HRActive=1)" : " Active=1";
                List<DAL.DestinationTransfer.Employee> LstActivateEmployee = new List<DAL.DestinationTransfer.Employee>();
                using (IDbConnection connSource = new SqlConnection(SourceConnection))
                {
                    string query = @"SELECT  EmployeeCode,HRStatusCode,Active  " +
                "FROM dbo.Employees where "+ extendquery+ "  and MDT>=@mdt";
                    LstActivateEmployee = connSource.Query<DAL.DestinationTransfer.Employee>(query, new { mdt = getDate.Date }).ToList();
                }


                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in LstActivateEmployee)
                    {
                        SecurityUser securityUser = new SecurityUser { EmployeeCode = item.EmployeeCode, IsActive = true };


                        var query = @"SELECT EmployeeCode from dbo.SecurityUser where EmployeeCode=@Code ";
                        var CountNotCurrent = db.Query<int>(query, new { Code = item.EmployeeCode }).Count();




                        // Only existing users are switched on; an active employee without a
                        // SecurityUser row is left without one.
                        if (CountNotCurrent > 0)
                        {
                            var _InsertQueryUpdate =
                                           "update dbo.SecurityUser " +
                                           " set IsActive=@IsActive " +
                                           " where EmployeeCode=@EmployeeCode";
                            db.Query<int>(_InsertQueryUpdate, securityUser);


                        }
                    }
                }


            }
            catch (Exception Ex)
            {
                CreateErrorFileAndWritErro(Ex, " In ActivateUser on Time:  ");
            }

        }



        /// <summary>
        /// Gives each section's manager a SecurityUserSection row for that section at its
        /// division's MandatoryLocation, for sections modified since the start of getDate's day.
        /// Once SecurityUserCode is filled in, the section row read from the source is reused as
        /// the insert's parameters.
        /// </summary>
        private void UserSection()
        {
            try
            {

                List<SectionModel> Lst = new List<SectionModel>();
                using (IDbConnection connSource = new SqlConnection(SourceConnection))
                {
                    // The two inner joins drop any section whose department or division is
                    // missing, so such sections get no row.
                    string query = @"SELECT  Sections.SectionCode,Sections.ManagerCode,Divisions.MandatoryLocation   " +
                         "from Sections inner join Departments on Departments.DepartmentCode=Sections.DepartmentCode inner join Divisions on Divisions.DivisionCode=Departments.DivisionCode " +
                         " where  Sections.MDT>=@mdt";
                    Lst = connSource.Query<SectionModel>(query, new { mdt = getDate.Date }).ToList();
                }


                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in Lst)
                    {
                        try
                        {

                            var GetSecurityUserCodebyEmpFunquery = @"SELECT SecurityUserCode from dbo.SecurityUser where EmployeeCode=@Code ";
                            // SingleOrDefault throws if the manager has more than one SecurityUser
                            // row. The per-section catch logs it and moves on. If the manager has
                            // no user, the code stays 0 and nothing is inserted.
                            item.SecurityUserCode = db.Query<int>(GetSecurityUserCodebyEmpFunquery, new { Code = item.ManagerCode }).SingleOrDefault();

                            var query1 = @"SELECT SecurityUserSectionCode from dbo.SecurityUserSection where SecurityUserCode=@user and SectionCode=@section and LocationCode =@location";

                            // The duplicate check includes the location, so a changed
                            // MandatoryLocation leads to a second row for the same user and
                            // section, not an update.
                            var countSec = db.Query<int>(query1, new { user = item.SecurityUserCode, section = item.SectionCode, location = item.MandatoryLocation }).Count();


                            if (countSec == 0 && item.SecurityUserCode != 0)
                            {


                                // The MandatoryLocation property is written to the LocationCode
                                // column.
                                var _InsertQuery = @"INSERT INTO dbo.SecurityUserSection " +
                                                " (SecurityUserCode,SectionCode,LocationCode) " +
                                                "VALUES" +
                                                "(@SecurityUserCode,@SectionCode,@MandatoryLocation) ";
                                // As with the other writes here that go through Query, the
                                // statement returns no rows and the empty result is dropped.
                                db.Query<int>(_InsertQuery, item);




                            }






                        }
                        catch (Exception Ex)
                        {
                            CreateErrorFileAndWritErro(Ex, " In UserSection List on Time:  ");
                        }
                    }

                }


            }
            catch (Exception Ex)
            {
                CreateErrorFileAndWritErro(Ex, " In UserSection on Time:  ");
            }

        }

        /// <summary>
        /// Gives each division's manager a SecurityUserAuthority link to the authority whose
        /// AuthoritySerial equals the division code. Every division is read on each call, with no
        /// MDT filter. The duplicate check keeps repeated runs from adding rows.
        /// </summary>
        private void UserAuthority()
        {
            try
            {

                List<DivisionModel> Lst = new List<DivisionModel>();
                using (IDbConnection connSource = new SqlConnection(SourceConnection))
                {
                    string query = 
                     @"SELECT  DivisionCode,ManagerCode   
                                from Divisions  ";
                    Lst = connSource.Query<DivisionModel>(query).ToList();
                }


                using (IDbConnection db = new SqlConnection(DestinationConnection))
                {
                    foreach (var item in Lst)
                    {
                        try
                        {

                            var GetSecurityUserCodebyEmpFunquery = @"SELECT SecurityUserCode from dbo.SecurityUser where EmployeeCode=@Code ";
                            // Zero stands for no user here and, on the next lookup, for no
                            // authority. More than one match in either lookup throws, and the
                            // per-division catch logs it and moves on.
                            item.SecurityUserCode = db.Query<int>(GetSecurityUserCodebyEmpFunquery, new { Code = item.ManagerCode }).SingleOrDefault();
                            var GetAuthoritybySeriesquery = @"SELECT AuthorityCode from dbo.AC_Authority where AuthoritySerial=@Code ";
                            item.AuthorityCode = db.Query<int>(GetAuthoritybySeriesquery, new { Code = item.DivisionCode }).SingleOrDefault();


                            var query1 = @"SELECT SecurityUserAuthorityCode from dbo.SecurityUserAuthority where SecurityUserCode=@user and AuthorityCode=@AuthorityCode ";

                            var countSec = db.Query<int>(query1, new { user = item.SecurityUserCode, AuthorityCode = item.AuthorityCode }).Count();


                            // A zero code on either side blocks the insert. For example, a
                            // division whose code matches no AuthoritySerial gets AuthorityCode 0
                            // and is skipped even when its manager has a user.
                            if (countSec == 0 && item.AuthorityCode != 0 && item.SecurityUserCode != 0)
                            {


                                var _InsertQuery = @"INSERT INTO dbo.SecurityUserAuthority " +
                                                " (SecurityUserCode,AuthorityCode) " +
                                                "VALUES" +
                                                "(@SecurityUserCode,@AuthorityCode) ";
                                db.Query<int>(_InsertQuery, new { SecurityUserCode = item.SecurityUserCode, AuthorityCode = item.AuthorityCode });




                            }






                        }
                        catch (Exception Ex)
                        {
                            CreateErrorFileAndWritErro(Ex, " In UserAuthority List on Time:  ");
                        }
                    }

                }


            }
            catch (Exception Ex)
            {
                CreateErrorFileAndWritErro(Ex, " In UserAuthority on Time:  ");
            }

        }
        /// <summary>
        /// Removes from the destination every employee whose EmployeeCode is no longer in the
        /// source Employees table. It also deletes the employee's workflow tracks, security user
        /// with its location and favorite-menu rows, user-employee links, education data and
        /// extended data.
        /// </summary>
        private void DeleteEmployee()
        {
            try
            {
                var Country = System.Configuration.ConfigurationManager.AppSettings["Country"].ToString().ToUpper();
                List<DAL.DestinationTransfer.Employee> LstDestinationEmployee = new List<DAL.DestinationTransfer.Employee>();
                // This connection points at the destination. The method lists
                // every destination employee, then looks each one up in the source.
                using (IDbConnection connDestination = new SqlConnection(DestinationConnection))
                {
                    string query = @"SELECT  EmployeeCode  " +
                "FROM dbo.Employees ";
                    // Only EmployeeCode is selected; the other Employee properties keep their
                    // defaults and are not read.
                    LstDestinationEmployee = connDestination.Query<DAL.DestinationTransfer.Employee>(query).ToList();
                }





                // One source connection serves every existence check. A new destination connection
                // is opened only for an employee that must be removed.
                using (IDbConnection db = new SqlConnection(SourceConnection))
                {
                    foreach (var item in LstDestinationEmployee)
                    {
                        try
                        {

                            var query = @"SELECT EmployeeCode from dbo.Employees where EmployeeCode=@Code ";
                            var Employeecount = db.Query<int>(query, new { Code = item.EmployeeCode }).Count();
                            if (Employeecount == 0)
                            {
                                using (IDbConnection dbDestination = new SqlConnection(DestinationConnection))
                                {
                                    // All deletes for one employee run in one ambient transaction,
                                    // which the connection joins because Dapper opens it inside
                                    // the scope. If any delete throws, Complete is never reached
                                    // and disposing the scope rolls back the deletes already done.
                                    // The catch then logs the error and the loop moves on to the
                                    // next employee.
                                    using (var scope = new System.Transactions.TransactionScope(
                                  System.Transactions.TransactionScopeOption.Required))
                                    {

                                        var queryDeleteWF_EmployeeTrack = @"Delete from dbo.WF_EmployeeTrack where EmployeeId=@EmployeeCode";

                                        dbDestination.Execute(queryDeleteWF_EmployeeTrack, new { EmployeeCode = item.EmployeeCode });

                                        var queryWF_OtherEmployeeTrack = @"Delete from dbo.WF_OtherEmployeeTrack where EmployeeId=@EmployeeCode";

                                        dbDestination.Execute(queryWF_OtherEmployeeTrack, new { EmployeeCode = item.EmployeeCode });



                                        var GetSecurityUserCodebyEmpFunquery = @"SELECT SecurityUserCode from dbo.SecurityUser where EmployeeCode=@Code ";
                                        // The user code is read before the SecurityUser row is
                                        // deleted, since the lookup would find nothing afterwards.
                                        // With no user the code is 0, and the next two deletes
                                        // match SecurityUserCode 0.
                                        var SecurityUserCode = dbDestination.Query<int>(GetSecurityUserCodebyEmpFunquery, new { Code = item.EmployeeCode }).FirstOrDefault();


                                        var queryDeleteSecurityUserLocation = @"Delete from dbo.SecurityUserLocation where SecurityUserCode=@SecurityUserCode";

                                        dbDestination.Execute(queryDeleteSecurityUserLocation, new { SecurityUserCode = SecurityUserCode });


                                        var queryDeleteSecurityUserFavoriteMenu = @"Delete from dbo.SecurityUserFavoriteMenu where SecurityUserCode=@SecurityUserCode";

                                        dbDestination.Execute(queryDeleteSecurityUserFavoriteMenu, new { SecurityUserCode = SecurityUserCode });



                                        var queryDeleteSecurityUser = @"Delete from dbo.SecurityUser where EmployeeCode=@EmployeeCode";

                                        dbDestination.Execute(queryDeleteSecurityUser, new { EmployeeCode = item.EmployeeCode });




                                        var queryDeleteSecurityUserEemployee = @"Delete from dbo.SecurityUserEmployee where EmployeeCode=@EmployeeCode";

                                        dbDestination.Execute(queryDeleteSecurityUserEemployee, new { EmployeeCode = item.EmployeeCode });




                                        var queryDeleteEmployeeEducationData = @"Delete from dbo.EmployeeEducationData where EmployeeCode=@EmployeeCode";

                                        dbDestination.Execute(queryDeleteEmployeeEducationData, new { EmployeeCode = item.EmployeeCode });


                                        var queryDeleteEmployeesExtend = @"Delete from dbo.EmployeesExtend where EmployeeExtendCode=@EmployeeCode";

                                        dbDestination.Execute(queryDeleteEmployeesExtend, new { EmployeeCode = item.EmployeeCode });


                                        // The Employees row goes last, after every other row keyed
                                        // on this employee code has been removed.
                                        var queryDeleteEmployees = @"Delete from dbo.Employees where EmployeeCode=@EmployeeCode";

                                        dbDestination.Execute(queryDeleteEmployees, new { EmployeeCode = item.EmployeeCode });
                                        // The commit happens when the scope is disposed at the end
                                        // of this block, and only because Complete was called.
                                        scope.Complete();

                                    }
                                }
                            }






                        }
                        catch (Exception Ex)
                        {
                            CreateErrorFileAndWritErro(Ex, " In DeleteEmployee List on Time:  ");
                        }
                    }


                }


            }
            catch (Exception Ex)
            {
                CreateErrorFileAndWritErro(Ex, " In DeleteEmployee on Time:  ");
            }

        }
    }
}
