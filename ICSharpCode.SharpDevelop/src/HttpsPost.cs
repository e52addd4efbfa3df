/*
 * Sends a string as the UTF-8 body of an HTTP POST and returns the whole response body as text.
 * For URLs beginning with "https" it first sets several ServicePointManager values: certificate
 * checking through CheckValidationResult, TLS 1.2, revocation list checks, a limit of 100
 * connections and no Expect: 100-continue. These are process-wide settings, so they stay in force
 * for later requests made anywhere in the same process, including plain http ones.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
namespace ICSharpCode.SharpDevelop
{
    public class HttpsPost
    {
        public static string PostUrl(string url, string postData)
        {
            HttpWebRequest myReq = null;
            if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                myReq = WebRequest.Create(url) as HttpWebRequest;
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);
                myReq.ProtocolVersion = HttpVersion.Version11;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                myReq.KeepAlive = false;
                System.Net.ServicePointManager.CheckCertificateRevocationList = true;
                System.Net.ServicePointManager.DefaultConnectionLimit = 100;
                System.Net.ServicePointManager.Expect100Continue = false;
            }
            else
            {
                myReq = (HttpWebRequest)HttpWebRequest.Create(url);
            }
            myReq.Method = "POST";
            // With ContentType null no Content-Type header goes with the body, so the server must
            // know the body format by other means.
            myReq.ContentType = null;
            
            myReq.Referer = null;
            myReq.AllowAutoRedirect = true;
            myReq.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
            myReq.Accept = "*/*";
            // The body is sent as raw UTF-8 bytes with no form or URL encoding, so the caller must
            // supply postData already in the shape the server expects.
            byte[] data = Encoding.UTF8.GetBytes(postData);
            Stream stream = myReq.GetRequestStream();
            stream.Write(data, 0, data.Length);
            stream.Close();
            // HttpWebRequest raises WebException for error status codes, so only successful
            // responses reach the reader below.
            HttpWebResponse response = (HttpWebResponse)myReq.GetResponse();
            Stream streamResponse = response.GetResponseStream();
            string retString = string.Empty;
            using (StreamReader streamReader = new StreamReader(streamResponse))
            {
                retString = streamReader.ReadToEnd();
            }
            return retString;
        }
        /// <summary>
        /// Accepts the server certificate only when the framework reports no SSL policy errors; a
        /// name mismatch or chain error rejects the connection.
        /// </summary>
        private static bool CheckValidationResult(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }

    }
}
