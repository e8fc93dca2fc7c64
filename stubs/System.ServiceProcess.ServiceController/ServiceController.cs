// Stand-in for the Windows service control (System.ServiceProcess.ServiceController): the running
// program stands for the service, so stopping it ends this process.

namespace System.ServiceProcess
{
    public class ServiceController
    {
        public string ServiceName { get; set; }

        /// <summary>
        /// Ends the running program with exit code 1 after saying so on stderr.
        /// </summary>
        public void Stop()
        {
            Console.Error.WriteLine("Service " + ServiceName + " was stopped.");
            Environment.Exit(1);
        }
    }
}
