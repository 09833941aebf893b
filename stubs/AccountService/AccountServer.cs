// Stand-in for the maker's account and serial service (a sign-in server is not rebuilt). It listens
// on a 127.0.0.1 prefix and answers from its own data file:
//   POST /login {Email, Password, RememberMe} -> 200 {Email, Teams}, 401 wrong password, 404 unknown account
//   GET /serials/{serial} -> 200 {Code}, the code the data holds for the serial, 0 for an unknown one
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DraveFen.AccountService
{
    public sealed class AccountServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string dataFile;

        public AccountServer(string prefix, string dataFile)
        {
            this.dataFile = dataFile;
            listener.Prefixes.Add(prefix);
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5077/";
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.json");
            using (AccountServer server = new AccountServer(prefix, data))
            {
                server.Start();
                Console.WriteLine("account service on " + prefix + " from " + data);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Reply(context.Response, 500, new JObject { ["error"] = ex.Message });
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            JObject data = JObject.Parse(File.ReadAllText(dataFile));
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            if (context.Request.HttpMethod == "POST" && path == "/login")
            {
                JObject request;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    request = JObject.Parse(reader.ReadToEnd());
                }
                JToken account = data["accounts"].FirstOrDefault(a => string.Equals((string)a["email"], (string)request["Email"], StringComparison.OrdinalIgnoreCase));
                if (account == null)
                {
                    Reply(context.Response, 404, new JObject { ["error"] = "unknown account" });
                }
                else if ((string)account["password"] != (string)request["Password"])
                {
                    Reply(context.Response, 401, new JObject { ["error"] = "wrong password" });
                }
                else
                {
                    Reply(context.Response, 200, new JObject { ["Email"] = account["email"], ["Teams"] = account["teams"] });
                }
            }
            else if (context.Request.HttpMethod == "GET" && path.StartsWith("/serials/", StringComparison.Ordinal))
            {
                string serial = Uri.UnescapeDataString(path.Substring("/serials/".Length));
                JToken code = data["serials"][serial];
                Reply(context.Response, 200, new JObject { ["Code"] = code == null ? 0 : (int)code });
            }
            else
            {
                Reply(context.Response, 404, new JObject { ["error"] = "no such route" });
            }
        }

        private static void Reply(HttpListenerResponse response, int status, JObject body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
