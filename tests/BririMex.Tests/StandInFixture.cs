/*
 * Starts StandIn.exe under mono once for the whole StandIn collection, on two free loopback ports.
 * It gets a private copy of example/batches.xml and a dump folder inside a temporary work
 * directory. The constructor blocks until the program prints READY, or gives up after 60 seconds,
 * and then points the web-service address setting at the WCF port. Dispose kills the process if it
 * is still running and deletes the work directory with everything dumped into it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;

// The forms' tests answer dialogs through Application.OpenForms and the tests share the settings,
// so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BririMex.Tests
{
    /// <summary>
    /// Runs the stand-ins' program (stubs/Server, StandIn.exe) on free loopback ports for the tests
    /// of the "StandIn" collection and points the web-service address setting at it.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        public int WcfPort { get; }
        public int HttpPort { get; }
        public string HttpBase { get { return "http://127.0.0.1:" + HttpPort + "/"; } }
        public string DumpDir { get; }
        public string WebServiceAddress { get { return "http://127.0.0.1:" + WcfPort + "/SSWebService.svc"; } }

        private readonly Process mProcess;
        private readonly string mstrWork;

        public StandInFixture()
        {
            // CodeBase is a URI, and LocalPath turns it into a file path; this bin folder is also
            // the working directory StandIn.exe starts in.
            string strBin = Path.GetDirectoryName(new Uri(typeof(StandInFixture).Assembly.CodeBase).LocalPath);
            string strRoot = strBin;
            while (!File.Exists(Path.Combine(strRoot, "example", "batches.xml")))
                strRoot = Path.GetDirectoryName(strRoot);

            mstrWork = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
            DumpDir = Path.Combine(mstrWork, "dump");
            Directory.CreateDirectory(mstrWork);
            string strBatches = Path.Combine(mstrWork, "batches.xml");
            File.Copy(Path.Combine(strRoot, "example", "batches.xml"), strBatches);

            WcfPort = FreePort();
            HttpPort = FreePort();
            // TransmitTests reads back what each upload delivered from the dump folder given here.
            ProcessStartInfo psi = new ProcessStartInfo("mono",
                string.Format("StandIn.exe --wcf-port {0} --http-port {1} --batches \"{2}\" --dump \"{3}\" --vanco-user VUSER --vanco-password VPASS --unite-token UTOKEN --credits 500 --calllist-accounts UA1,UA2 --calllist-agent-key AK-TEST", WcfPort, HttpPort, strBatches, DumpDir))
            {
                WorkingDirectory = strBin,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            mProcess = Process.Start(psi);
            Task<bool> ready = Task.Run(() =>
            {
                string strLine;
                // ReadLine returns null once the process closes its output, so exiting before
                // READY ends the loop with false instead of hanging.
                while ((strLine = mProcess.StandardOutput.ReadLine()) != null)
                    if (strLine == "READY")
                        return true;
                return false;
            });
            // If the wait runs out or the output ends without READY, Dispose stops the process and
            // removes the work directory before the exception is thrown.
            if (!ready.Wait(TimeSpan.FromSeconds(60)) || !ready.Result)
            {
                Dispose();
                throw new InvalidOperationException("StandIn.exe did not start");
            }
            Properties.Settings.Default["SSWebServiceAddress"] = WebServiceAddress;
        }

        internal static int FreePort()
        {
            // Port 0 lets the system pick a free port, and the listener stops at once so
            // StandIn.exe can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int intPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return intPort;
        }

        public void Dispose()
        {
            if (!mProcess.HasExited)
                mProcess.Kill();
            mProcess.Dispose();
            Directory.Delete(mstrWork, true);
        }
    }

    /// <summary>
    /// xUnit creates one StandInFixture for all classes marked with this collection, passes it to
    /// their constructors and disposes it after the last one.
    /// </summary>
    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandInFixture> { }
}
