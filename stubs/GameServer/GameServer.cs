// Stand-in for the game's server, which cannot be had: a small HTTP server on 127.0.0.1 at a free
// port. It takes the login RPC (201), keeps the player (id, nickName, avatarUrl) and answers
// {"msgs":{"id":...}} with the stored id; anything else gets an error status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace StandIns
{
    public sealed class GameServer : IDisposable
    {
        const int RpcLogin = 201;
        readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, (string nickName, string avatarUrl)> players = new Dictionary<string, (string, string)>();

        /// <summary>The address to point HTTP.url at.</summary>
        public string Url { get; }

        public GameServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception) { return; }
            string reply;
            try
            {
                var body = JsonNode.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                if ((int)body["rpc"] != RpcLogin) throw new InvalidDataException("unknown rpc " + body["rpc"]);
                var msgs = body["msgs"];
                string id = (string)msgs["id"];
                lock (players) players[id] = ((string)msgs["nickName"], (string)msgs["avatarUrl"]);
                reply = new JsonObject { ["msgs"] = new JsonObject { ["id"] = id } }.ToJsonString();
                context.Response.StatusCode = 200;
            }
            catch (Exception e)
            {
                reply = new JsonObject { ["error"] = e.Message }.ToJsonString();
                context.Response.StatusCode = 400;
            }
            var bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose() => listener.Close();
    }
}
