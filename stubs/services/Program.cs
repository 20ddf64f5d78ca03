// Stand-in for the outside web services (tax authority e-fatura and transport documents, time zone, dashboard/usage
// report, ...): one HttpListener program on http://127.0.0.1:18080/ (port: env OBROTRA_SERVICES_PORT). Each service
// is a class in its own file of this folder implementing IServiceStandIn; a request goes to the class whose Prefix
// is the longest one that starts the URL path (compared without case). SmtpService also opens an SMTP port.
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Services
{
    public interface IServiceStandIn
    {
        /// <summary>URL path prefix served, e.g. "/fews/faturas".</summary>
        string Prefix { get; }
        void Handle(HttpListenerContext ctx);
    }

    public static class Program
    {
        public static int Main()
        {
            string port = Environment.GetEnvironmentVariable("OBROTRA_SERVICES_PORT") ?? "18080";
            var services = typeof(Program).Assembly.GetTypes()
                .Where(t => typeof(IServiceStandIn).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract)
                .Select(t => (IServiceStandIn)Activator.CreateInstance(t))
                .OrderByDescending(s => s.Prefix.Length).ToList();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Listening on http://127.0.0.1:" + port + "/ : " + string.Join(", ", services.Select(s => s.Prefix)));
            while (true)
            {
                var ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx, services));
            }
        }

        static void Serve(HttpListenerContext ctx, System.Collections.Generic.List<IServiceStandIn> services)
        {
            string path = ctx.Request.Url.AbsolutePath;
            Console.WriteLine(DateTime.Now.ToString("s") + " " + ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery);
            try
            {
                var service = services.FirstOrDefault(s => path.StartsWith(s.Prefix, StringComparison.OrdinalIgnoreCase));
                if (service != null) service.Handle(ctx);
                else Reply(ctx, 404, "No stand-in for " + path + "; served: " + string.Join(", ", services.Select(s => s.Prefix)));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                try { Reply(ctx, 500, ex.Message); } catch { }
            }
            finally { try { ctx.Response.Close(); } catch { } }
        }

        /// <summary>Writes a text reply (services may use it for their errors).</summary>
        public static void Reply(HttpListenerContext ctx, int status, string text, string contentType = "text/plain; charset=utf-8")
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
