// Stands in for the restaurant's device/print service (a local HTTP server that is not available
// here): it answers the program's "is it running" check (Device?o=test) and takes a checkout
// (Device?o=pay), printing the receipt it is sent, as many copies as asked, to its console and,
// when a file is given, to that file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace DeviceService
{
    public static class Program
    {
        /// <summary>
        /// DeviceService [address] [receipt file]; the address defaults to http://localhost:18098/.
        /// </summary>
        public static int Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "http://localhost:18098/";
            string receiptFile = args.Length > 1 ? args[1] : null;
            Console.OutputEncoding = new UTF8Encoding(false);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(address);
            listener.Start();
            Console.WriteLine("device service listening on " + address);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string answer;
                try
                {
                    answer = Handle(context.Request, receiptFile);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                    answer = "0";
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// The reply to one request: "1" when the service is running or the receipt was printed,
        /// "0" for a request it does not know.
        /// </summary>
        public static string Handle(HttpListenerRequest request, string receiptFile)
        {
            Dictionary<string, string> query = ParseQuery(request.Url.Query);
            string o;
            query.TryGetValue("o", out o);
            if (!request.Url.AbsolutePath.EndsWith("/Device", StringComparison.OrdinalIgnoreCase))
                return "0";
            if (o == "test")
                return "1";
            if (o != "pay")
                return "0";
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            string receipt = Receipt(query, body);
            int copies;
            int.TryParse(Get(query, "printnumber"), NumberStyles.Integer, CultureInfo.InvariantCulture, out copies);
            StringBuilder printed = new StringBuilder();
            for (int i = 1; i <= copies; i++)
                printed.Append("------------- 第 " + i + "/" + copies + " 联 -------------\n").Append(receipt);
            if (copies <= 0)
                printed.Append("(print copies 0: nothing printed)\n").Append(receipt);
            Console.Write(printed.ToString());
            if (receiptFile != null)
                File.AppendAllText(receiptFile, printed.ToString(), new UTF8Encoding(false));
            return "1";
        }

        /// <summary>
        /// The receipt text: the desk and cashier, each line "name|price|qty|unit|amount" of the
        /// form-encoded body DATA=line#line..., then the total, the discount and the amount charged.
        /// </summary>
        public static string Receipt(Dictionary<string, string> query, string body)
        {
            StringBuilder text = new StringBuilder();
            text.Append("结帐单  ").Append(Get(query, "fromname")).Append('\n');
            text.Append("时间  ").Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Append('\n');
            text.Append("名称\t单价\t数量\t单位\t金额\n");
            string data = WebUtility.UrlDecode(body.StartsWith("DATA=", StringComparison.Ordinal) ? body.Substring(5) : body);
            foreach (string line in data.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries))
                text.Append(line.Replace('|', '\t')).Append('\n');
            text.Append("合计  ").Append(Get(query, "total")).Append('\n');
            text.Append("优惠  ").Append(Get(query, "rebate")).Append('\n');
            text.Append("实收  ").Append(Get(query, "payable")).Append('\n');
            return text.ToString();
        }

        static string Get(Dictionary<string, string> query, string key)
        {
            string value;
            return query.TryGetValue(key, out value) ? value : "";
        }

        static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string pair in query.TrimStart('?').Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    values[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            return values;
        }
    }
}
