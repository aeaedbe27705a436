// Stand-in for the game server (not the real one): answers the client's HTTP posts on 127.0.0.1.
// Each request body is a run of length-prefixed PBBaseMessages; each gets one reply, in order,
// with the same action, the same sub-message filled with a commonResponse and a response.
using System;
using System.IO;
using System.Net;

namespace GameServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 9000;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--arena-period") GameServer.ArenaRewardPeriod = int.Parse(args[i + 1]);
            }
            string dataDir = Path.Combine(AppContext.BaseDirectory, "data");
            GameServer server = new GameServer(dataDir, "127.0.0.1:" + port + "/");
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/");
            while (listener.IsListening)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    MemoryStream body = new MemoryStream();
                    ctx.Request.InputStream.CopyTo(body);
                    byte[] answer = server.HandleBatch(body.ToArray());
                    ctx.Response.ContentType = "application/octet-stream";
                    ctx.Response.ContentLength64 = answer.Length;
                    ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e);
                    ctx.Response.StatusCode = 500;
                }
                ctx.Response.Close();
            }
            return 0;
        }
    }
}
