/*
 * Chooses one job of the transfer repository by the first command-line argument, turns any further
 * arguments into numbers, dates or an Employee, runs the job and prints its result. The repository
 * gets the Source and Destination connection strings from the application configuration before any
 * job is chosen. Jobs that return nothing print "done". The exit code gives the outcome: 0 when
 * the job ran, 1 when it threw, and 2 when the first argument names no job.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using BLL.TransferData;
using DAL.DestinationTransfer;

namespace TransferService
{
    /// <summary>
    /// Stands for the Windows service: runs the one job named on the command line with the
    /// connection strings and settings of App.config, and prints what the job returns.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The usage text printed when the first argument is missing or names no job; arguments in
        /// brackets are optional.
        /// </summary>
        private const string Jobs = "BasiData | CurrenciesTransfer | ContractsTransfer | SalaryDetailsTransfer | DeleteSalaryDetailsBandCodeTransfer | EmployeeTransfer | GeneratorRandomPassword | GenerateActivDirectory [<code> <name> <email>] | RequstApproval | PaySlip <date> | X_SalaryTransfer <y> <m> <d> | X_EmployeeTransfer <y> <m> <d> | DashBoard | GetEmployeeAttendance <code> <y> <m> | GetEmployeeResultNet <code> <y> <m> <calc> | SendMail <to> <subject> <body>";

        public static int Main(string[] args)
        {
            // The databases, the error file and the directory store are kept beside the program.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            // The repository is built before the try, so both connection strings are read for
            // every run, including a run that ends in the usage message.
            var repository = new TransferBasicDataRepositry(ConfigurationManager.ConnectionStrings["Source"].ConnectionString, ConfigurationManager.ConnectionStrings["Destination"].ConnectionString);
            var job = args.Length > 0 ? args[0] : string.Empty;
            // Reads argument i as an int; a missing argument throws IndexOutOfRangeException and a
            // non-number throws FormatException, and both end in the catch below with exit code 1.
            Func<int, int> number = i => int.Parse(args[i]);
            object result;
            try
            {
                switch (job)
                {
                    case "BasiData": result = repository.BasiData(); break;
                    case "CurrenciesTransfer": repository.CurrenciesTransfer(); result = "done"; break;
                    case "ContractsTransfer": repository.ContractsTransfer(); result = "done"; break;
                    case "SalaryDetailsTransfer": repository.SalaryDetailsTransfer(); result = "done"; break;
                    case "DeleteSalaryDetailsBandCodeTransfer": repository.DeleteSalaryDetailsBandCodeTransfer(); result = "done"; break;
                    case "EmployeeTransfer": repository.EmployeeTransfer(); result = "done"; break;
                    case "GeneratorRandomPassword": result = repository.GeneratorRandomPassword(); break;
                    // With a code, a name and an email given, the directory account is made for
                    // that one Employee; with fewer arguments the unguarded case below runs
                    // instead, which is why that case has to follow this one.
                    case "GenerateActivDirectory" when args.Length > 3:
                        repository.GenerateActivDirectory(new Employee { EmployeeCode = number(1), Name = args[2], EMail = args[3] }); result = "done"; break;
                    case "GenerateActivDirectory": repository.GenerateActivDirectory(); result = "done"; break;
                    case "RequstApproval": repository.RequstApproval(); result = "done"; break;
                    case "PaySlip": repository.PaySlip(DateTime.Parse(args[1])); result = "done"; break;
                    case "X_SalaryTransfer": repository.X_SalaryTransfer(number(1), number(2), number(3), DateTime.Today); result = "done"; break;
                    case "X_EmployeeTransfer": repository.X_EmployeeTransfer(number(1), number(2), number(3), DateTime.Today); result = "done"; break;
                    case "DashBoard": result = repository.DashBoard(); break;
                    case "GetEmployeeAttendance":
                        // Each returned row becomes one line of tab-separated Name=Value pairs,
                        // read by reflection from the row's public properties, so any row type
                        // prints without its own formatter.
                        result = string.Join(Environment.NewLine, repository.GetEmployeeAttendance(number(1), number(2), number(3))
                            .Select(row => string.Join("\t", row.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(row)))));
                        break;
                    // The calc argument must fit a byte (0 to 255); 256 throws OverflowException,
                    // which ends with exit code 1.
                    case "GetEmployeeResultNet": result = repository.GetEmployeeResultNet(number(1), number(2), number(3), byte.Parse(args[4])); break;
                    case "SendMail": result = repository.SendMail(args[1], args[3], args[2]); break;
                    default:
                        Console.Error.WriteLine("Usage: TransferService " + Jobs);
                        return 2;
                }
            }
            catch (Exception exception)
            {
                // A failing job (for example a directory account that already exists) is reported, not thrown.
                Console.Error.WriteLine(job + " failed: " + exception.Message);
                return 1;
            }
            Console.WriteLine(result);
            return 0;
        }
    }
}
