// Stand-in for the web API that FService reads its requests from and posts its datasets to, which
// cannot be had here. An HttpListener on 127.0.0.1: GET get_solicitudes answers
// {msg, status, data} with data read from the requests file (flags and range); any request whose
// bearer token is not the expected one gets 401 and no data; every POST (endpoint and body) is
// recorded and printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace ApiStandIn
{
    public class ApiServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string token;
        private readonly string requestsFile;
        private readonly List<KeyValuePair<string, string>> posts = new List<KeyValuePair<string, string>>();

        public ApiServer(int port, string token, string requestsFile)
        {
            this.token = token;
            this.requestsFile = requestsFile;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        /// <summary>
        /// The POSTs received so far, as (endpoint, body) in arrival order.
        /// </summary>
        public List<KeyValuePair<string, string>> Posts
        {
            get
            {
                lock (posts)
                {
                    return new List<KeyValuePair<string, string>>(posts);
                }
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
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string endpoint = request.Url.Segments[request.Url.Segments.Length - 1];
            int status = 200;
            string answer;
            if (request.Headers["Authorization"] != "Bearer " + token)
            {
                status = 401;
                answer = "{\"msg\":\"Token no valido\",\"status\":\"error\"}";
            }
            else if (request.HttpMethod == "GET" && endpoint == "get_solicitudes")
            {
                answer = "{\"msg\":\"ok\",\"status\":\"success\",\"data\":" + File.ReadAllText(requestsFile) + "}";
            }
            else if (request.HttpMethod == "POST")
            {
                string body;
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                lock (posts)
                {
                    posts.Add(new KeyValuePair<string, string>(endpoint, body));
                }
                Console.WriteLine("POST " + endpoint + " " + body);
                answer = "{\"msg\":\"ok\",\"status\":\"success\"}";
            }
            else
            {
                status = 404;
                answer = "{\"msg\":\"not found\",\"status\":\"error\"}";
            }
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + status);
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
