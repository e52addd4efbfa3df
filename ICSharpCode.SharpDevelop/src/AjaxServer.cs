/*
 * Wraps WebClient and HttpWebRequest for simple HTTP work: reading a response body as text,
 * posting form fields, and saving a remote resource to a local file. Ajax returns the body, or on
 * a WebException a small JSON-shaped error object built from the exception message; DownFile uses
 * the same error shape and otherwise returns "success", while Down and DeownloadFile report the
 * outcome as a bool. Each of these methods creates its own client, so calls share no connection
 * state. BackUpService, in the same file, picks backup commands out of the add-in tree's
 * auto-start items by their runtime type name, fills in their Owner and runs them, and raises a
 * parameterless completion event for subscribers through CompleteBackUp.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;
using System.Collections.Specialized;
using ICSharpCode.Core;

namespace ICSharpCode.SharpDevelop
{
    public class AjaxServer
    {
        /// <summary>
        /// Passing null data sends the call down the plain download path of the three-argument
        /// overload; the method argument is then ignored.
        /// </summary>
        public string Ajax(string url)
        {
            return Ajax(url, null ,null);
        }


        /// <summary>
        /// The data argument chooses the path: any non-null dictionary, even an empty one, posts
        /// form fields through UploadValues using method as the HTTP verb and decodes the reply as
        /// UTF-8, while null does a DownloadString with the client's default encoding. Only
        /// WebException is caught here; any other exception reaches the caller.
        /// </summary>
        public string Ajax(string url, Dictionary<string, string> data, string method)
        {
            try
            {
                WebClient wc = new WebClient();
                string strs;
                if (data != null)
                {
                    NameValueCollection nc = new NameValueCollection();
                    // An empty dictionary still goes through UploadValues, so the request is sent
                    // with an empty form body.
                    if (data.Count > 0)
                    {
                        foreach (string key in data.Keys)
                        {
                            nc.Add(key, data[key]);
                        }
                    }
                    // UploadValues form-encodes the collection; the reply arrives as raw bytes,
                    // which is why it is decoded explicitly on the next line.
                    byte[] reply = wc.UploadValues(url, method, nc);
                    strs = Encoding.GetEncoding("UTF-8").GetString(reply);
                }
                else
                {
                    strs = wc.DownloadString(url);
                    byte[] m_Byte = Encoding.UTF8.GetBytes(strs);
                    string gb2312 = Encoding.GetEncoding("GB2312").GetString(m_Byte);
                }
                return strs;
            }
            catch (WebException e)
            {
                // Callers can tell a failure from a normal body by the top-level "Error" key;
                // DownFile returns the same shape on failure.
                return "{ \"Error\":{ \"msg\": \"" + e.Message + "\"}}";
            }
        }

        //下载文件
        //url 下载文件地址
        //path 文件存放地址，包含文件名
        public string DownFile(string url, string path)
        {
            try
            {
                WebClient wc = new WebClient();
                // DownloadFile writes the response straight to path, which must include the file
                // name.
                wc.DownloadFile(url, path);
            }
            catch (WebException e)
            {
                return "{ \"Error\":{ \"msg\": \"" + e.Message + "\"}}";
            }
            // A fixed "success" word lets callers compare the result against this literal to tell
            // it apart from the error object.
            return "success" ;
        }

        /// <summary>
        /// Reads the whole response into memory first and writes the file only after the stream
        /// ends. Only a WebException yields false; errors raised while writing the file propagate
        /// to the caller.
        /// </summary>
        public bool Down(string URLAddress, string path)
        {
            try
            {
                WebClient Client = new WebClient();
                using (Stream strm = Client.OpenRead(URLAddress))
                using (StreamReader reader=new StreamReader(strm))
                {
                // length counts the bytes filled so far and index the free space left after them;
                // the buffer starts at 1,000,000 bytes.
                byte[] buffer = new byte[1000000];
                int index = buffer.Length;
                int length = 0;
                while (index > 0)
                {
                    // Each read fills the free tail of the buffer starting at offset length; a
                    // return of 0 means the stream has ended.
                    int num2 = strm.Read(buffer, length, index);
                    if (num2 == 0)
                    {
                        break;
                    }
                    length += num2;
                    index -= num2;
                    // When the buffer is full it doubles: after 1,000,000 bytes it grows to
                    // 2,000,000 and index becomes 1,000,000, so the next read continues where the
                    // last one stopped.
                    if (index == 0)
                    {
                        Array.Resize(ref buffer, buffer.Length * 2);
                        index = buffer.Length - length;
                    }
                }
                reader.Dispose();
                strm.Dispose();
                // FileMode.Create truncates any existing file, and only the first length bytes are
                // written, not the unused tail of the buffer.
                using (FileStream stream2 = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                stream2.Write(buffer, 0, length);
                stream2.Flush();
                stream2.Close();
                }
                }
            }
            catch (WebException)
            {
                return false;
            }
            
            return true;
        }



        /// <summary>
        /// 从服务器下载文件方法
        /// </summary>
        /// <param name="strFileName">本地文件名称（带路径）</param>
        /// <param name="file">网络文件地址（带文件名）</param>
        public bool DeownloadFile(string strFileName, string file)
        {
            // bOK becomes true only after the whole response has been copied into the file.
            bool bOK = false; //下载是否成功
            Int64 iFileSize = 0;//保存文件已经下载数据大小变量

            // Any existing local file is deleted first. The target folder is created if it is
            // missing; a bare file name has an empty directory part, so no folder is created for
            // it.
            if (File.Exists(strFileName))
            {
                File.Delete(strFileName);
            }
            string cPath = System.IO.Path.GetDirectoryName(strFileName); //获得文件夹
            if (!string.IsNullOrEmpty(cPath) && !Directory.Exists(cPath)) Directory.CreateDirectory(cPath);//找不到的文件夹自动创建

            // The local file is opened before the request is made, so a failed request leaves an
            // empty or partly written file on disk; the catch closes it but does not delete it.
            Stream FTPStream = new FileStream(strFileName, FileMode.Create);
            iFileSize = 0;

            try
            {
                //打开网络连接
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(file);
                // AddRange is applied only when iFileSize is positive, and asks the server for
                // data starting at that byte offset.
                if (iFileSize > 0) request.AddRange((int)iFileSize);//设定当前请求是从第几个字节开始请求目标文件数据的 

                //向服务器请求
                using (WebResponse response = request.GetResponse())
                using (System.IO.Stream respStream = response.GetResponseStream())
                {
                // Copies in 512-byte chunks until Read returns 0 at the end of the stream.
                byte[] buffer = new byte[512];
                int cl = 0;
                //开始读数据
                cl = respStream.Read(buffer, 0, 512); //先读出512个字节，试试网络通不通
                while (cl > 0)
                {
                    FTPStream.Write(buffer, 0, cl); //开始写
                    cl = respStream.Read(buffer, 0, 512);
                }
                FTPStream.Close();
                respStream.Close();
                bOK = true;
                }
            }
            catch (Exception)
            {
                // Any exception, including a failed file write, ends up here; closing the stream
                // releases the file handle before false is returned.
                FTPStream.Close();
                bOK = false;
            }
            return bOK;
        }
    }
    /// <summary>
    /// 备份更新文件夹的服务类
    /// </summary>
    public static class BackUpService
    {
        /// <summary>
        /// Signature shared by the completion event and CompleteBackUp: no arguments, no result.
        /// </summary>
        public delegate void BackUpState();
        private static BackUpState backupcompletestate;
        /// <summary>
        /// add and remove update the backing delegate with a compare-and-swap loop: read the field,
        /// build the combined or reduced delegate, then CompareExchange; if another thread changed
        /// the field in between, the returned value differs from compareHandle and the loop retries
        /// from that newer value. Subscribers are therefore neither lost nor doubled under
        /// concurrent subscription, without taking a lock.
        /// </summary>
        public static event BackUpState BackUpCompleteEvent
        {
            add
            {
                BackUpState handle = backupcompletestate;
                BackUpState compareHandle;
                do
                {
                    compareHandle = handle;
                    BackUpState newHandle = (BackUpState)Delegate.Combine(compareHandle, value);
                    handle = System.Threading.Interlocked.CompareExchange<BackUpState>(ref backupcompletestate, newHandle, compareHandle);
                } while (handle != compareHandle);
            }
            remove
            {
                BackUpState handle = backupcompletestate;
                BackUpState compareHandle;
                do
                {
                    compareHandle = handle;
                    BackUpState newHandle = (BackUpState)Delegate.Remove(compareHandle, value);
                    handle = System.Threading.Interlocked.CompareExchange<BackUpState>(ref backupcompletestate, newHandle, compareHandle);
                } while (handle != compareHandle);
            }
        }
        /// <summary>
        /// 备份任务正常启动
        /// </summary>
        public static void AddBackUpTask(string userSetGUID)
        {
            // Builds the items registered at "/Workspace/AutoStartLoaded" on every call and runs
            // those whose simple type name is "BackUpCommand", so the match ignores the namespace.
            // The GUID string goes into Owner only when Owner is still null; a command whose Owner
            // is already set keeps it.
            var BackUpCommands = AddInTree.BuildItems<ICommand>("/Workspace/AutoStartLoaded", null, false);
            foreach (var command in BackUpCommands)
            {
                try
                {
                    if (command.GetType().Name == "BackUpCommand")
                    {
                        if (command.Owner == null)
                        {
                            command.Owner = userSetGUID;
                        }
                        command.Run();
                    }

                }
                catch (Exception ex)
                {
                    // A failing command is reported to the user and the loop goes on to the
                    // remaining commands.
                    MessageService.ShowException(ex);
                }

            }
        }
        /// <summary>
        /// 备份任务启动开关启动
        /// </summary>
        public static void StartBackUpTask()
        {
            var BackUpCommands = AddInTree.BuildItems<ICommand>("/Workspace/AutoStartLoaded", null, false);
            foreach (var command in BackUpCommands)
            {
                try
                {
                    if (command.GetType().Name == "BackUpCommand")
                    {
                        if (command.Owner == null)
                        {
                            // Same selection as AddBackUpTask; the only difference is the value
                            // placed into a null Owner, true here.
                            command.Owner = true;
                        }
                        command.Run();
                    }
                }
                catch (Exception ex)
                {
                    MessageService.ShowException(ex);
                }
            }
        }
        /// <summary>
        /// 备份任务停止
        /// </summary>
        public static void StopBackUpTask()
        {
            var BackUpCommands = AddInTree.BuildItems<ICommand>("/Workspace/AutoStartLoaded", null, false);
            foreach (var command in BackUpCommands)
            {
                try
                {
                    if (command.GetType().Name == "BackUpCommand")
                    {
                        if (command.Owner == null)
                        {
                            // Like StartBackUpTask, but a null Owner becomes false.
                            command.Owner = false;
                        }
                        command.Run();
                    }
                }
                catch (Exception ex)
                {
                    MessageService.ShowException(ex);
                }
            }
        }
        public static void CompleteBackUp()
        {
            // The delegate is copied into a local first, so a concurrent unsubscribe cannot turn
            // it null between the check and the call.
            BackUpState handler = backupcompletestate;
            if (handler != null)
            {
                handler();
            }
        }
        /// <summary>
        /// 进入备份设置界面
        /// </summary>
        public static void AddBackUpDir(string dir)
        {
            // Selects "BackUpConfigCommand" instead of "BackUpCommand" and passes the folder
            // through Owner when Owner is null.
            var BackUpCommands = AddInTree.BuildItems<ICommand>("/Workspace/AutoStartLoaded", null, false);
            foreach (var command in BackUpCommands)
            {
                try
                {
                    if (command.GetType().Name == "BackUpConfigCommand")
                    {
                        if (command.Owner == null)
                        {
                            command.Owner = dir;
                        }
                        command.Run();
                    }

                }
                catch (Exception ex)
                {
                    MessageService.ShowException(ex);
                }

            }

        }
    }
}
