// The stand-ins' program: serves the vendor's web service (WCF) and the plain HTTP services
// (call lists, Vanco, Unite) on loopback ports given on its command line.
//   mono StandIn.exe --wcf-port N --http-port M [--batches FILE] [--dump DIR (made if missing)]
//                    [--service-version V] [--product-version V] [--service-pack V]
//                    [--credits N] [--calllist-accounts UA1,UA2] [--calllist-agent-key KEY]
//                    [--vanco-user U] [--vanco-password P] [--unite-token T]
// Prints READY once listening, then runs until its stdin closes or it is killed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Threading;

namespace StandIn
{
    public static class Program
    {
        /// <summary>
        /// The --name value options of the command line, by name without the dashes.
        /// </summary>
        public static Dictionary<string, string> Options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The HTTP services, by the first segment of the request path. Each handler writes its
        /// response; the response is closed after it returns.
        /// </summary>
        public static Dictionary<string, Action<HttpListenerContext>> Handlers = new Dictionary<string, Action<HttpListenerContext>>(StringComparer.OrdinalIgnoreCase);

        public static void Main(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
                if (args[i].StartsWith("--"))
                    Options[args[i].Substring(2)] = (i + 1 < args.Length && !args[i + 1].StartsWith("--")) ? args[++i] : "";
            if (Options.ContainsKey("dump"))
                Directory.CreateDirectory(Options["dump"]);

            ServiceHost host = null;
            if (Options.ContainsKey("wcf-port"))
            {
                BasicHttpBinding binding = new BasicHttpBinding();
                binding.MaxReceivedMessageSize = int.MaxValue;
                binding.MaxBufferSize = int.MaxValue;
                binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                host = new ServiceHost(new SSWebServiceStandIn());
                host.AddServiceEndpoint(typeof(BririMex.SSWS.ISSWebService), binding,
                    "http://127.0.0.1:" + Options["wcf-port"] + "/SSWebService.svc");
                host.Open();
            }

            // The HTTP services, one line each: Handlers["name"] = NameService.Handle;
            Handlers["vanco"] = VancoService.Handle;
            Handlers["unite"] = UniteService.Handle;
            Handlers["calllists"] = CallListService.Handle;

            HttpListener listener = null;
            if (Options.ContainsKey("http-port"))
            {
                listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + Options["http-port"] + "/");
                listener.Start();
                new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            }

            Console.WriteLine("READY");
            while (Console.In.ReadLine() != null) { }

            if (listener != null)
                listener.Close();
            if (host != null)
                host.Close();
        }

        private static void Serve(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // closed
                }
                string[] segments = ctx.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                Action<HttpListenerContext> handler;
                try
                {
                    if (segments.Length > 0 && Handlers.TryGetValue(segments[0], out handler))
                        handler(ctx);
                    else
                        ctx.Response.StatusCode = 404;
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    try { ctx.Response.StatusCode = 500; } catch (Exception) { }
                }
                try { ctx.Response.Close(); } catch (Exception) { }
            }
        }
    }
}
