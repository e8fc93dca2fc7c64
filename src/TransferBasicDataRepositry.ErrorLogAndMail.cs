/*
 * Provides a repository's side jobs: month-overflow arithmetic for attendance periods, database
 * reads of attendance rows, net pay and the period start day, a daily error log, mail sending, a
 * one-off unit-number copy and Razor template rendering. Logging ties most of these together at
 * run time. Each write to Error\Error<date>.txt first deletes logs 7 to 16 days old. When today's
 * file reaches the size set in app settings, it is mailed through the static SendMail, at most
 * once a day as recorded by a SendMail<date>.txt marker. Once the file passes the larger limit,
 * the Windows service is stopped. Every query opens its own connection from DestinationConnection
 * or SourceConnection.
 */
using Dapper;
using DAL.DestinationTransfer;
using DAL.TransferData;
using Models.Admin;
using RazorEngine;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.IO;
using System.Globalization;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices;

namespace BLL.TransferData
{
    public partial class TransferBasicDataRepositry : BaseRepository
    {
        #region Attendance Report

        /// <summary>
        ///  بناء على مدخل شهر خللي تاريخ من ليوم الطلب
        /// </summary>
        private static void HandleStartPeriodFromOne(int currentYear, int currentMonth, DateTime timeSheetDate, int[] monthes31, double dayWillUpdate, ref double dayUpdate, ref DateTime updateDate)
        {
            // Treats dayWillUpdate as a day number that may run past the end of currentMonth. When
            // it does, dayUpdate becomes the overflow into the next month and updateDate moves one
            // month past timeSheetDate. Otherwise both ref arguments keep what the caller passed,
            // as they do for every value below 29. Months in monthes31 count as 31 days; February
            // counts as 29 when currentYear is divisible by 4 and 28 otherwise; every other month
            // counts as 30.
            if (dayWillUpdate == 29)
            {
                if (currentMonth == 2)
                {
                    dayUpdate = currentYear % 4 == 0 ? dayWillUpdate - 29 : dayWillUpdate - 28;
                    updateDate = timeSheetDate.AddMonths(1);
                }
            }
            else if (dayWillUpdate == 30)
            {
                if (currentMonth == 2)
                {
                    // Example: 30 in February 2023 (2023 % 4 is 3) gives 30 - 28 = 2, and
                    // updateDate becomes one month after timeSheetDate.
                    dayUpdate = currentYear % 4 == 0 ? dayWillUpdate - 29 : dayWillUpdate - 28;
                    updateDate = timeSheetDate.AddMonths(1);
                }

            }
            else if (dayWillUpdate == 31)
            {
                if (currentMonth == 2)
                {
                    dayUpdate = currentYear % 4 == 0 ? dayWillUpdate - 29 : dayWillUpdate - 28;
                    updateDate = timeSheetDate.AddMonths(1);
                }
                else
                {
                    // Example: 31 in a month outside monthes31 gives 31 - 30 = 1; in a month
                    // listed in monthes31 nothing changes.
                    if (!monthes31.Contains(currentMonth))
                    {
                        dayUpdate = dayWillUpdate - 30;
                        updateDate = timeSheetDate.AddMonths(1);
                    }
                }

            }
            else if (dayWillUpdate > 31)
            {
                // Past 31 the day overflows in every month, so updateDate always moves. For
                // example, 33 gives 2 for a month in monthes31, 5 for February of a year not
                // divisible by 4, and 3 for any other month.
                if (monthes31.Contains(currentMonth))
                {
                    dayUpdate = dayWillUpdate - 31;
                }
                else if (currentMonth == 2)
                {
                    dayUpdate = currentYear % 4 == 0 ? dayWillUpdate - 29 : dayWillUpdate - 28;
                }
                else
                {
                    dayUpdate = dayWillUpdate - 30;
                }
                updateDate = timeSheetDate.AddMonths(1);
            }
        }

        /// <summary>
        ///  بناء على مدخل من اخر يوم
        /// </summary>
        private static void HandleStartPeriodFromOther(int currentYear, int currentMonth, DateTime timeSheetDate, int[] monthes31, double dayWillUpdate, ref double dayUpdate, ref DateTime updateDate)
        {
            // Same rules as HandleStartPeriodFromOne, but the month length comes from the month
            // before timeSheetDate. Example: timeSheetDate in March 2023 with 30 is measured
            // against February 2023, giving dayUpdate 2 and updateDate in April. For January,
            // AddMonths(-1) also moves currentYear back a year. These are value parameters, so the
            // caller's variables are unchanged.
            currentMonth = timeSheetDate.AddMonths(-1).Month;
            currentYear = timeSheetDate.AddMonths(-1).Year;
            if (dayWillUpdate == 29)
            {
                if (currentMonth == 2)
                {
                    dayUpdate = currentYear % 4 == 0 ? dayWillUpdate - 29 : dayWillUpdate - 28;
                    updateDate = timeSheetDate.AddMonths(1);
                }
            }
            else if (dayWillUpdate == 30)
            {
                if (currentMonth == 2)
                {
                    dayUpdate = currentYear % 4 == 0 ? dayWillUpdate - 29 : dayWillUpdate - 28;
                    updateDate = timeSheetDate.AddMonths(1);
                }

            }
            else if (dayWillUpdate == 31)
            {
                if (currentMonth == 2)
                {
                    dayUpdate = currentYear % 4 == 0 ? dayWillUpdate - 29 : dayWillUpdate - 28;
                    updateDate = timeSheetDate.AddMonths(1);
                }
                else
                {
                    if (!monthes31.Contains(currentMonth))
                    {
                        dayUpdate = dayWillUpdate - 30;
                        updateDate = timeSheetDate.AddMonths(1);
                    }
                }

            }
            else if (dayWillUpdate > 31)
            {
                if (monthes31.Contains(currentMonth))
                {
                    dayUpdate = dayWillUpdate - 31;
                }
                else if (currentMonth == 2)
                {
                    dayUpdate = currentYear % 4 == 0 ? dayWillUpdate - 29 : dayWillUpdate - 28;
                }
                else
                {
                    dayUpdate = dayWillUpdate - 30;
                }
                updateDate = timeSheetDate.AddMonths(1);
            }
        }
        #endregion
        public List<TimeAttendance> GetEmployeeAttendance(int employeeCode, int year, int month)
        {
            // Example: year 2024 and month 3 read table TimeAttend202403; a month with no such
            // table makes the query throw, and the catch below handles that.
            var tablename = "TimeAttend" + year.ToString() + month.ToString("00");
            List<TimeAttendance> lstAttendance;
            try
            {
                using (IDbConnection conn = new SqlConnection(DestinationConnection))
                {

                    // Left joins give one row per matching approved permission, so a date can
                    // repeat. Rows without a permission have null permission names. Year and month
                    // only choose the table; all of the employee's rows in it are read.
                    lstAttendance = conn.Query<TimeAttendance>(
                        @"SELECT Date,AcTimeIn,AcTimeOut,ComeLateMinutes,OutEarlyMinutes ,TimeIn2,TimeOut2,VacationType.Arabic_Name,VacationType.Name,DateHijri,TimePermissionsTypes.Arabic_Name PermNameAr,TimePermissionsTypes.Name PermNameEn,TotalMinutes  FROM dbo." + tablename + " as time left join VacationType  on time.VacationCode=VacationType.VacationCode " +
                        " left join WF_PermissionRequest on WF_PermissionRequest.PermissionsDate=time.Date and WF_PermissionRequest.EmployeeId=time.EmployeeCode  " +
                        " and WF_PermissionRequest.HRApproval=1 left join TimePermissionsTypes on TimePermissionsTypes.TimePermissionsSystemTypeCode= WF_PermissionRequest.TimePermissionCode where time.EmployeeCode=@code "
                        , new { code = employeeCode }
                    ).ToList();
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here, so an empty list cannot tell an empty month apart from
                // an error.
                lstAttendance = new List<TimeAttendance>();

            }
            return lstAttendance;
        }
        public decimal GetEmployeeResultNet(int employeeCode, int year, int month, byte calclateNo)
        {
            decimal resultNet;
            try
            {
                using (IDbConnection conn = new SqlConnection(DestinationConnection))
                {
                    // calclateNo picks the pay run. Values above 1 read column Net<n> of
                    // ResultNetExtension, so 3 reads Net3; 0 and 1 read Net from the per-year
                    // table, for example ResultNet2024.
                    if (calclateNo > 1)
                    {

                        resultNet = conn.Query<decimal>(
                        "SELECT Net" + calclateNo + " from ResultNetExtension where EmployeeCode=@code and PYear=@year and Period=@month ", new { code = employeeCode, month = month, year = year }
                    ).FirstOrDefault();
                    }
                    else
                    {
                        resultNet = conn.Query<decimal>(
                         "SELECT Net  from ResultNet" + year + " where EmployeeCode=@code and PYear=@year and Period=@month ", new { code = employeeCode, month = month, year = year }
                     ).FirstOrDefault();
                    }

                }
            }
            catch (Exception ex)
            {
                // A missing row also gives 0 through FirstOrDefault, so 0 stands for both no data
                // and any failure.
                resultNet = 0;

            }
            return resultNet;
        }
        private int GetDestinationStratDay()
        {
            int startDay;
            using (IDbConnection conn = new SqlConnection(DestinationConnection))
            {
                // With no StartPeriodTransaction row FirstOrDefault returns 0. There is no catch
                // here, so connection and conversion errors reach the caller.
                startDay = conn.Query<int>(
                    "SELECT ConfigValue  from ConfigParameter where ConfigKey=@name", new { name = "StartPeriodTransaction" }
                ).FirstOrDefault();

            }
            return startDay;
        }
        private int ConvertBoolToInt(bool value)
        {
            return value == true ? 1 : 0;
        }
        public void Dispose()
        {
            _destinationEntities.Dispose();

            _sourceEntities.Dispose();
        }

        #region Create Error File
        public static string ServiceName
        {
            get
            {
                try
                {
                    // A missing key makes AppSettings return null and ToString throw, so the catch
                    // supplies the default name; this name chooses which service gets stopped when
                    // the log grows too large.
                    return System.Configuration.ConfigurationManager.AppSettings["ServiceName"].ToString();
                }
                catch (Exception ex)
                {
                    return "HrSync.TransferData";
                }
            }
        }
        public static int FileErrorLengthByByteToSendMail
        {
            get
            {
                try
                {
                    // The setting is in megabytes and is turned into bytes: 10 becomes 10 * 1024 *
                    // 1024 = 10485760, the same as the fallback for a missing or non-numeric
                    // value. From 2048 upward the product no longer fits in an int.
                    return Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["FileErrorLengthByMBToSendMail"].ToString()) * 1024 * 1024;
                }
                catch (Exception ex)
                {
                    return 10485760;
                }
            }
        }
        public static int MaxFileErrorLengthByByte
        {
            get
            {
                try
                {
                    // Same conversion as above; the fallback 104857600 is 100 MB, and reaching it
                    // stops the service in CreateErrorFileAndWritErro.
                    return Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["MaxFileErrorLengthByMB"].ToString()) * 1024 * 1024;
                }
                catch (Exception ex)
                {
                    return 104857600;
                }
            }
        }
        public static string EmailSupport
        {
            get
            {
                try
                {
                    // Receives the error log from the static SendMail; a missing key gives the
                    // fixed fallback address.
                    return System.Configuration.ConfigurationManager.AppSettings["EmailSupport"].ToString();
                }
                catch (Exception ex)
                {
                    return "support@hrsync.example";
                }
            }
        }
        public static bool IsSendMail
        {
            get
            {
                try
                {
                    // Convert.ToBoolean accepts "true" or "false" in any letter case; a missing
                    // key or any other text turns mail off.
                    return Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["SendMail"].ToString());
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Appends one entry to today's Error\Error&lt;yyyy-MM-dd&gt;.txt under the application
        /// base directory, after housekeeping on the log as it stood before this write. The Error
        /// folder must already exist, because neither CreateText nor StreamWriter creates
        /// directories. Any exception thrown here escapes to the caller.
        /// </summary>
        private static void CreateErrorFileAndWritErro(Exception ex, string asyncError)
        {
            // The Gregorian calendar and a yyyy-MM-dd short date make ToString(gregorianDateFormat) begin with
            // the same date text used in the file names below. The general format puts the short
            // date first, so Substring(0, 10) keeps only the date.
            DateTimeFormatInfo gregorianDateFormat = new CultureInfo("ar-eg", false).DateTimeFormat;
            gregorianDateFormat.Calendar = new GregorianCalendar();
            gregorianDateFormat.ShortDatePattern = "yyyy-MM-dd";

            // Deletes one file name per day from 7 to 16 days back; logs older than 16 days are
            // not looked at.
            for (int i = 7; i < 17; i++)
            {
                var fileOldDay = @"\Error\Error" + DateTime.Now.AddDays(-i).ToString(gregorianDateFormat).Substring(0, 10) + ".txt";


                if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + fileOldDay))
                    System.IO.File.Delete(AppDomain.CurrentDomain.BaseDirectory + fileOldDay);
            }
            StreamWriter sw;
            var fileDay = @"\Error\Error" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
            if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + fileDay))
            {
                FileInfo f = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + fileDay);
                // Mail is tried only while the file lies between the mail threshold and 5500 bytes
                // above it, so a single write that carries the file across the whole band skips
                // the mail. With the 10 MB default the band is 10485760 to 10491260 bytes.
                if (f.Length >= FileErrorLengthByByteToSendMail && f.Length <= FileErrorLengthByByteToSendMail + 5500)
                {
                    // Today's SendMail marker, written once a mail went out, blocks a second mail
                    // on the same day. Yesterday's marker is deleted so that markers do not pile up.
                    var fileSendDay = @"\Error\SendMail" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
                    var fileOldSendDay = @"\Error\SendMail" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + ".txt";
                    var status = false;
                    if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + fileOldSendDay))
                    {
                        System.IO.File.Delete(AppDomain.CurrentDomain.BaseDirectory + fileOldSendDay);

                    }
                    if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + fileSendDay))
                    {
                        status = true;
                    }
                    // IsSendMail is tested first, so with mail off neither SendMail nor the marker
                    // runs. The marker is written only when SendMail returns true, so a failed
                    // send is tried again on the next error while the file is still in the band.
                    if (IsSendMail && !status && SendMail())
                    {
                        StreamWriter strsendMail = System.IO.File.CreateText(AppDomain.CurrentDomain.BaseDirectory + fileSendDay);
                        strsendMail.Close();
                    }
                }
                // Stopping is requested before this entry is written, and the entry is still
                // appended below. ServiceController.Stop throws if the service cannot be found or
                // stopped, and that exception leaves this method.
                if (f.Length >= MaxFileErrorLengthByByte)
                {
                    ServiceController srcv = new ServiceController();
                    srcv.ServiceName = TransferBasicDataRepositry.ServiceName;

                    srcv.Stop();
                }
            }


            if (!System.IO.File.Exists(@AppDomain.CurrentDomain.BaseDirectory + fileDay))
            {
                //create a file to write to.
                sw = System.IO.File.CreateText(@AppDomain.CurrentDomain.BaseDirectory + fileDay);
                // An entry is CRLF, the exception's full text, the caller's label, the current
                // time and CRLF. Labels ending in "on Time:" are therefore followed directly by
                // the time.
                sw.Write("\r\n" + ex.ToString() + asyncError + DateTime.Now.ToString() + "\r\n");
                sw.Close();

            }
            else
            {
                sw = new StreamWriter(@AppDomain.CurrentDomain.BaseDirectory + fileDay, true);
                sw.Write("\r\n" + ex.ToString() + asyncError + DateTime.Now.ToString() + "\r\n");
                sw.Close();
            }
        }
        /// <summary>
        /// Same housekeeping and write as the overload above, for messages without an exception.
        /// Here FileInfo.Exists guards both size checks in place of an enclosing File.Exists test,
        /// and the entry holds only the text and the time.
        /// </summary>
        private static void CreateErrorFileAndWritErro(string asyncError)
        {
            DateTimeFormatInfo gregorianDateFormat = new CultureInfo("ar-eg", false).DateTimeFormat;
            gregorianDateFormat.Calendar = new GregorianCalendar();
            gregorianDateFormat.ShortDatePattern = "yyyy-MM-dd";

            for (int i = 7; i < 17; i++)
            {
                var fileOldDay = @"\Error\Error" + DateTime.Now.AddDays(-i).ToString(gregorianDateFormat).Substring(0, 10) + ".txt";


                if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + fileOldDay))
                    System.IO.File.Delete(AppDomain.CurrentDomain.BaseDirectory + fileOldDay);
            }
            StreamWriter sw;
            var fileDay = @"\Error\Error" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";

            FileInfo f = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + fileDay);
            if (f.Exists && f.Length >= FileErrorLengthByByteToSendMail && f.Length <= FileErrorLengthByByteToSendMail + 5500)
            {
                var fileSendDay = @"\Error\SendMail" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
                var fileOldSendDay = @"\Error\SendMail" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + ".txt";
                var status = false;
                if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + fileOldSendDay))
                {
                    System.IO.File.Delete(AppDomain.CurrentDomain.BaseDirectory + fileOldSendDay);

                }
                if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + fileSendDay))
                {
                    status = true;
                }
                if (IsSendMail && !status && SendMail())
                {
                    StreamWriter strsendMail = System.IO.File.CreateText(AppDomain.CurrentDomain.BaseDirectory + fileSendDay);
                    strsendMail.Close();
                }
            }
            if (f.Exists && f.Length >= MaxFileErrorLengthByByte)
            {
                ServiceController srcv = new ServiceController();
                srcv.ServiceName = TransferBasicDataRepositry.ServiceName;

                srcv.Stop();
            }


            if (!System.IO.File.Exists(@AppDomain.CurrentDomain.BaseDirectory + fileDay))
            {
                //create a file to write to.
                sw = System.IO.File.CreateText(@AppDomain.CurrentDomain.BaseDirectory + fileDay);
                sw.Write("\r\n" + asyncError + DateTime.Now.ToString() + "\r\n");
                sw.Close();

            }
            else
            {
                sw = new StreamWriter(@AppDomain.CurrentDomain.BaseDirectory + fileDay, true);
                sw.Write("\r\n" + asyncError + DateTime.Now.ToString() + "\r\n");
                sw.Close();
            }
        }
        /// <summary>
        /// Mails today's error file as an attachment to EmailSupport and returns whether Send
        /// completed. Any exception gives false and no marker is written: a missing file, a missing
        /// DatabaseNameSource setting or an SMTP failure all count.
        /// </summary>
        private static bool SendMail()
        {
            try
            {
                // Host and port come from SupportMailHost and SupportMailPort, with fixed
                // fallbacks when a key is absent; a non-numeric port throws inside the try and
                // yields false.
                using (SmtpClient client = new SmtpClient(ConfigurationManager.AppSettings["SupportMailHost"] ?? "smtp.sendgrid.net", Convert.ToInt32(ConfigurationManager.AppSettings["SupportMailPort"] ?? "587")))
                using (MailMessage message = new MailMessage())
                {
                    message.From = new MailAddress("errors@hrsync.example", "errors@hrsync.example");
                    MailAddress toAdd = new MailAddress(TransferBasicDataRepositry.EmailSupport);
                    message.To.Add(toAdd); var fileDay = @"\Error\Error" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
                    Attachment attach = new Attachment(AppDomain.CurrentDomain.BaseDirectory + fileDay);
                    if (attach != null)
                    {
                        message.Attachments.Add(attach);
                    }
                    string body = @"Kindly find attached ";
                    // The body goes in as an HTML alternate view, not through message.Body.
                    AlternateView plainView = ConvertEmailBodyToAlternateView(body);
                    message.AlternateViews.Add(plainView);
                    message.Subject = "Error File To " + System.Configuration.ConfigurationManager.AppSettings["DatabaseNameSource"].ToString();
                    message.IsBodyHtml = true;

                    client.UseDefaultCredentials = false;
                    client.Credentials = new NetworkCredential("apikey", "<SENDGRID_API_KEY>");

                    client.DeliveryMethod = SmtpDeliveryMethod.Network;
                    client.EnableSsl = true;

                    // int.MaxValue milliseconds is about 24.8 days, so Send effectively waits
                    // until the server answers or the connection drops, and the logging call that
                    // triggered it waits too.
                    client.Timeout = int.MaxValue;
                    client.Send(message);
                    return true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Sends an HTML message to one address using mail settings read from the database on every
        /// call. Returns true once Send returns, and false on any exception, such as a malformed
        /// address or an unparsable port or SSL value.
        /// </summary>
        public bool SendMail(string tomail,string body,string subject)
        {
            try
            {
                var config = GetPaySlipMailConfig();
                // This sets the allowed TLS versions for the whole process, not just this client,
                // so later connections elsewhere in the service are affected too.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
                using (SmtpClient client = new SmtpClient(config.HostName, Convert.ToInt32(config.Port)))
                using (MailMessage message = new MailMessage())
                {
                    // The sender address is the MailUserName value, shown with MailSenderName, so
                    // MailUserName must parse as an address or MailAddress throws.
                    message.From = new MailAddress(config.UserName, config.DisplayName);
                    MailAddress toAdd = new MailAddress(tomail);
                    message.To.Add(toAdd);
                    AlternateView plainView = ConvertEmailBodyToAlternateView(body);
                    message.AlternateViews.Add(plainView);
                    message.Subject = subject;
                    message.IsBodyHtml = true;
                    // The host named in this check gets a fixed credential. Any other host logs in
                    // with MailUserName and MailPassword only when both are non-empty; otherwise
                    // the client sends no credentials.
                    if (config.HostName == "smtp.sendgrid.net")
                    {
                        client.UseDefaultCredentials = false;
                        client.Credentials = new NetworkCredential("apikey", "<SENDGRID_API_KEY>");
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(config.UserName) && !string.IsNullOrEmpty(config.Password))
                        {
                            client.UseDefaultCredentials = false;
                            client.Credentials = new NetworkCredential(config.UserName, config.Password);
                        }
                    }
                    client.DeliveryMethod = SmtpDeliveryMethod.Network;
                    // Without a MailIsEnableSSL setting the connection uses SSL.
                    client.EnableSsl = string.IsNullOrEmpty(config.IsEnableSSL) || Convert.ToBoolean(config.IsEnableSSL);
                    client.Timeout = int.MaxValue;
                    client.Send(message);
                    return true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Wraps the body as a text/html view with a null encoding argument; both mail methods
        /// attach their body this way and also set IsBodyHtml.
        /// </summary>
        private static AlternateView ConvertEmailBodyToAlternateView(string body)
        {
            return AlternateView.CreateAlternateViewFromString(body, null, "text/html");
        }
        /// <summary>
        /// Copies UnitNumber from every destination WF_VacationRequest row to the source
        /// VacationRequest rows with the same employee, FromDate and ToDate, triggered by
        /// DBScript\FixUnitNo.txt. The file is split on GO lines, but the pieces are not executed;
        /// each non-empty piece runs one full copy. The file is then deleted, so the copy runs once
        /// each time the file is put in place. An empty file is just deleted, and a missing file
        /// throws on the first read and is logged by the outer catch.
        /// </summary>
        private void UpdateUnitNumber()
        {
            try
            {
                var scriptFilePath = AppDomain.CurrentDomain.BaseDirectory + @"DBScript\FixUnitNo.txt";

                if (File.ReadAllText(scriptFilePath).Length > 0)
                {
                    var scriptQuery = File.ReadAllText(scriptFilePath);
                    // With Multiline the pattern matches a line holding only GO, in any letter
                    // case, with optional surrounding whitespace.
                    string[] arrSqlCommands = Regex.Split(scriptQuery,
                          @"^\s*GO\s*$",
                          RegexOptions.Multiline | RegexOptions.IgnoreCase);

                    foreach (string s in arrSqlCommands)
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(s))
                            {
                                var ListUpdate = new List<VacationRequest>(); using (IDbConnection conn = new SqlConnection(DestinationConnection))
                                {

                                    ListUpdate = conn.Query<VacationRequest>(
                                        "SELECT  EmployeeId,  FromDate, ToDate ,UnitNumber from WF_VacationRequest  "
                                        , null
                                    ).ToList();
                                }
                                foreach (var item in ListUpdate)
                                {
                                    // A new source connection is opened for each row, so the copy
                                    // makes one round trip per destination request.
                                    using (IDbConnection conn = new SqlConnection(SourceConnection))
                                    {
                                        // Dapper takes @UnitNumber, @FromDate, @ToDate and
                                        // @EmployeeId from the item's properties of the same
                                        // names; EmployeeId is compared with the source column
                                        // EmployeeCode.
                                        var updateQuery = "UPDATE VacationRequest SET UnitNumber = @UnitNumber where FromDate=@FromDate and ToDate=@ToDate and EmployeeCode=@EmployeeId ";
                                        conn.Execute(updateQuery, item);
                                    }

                                }
                            }
                        }
                        catch (Exception exx)
                        {
                            // A failure stops only the current piece; later pieces still run, and
                            // the file is still deleted afterwards.
                            CreateErrorFileAndWritErro(exx, " In UpdateUnitNumber List on Time:  ");

                        }
                    }


                }
                if (File.Exists(scriptFilePath))
                {
                    File.Delete(scriptFilePath);
                }
            }
            catch (Exception ex)
            {
                CreateErrorFileAndWritErro(ex, " In UpdateUnitNumber General on Time:  ");

            }

        }

        #endregion

        #region Mail
        private MailConfig GetPaySlipMailConfig()
        {
            // Reads seven mail settings through a new CommonRepositry over both connection strings
            // on every call. Values are stored as returned, so the port and SSL flag stay text
            // until SendMail converts them.
            var commonRepositry = new CommonRepositry(SourceConnection, DestinationConnection);
            MailConfig mailConfig = new MailConfig();
            mailConfig.HostName = commonRepositry.GetConfigValue("MailHost");
            mailConfig.UserName = commonRepositry.GetConfigValue("MailUserName");
            mailConfig.FromAddress = commonRepositry.GetConfigValue("FromAddress");
            mailConfig.Password = commonRepositry.GetConfigValue("MailPassword");
            mailConfig.Port = commonRepositry.GetConfigValue("MailPort");
            mailConfig.DisplayName = commonRepositry.GetConfigValue("MailSenderName");
            mailConfig.IsEnableSSL = commonRepositry.GetConfigValue("MailIsEnableSSL");
            return mailConfig;
        }
        #endregion

        public static string RazorParse(string body, object model)
        {
            // Prepends an @model line naming the model's full type, so the template is typed to
            // that model. For example, a VacationRequest model gives the first line "@model
            // BLL.TransferData.VacationRequest". A null model throws at GetType.
            string templ = "@model " + model.GetType().FullName + Environment.NewLine + body;
            return Razor.Parse(templ, model);
        }
    }
    
}
