using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Management;

namespace ICSharpCode.SharpDevelop
{
    public class Tool
    {
        /// <summary>
        /// Caches the identifier after the first non-empty result, so later calls skip the WMI
        /// queries.
        /// </summary>
        private static string uuid = "";
        /// <summary>
        /// 获取cpuID
        /// </summary>
        /// <returns>cpuID</returns>
        public static string GetCpuID()
        {
            try
            {
                //获取CPU序列号代码 
                string cpuInfo = "";//cpu序列号 
                // Only the first processor's ProcessorId is used. It returns null when no instance
                // exists and "" on any error.
                ManagementClass mc = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = mc.GetInstances();
                cpuInfo = null;
                foreach (ManagementObject mo in moc)
                {
                    cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                    break;
                }
                return cpuInfo;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 获取硬盘序列号
        /// </summary>
        /// <returns>硬盘序列号</returns>
        public static string GetHardDiskID()
        {
            //获取硬盘 ID 
            try
            {
                String HDid;
                // Takes the trimmed serial of the first physical medium. It returns null if none
                // exists and "" on error.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
                HDid = null;
                foreach (ManagementObject mo in searcher.Get())
                {
                    HDid = mo["SerialNumber"].ToString().Trim();
                    break;
                }
          
                return HDid;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 获取网卡硬件地址
        /// </summary>
        /// <returns>mac地址</returns>
        public static string GetNetCardMAC()
        {
            try
            {
                string str = "";
                //获取网卡硬件地址 
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                // Addresses of all IP-enabled adapters are joined without separators. The result
                // is empty when none are enabled.
                foreach (ManagementObject mo in moc)
                {
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        str += mo["MACAddress"].ToString();
                    }
                } 
                return str;
            }
            catch
            {
                return "";
            }
            
        }
        /// <summary>
        /// 获取uuid 
        /// </summary>
        /// <returns></returns>
        public static string GetUUID()
        {
            if (uuid == "")
            {
                string uu = "";
                // The value is built as "cpu-disk". A null part becomes empty, giving for example
                // "ABC-" when no disk is found.
                uu = GetCpuID() + "-" + GetHardDiskID();
                uuid = AES.Encrypt(uu, AES.sha1);
            }
            return uuid;
        }
    }
}
