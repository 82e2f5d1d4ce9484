// Stand-in for the stats service that RGSDK reports to: an HTTP listener on 127.0.0.1 that decodes each
// Base64 JSON body and prints the path and the fields. It is not the real service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace StatsServer
{
    public class StatsHost : IDisposable
    {
        public readonly string url;
        /// <summary>Each request as it came: the path and the decoded fields.</summary>
        public readonly List<KeyValuePair<string, Dictionary<string, string>>> received = new List<KeyValuePair<string, Dictionary<string, string>>>();

        private readonly HttpListener _listener = new HttpListener();

        public StatsHost(int port)
        {
            url = $"http://127.0.0.1:{port}";
            _listener.Prefixes.Add(url + "/");
            _listener.Start();
            new Thread(_Serve) { IsBackground = true }.Start();
        }

        /// <summary>Starts on a free loopback port and points RGSDK at it.</summary>
        public static StatsHost StartOnFreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var host = new StatsHost(port);
            Environment.SetEnvironmentVariable("RGSDK_HOST_URL", host.url);
            return host;
        }

        private void _Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string json = Encoding.UTF8.GetString(Convert.FromBase64String(body));
                var fields = JsonSerializer.Deserialize<Dictionary<string, string>>(json);
                lock (received)
                {
                    received.Add(new KeyValuePair<string, Dictionary<string, string>>(context.Request.Url.AbsolutePath, fields));
                }
                var line = new StringBuilder(context.Request.Url.AbsolutePath);
                foreach (var field in fields)
                {
                    line.Append($" {field.Key}={field.Value}");
                }
                Console.WriteLine(line.ToString());
                byte[] answer = Encoding.UTF8.GetBytes("{\"code\":0}");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
