// Stand-in of the analytics web server (armuse/index.php) that Recorder posts to: it keeps each
// form POST it receives as a record and prints one line per record, its op and fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

public class RecorderListener : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly List<Dictionary<string, string>> records = new List<Dictionary<string, string>>();
    readonly TextWriter output;

    /// <summary>Starts listening on the prefix, e.g. "http://127.0.0.1:80/armuse/"; lines go to output when given.</summary>
    public RecorderListener(string prefix, TextWriter output = null)
    {
        this.output = output;
        listener.Prefixes.Add(prefix);
        listener.Start();
        Task.Run(Serve);
    }

    /// <summary>The records received so far, in order of arrival.</summary>
    public List<Dictionary<string, string>> Records
    {
        get { lock (records) return records.ToList(); }
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream)) body = await reader.ReadToEndAsync();
            if (context.Request.HttpMethod == "POST")
            {
                Dictionary<string, string> record = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(pair => pair.Split('=', 2))
                    .ToDictionary(kv => WebUtility.UrlDecode(kv[0]), kv => WebUtility.UrlDecode(kv.Length > 1 ? kv[1] : ""));
                lock (records) records.Add(record);
                string op;
                record.TryGetValue("op", out op);
                output?.WriteLine(op + " " + string.Join(" ", record.Where(kv => kv.Key != "op").Select(kv => kv.Key + "=" + kv.Value)));
            }
            context.Response.StatusCode = context.Request.HttpMethod == "POST" ? 200 : 405;
            context.Response.Close();
        }
    }

    public void Dispose() { listener.Close(); }
}

public static class Program
{
    public static void Main(string[] args)
    {
        string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:80/armuse/";
        using (new RecorderListener(prefix, Console.Out))
        {
            Console.WriteLine("Recorder server listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
