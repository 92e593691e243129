// Stand-in for the game's payments server: POST /iapv answers whether a receipt is paid (never, here:
// any answer but "true" is unpaid), PUT /log/<name> keeps the uploaded log in a folder and answers its name;
// and for the outside hosts the game asks: GET / (the connection ping) answers 200, GET /api/json/utc/now
// the current UTC time as the world clock API did ({"currentDateTime":"..."}).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace PaymentsServer
{
    public class PaymentsServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _logFolder;

        // The validation answer for a request body; unpaid always.
        public Func<string, string> ValidationAnswer = body => "false";

        public PaymentsServer(int port, string logFolder)
        {
            _logFolder = logFolder;
            Directory.CreateDirectory(logFolder);
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            Task.Run(Serve);
        }

        public void Dispose() => _listener.Close();

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            byte[] body;
            using (var memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                body = memory.ToArray();
            }
            string answer = null;
            if (request.HttpMethod == "POST" && path == "/iapv")
                answer = ValidationAnswer(Encoding.UTF8.GetString(body));
            else if (request.HttpMethod == "PUT" && path.StartsWith("/log/") && path.Length > 5)
            {
                var name = Path.GetFileName(Uri.UnescapeDataString(path.Substring(5)));
                File.WriteAllBytes(Path.Combine(_logFolder, name), body);
                answer = name;
            }
            else if (request.HttpMethod == "GET" && path == "/")
                answer = "ok";
            else if (request.HttpMethod == "GET" && path == "/api/json/utc/now")
                answer = "{\"currentDateTime\":\"" + DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture) + "\"}";
            Console.WriteLine($"[PaymentsServer] {request.HttpMethod} {path} -> {answer ?? "404"}");
            context.Response.StatusCode = answer == null ? 404 : 200;
            var bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        // PAYMENTS_PORT (default 5080) and PAYMENTS_LOGS (default ./payments-logs), or the arguments port and folder.
        public static void Main(string[] args)
        {
            var port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PAYMENTS_PORT") ?? "5080");
            var folder = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("PAYMENTS_LOGS") ?? "payments-logs";
            using (new PaymentsServer(port, folder))
            {
                Console.WriteLine($"[PaymentsServer] listening on 127.0.0.1:{port}, logs in {Path.GetFullPath(folder)}");
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }
    }
}
