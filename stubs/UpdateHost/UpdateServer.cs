// Stands in for the web update host the program asks for a newer version of itself
// (GET AJAX/UpdateVer.aspx?softName=&softRole=&softVersion=, answered with a flat JSON object
// {"Version","FileName","Url"}, the last two comma-separated). The versions it offers are the
// folders it is given: <folder>\<softName>\<version>\<files>. It answers with the highest version
// of the program asked for and serves those files under files/<softName>/<version>/<file>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace UpdateHost
{
    public class UpdateServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string prefix;
        private readonly string folder;

        // prefix: the address to listen at, ending in "/" (e.g. http://127.0.0.1:18099/).
        public UpdateServer(string prefix, string folder)
        {
            this.prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
            this.folder = Path.GetFullPath(folder);
            listener.Prefixes.Add(this.prefix);
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnContext, null);
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                return; // closed
            }
            try
            {
                Answer(context);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            if (path.Equals("AJAX/UpdateVer.aspx", StringComparison.OrdinalIgnoreCase))
            {
                string softName = context.Request.QueryString["softName"] ?? "";
                Console.WriteLine("version asked: " + softName + " " + context.Request.QueryString["softVersion"] + " by " + context.Request.QueryString["softRole"]);
                Write(context.Response, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(VersionAnswer(softName)));
            }
            else if (path.StartsWith("files/", StringComparison.OrdinalIgnoreCase))
            {
                string file = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(path.Substring(6))));
                if (!file.StartsWith(folder + Path.DirectorySeparatorChar) || !File.Exists(file))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                Write(context.Response, "application/octet-stream", File.ReadAllBytes(file));
            }
            else
            {
                context.Response.StatusCode = 404;
            }
        }

        // The highest version folder of the program with its files; an error object when the
        // host has no version of it.
        private string VersionAnswer(string softName)
        {
            JavaScriptSerializer json = new JavaScriptSerializer();
            string programFolder = Path.Combine(folder, softName);
            Version latest = null;
            string latestFolder = null;
            if (softName != "" && softName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && Directory.Exists(programFolder))
            {
                foreach (string dir in Directory.GetDirectories(programFolder))
                {
                    Version version;
                    if (Version.TryParse(Path.GetFileName(dir), out version) && (latest == null || version > latest))
                    {
                        latest = version;
                        latestFolder = dir;
                    }
                }
            }
            if (latest == null)
            {
                Dictionary<string, object> error = new Dictionary<string, object>();
                error["Error"] = new Dictionary<string, string> { { "msg", "no version of " + softName } };
                return json.Serialize(error);
            }
            List<string> names = new List<string>();
            List<string> urls = new List<string>();
            foreach (string file in Directory.GetFiles(latestFolder))
            {
                string name = Path.GetFileName(file);
                names.Add(name);
                urls.Add(prefix + "files/" + Uri.EscapeDataString(softName) + "/" + Path.GetFileName(latestFolder) + "/" + Uri.EscapeDataString(name));
            }
            Dictionary<string, string> answer = new Dictionary<string, string>();
            answer["Version"] = Path.GetFileName(latestFolder);
            answer["FileName"] = string.Join(",", names);
            answer["Url"] = string.Join(",", urls);
            return json.Serialize(answer);
        }

        private static void Write(HttpListenerResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
