using System;
using System.IO;


namespace ICSharpCode.NRefactory.CSharp.TypeSystem
{
    public class Logger
    {
        private StreamWriter writer;
        private static Logger logger;
        private const bool LOGALL_ENABLED = true;
        private string logFileName;
        private string logFolderPath;
        private const string LOG_FOLDER_STR = "Log folder path";
        private const string DEFAULT_LOG_PATH = @"c:\Wellarex\Logs";

        /// <summary>
        /// Every failure is swallowed, so a logger is always returned; later writes then fail
        /// silently in log.
        /// </summary>
        private Logger()
        {
            try
            {
                initializeLogFileName();
                File.WriteAllText(logFolderPath + @"\" + logFileName, "");        
            }
            catch (UnauthorizedAccessException)
            {

            }
            catch (Exception)
            {

            }

        }
      

        private void initializeLogFileName()
        {
            try
            {
                if (!Directory.Exists(DEFAULT_LOG_PATH))
                {
                    Directory.CreateDirectory(DEFAULT_LOG_PATH.Replace('\\', Path.DirectorySeparatorChar));
                }
                
                
            }
            catch (Exception)
            {

            }
            // Set even when directory creation failed, so getFileName still returns this path.
            logFolderPath = DEFAULT_LOG_PATH;
            DateTime d = DateTime.Now;
            // Minute precision, e.g. 5 Mar 2024 14:07 gives "NRefactoryLog_5Mar202414:07"-style
            // "5Mar20241407"; a second start within the same minute truncates that file.
            this.logFileName = "NRefactoryLog_" + d.ToString("dMMMyyyyHHmm") + ".txt";        
        }


        /// <summary>
        /// Lazily creates the single instance on first call. The null check is unsynchronized, so
        /// two threads calling at once can each construct a Logger, and each constructor truncates
        /// the same file.
        /// </summary>
        public static Logger getInstance()
        {
            if (logger == null)
            {
                logger = new Logger();
            }
            return logger;
        }


        public void log(String logText)
        {
            try
            {
                // The file is reopened and closed per message so each entry is flushed at once.
                writer = File.AppendText(logFolderPath + @"\" + logFileName);
                // WriteLine already ends the line, so each entry is followed by a blank line.
                writer.WriteLine(DateTime.Now.ToString() + " - " + logText + "\r\n");
                writer.Close();
            }
            catch (UnauthorizedAccessException)
            {
              
            }
            catch (Exception)
            {
               
            }

        }

        internal void logAll(String logText)
        {
            log(logText);
        }



        public string getFileName()
        {
            if (logFolderPath != null && logFileName != null)
            {
                return logFolderPath + @"\" + logFileName;
            }
            else
            {
                return "NRefactoryLog.txt";
            }
        }



    }
}
