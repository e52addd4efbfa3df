/*
 * Reads and checks a registration licence tied to this machine's UUID. GetRegisterInformation
 * loads a licence file from the entry assembly's directory, parses it and caches the result.
 * GetRegister decrypts a licence string in two stages into six fields. CheckRegister tests the
 * UUID, the registration type and the date range; on success, the string overload writes a .dat
 * file beside the executable. The static cache stays null until a readable, parseable file is
 * found, so later calls retry the read.
 */
using System;
using ICSharpCode.Core;
using System.IO;

namespace ICSharpCode.SharpDevelop
{
	public class Information
	{
		string uuid;

		public string Uuid
		{
			get { return uuid; }
			set { uuid = value; }
		}
		string hotalName;

		public string HotalName
		{
			get { return hotalName; }
			set { hotalName = value; }
		}
		string regDate;

		public string RegDate
		{
			get { return regDate; }
			set { regDate = value; }
		}
		string endDate;

		public string EndDate
		{
			get { return endDate; }
			set { endDate = value; }
		}
		string regType;

		public string RegType
		{
			get { return regType; }
			set { regType = value; }
		}
		string sha;

		public string Sha
		{
			get { return sha; }
			set { sha = value; }
		}
		private static Information registerInformation = null;

		public static Information GetRegisterInformation()
		{
			if (registerInformation == null)
			{
				try
				{
				
				string uuid =Tool.GetUUID();
				// The file name is the current machine UUID plus a suffix decrypted from a
				// resource string; any failure here or in parsing is swallowed, and null is
				// returned.
				FileInfo file = new FileInfo(GetCurrentDir() + "\\" + uuid + AES.DecryptString(ResourceService.GetStringTest("41B38BAB4393FD03EA62D5862EE2C82B")));
				if (file.Exists)
				{
					byte[] b = new byte[file.Length];
					file.OpenRead().Read(b, 0, b.Length);
					string licence =System.Text.Encoding.Default.GetString(b );
					registerInformation = GetRegister(licence);
				}}
				catch { }
			}
			return registerInformation;
		}

		private static string GetCurrentDir()
		{
			string dir = new System.IO.FileInfo(System.Reflection.Assembly.GetEntryAssembly().Location).DirectoryName;
			return dir;
		}

		public static Information GetRegister(string licence)
		{
			Information info = null;
			try{
			string key = "LICENCE_KEY_PLACEHOLDER";
			string content = AES.Decrypt(licence, key);
			content = Base64.Base64StringToString(content);
			// This splits on the two characters backslash and t, not on a tab, because the literal
			// escapes the backslash; the first three parts feed the second decryption stage.
			string[] strArr = content.Split(new string[] { "\\t" }, StringSplitOptions.None);
			string aesKey =strArr[0] ;
			string iv =strArr[1] ;
			string rsaEncrypt = strArr[2];
			
			 rsaEncrypt =RSA.DecryptProcess(aesKey, iv, rsaEncrypt);
			 rsaEncrypt = Base64.Base64StringToStringUtf8(rsaEncrypt);
			 string[] strArr2 = rsaEncrypt.Split(new string[] { "\\t" }, StringSplitOptions.None); 
			// With fewer than six fields, info stays null, and extra fields are ignored; fewer
			// than three parts in strArr throws and is caught, also giving null.
			if (strArr2.Length >= 6)
			{
				info = new Information();
				info.Uuid = strArr2[0];
				info.HotalName = strArr2[1];
				info.RegDate=strArr2[2];
				info.EndDate=strArr2[3];
				info.Sha=strArr2[4];
				info.RegType = strArr2[5];

			}
			}catch(Exception ){}
			return info;
		}

		public static bool CheckRegister(string licence)
		{
			Information info = GetRegister(licence);
			bool b = CheckRegister(info);
			if (b)
			{
				string uuid = Tool.GetUUID();
				System.IO.StreamWriter sw = new StreamWriter(GetCurrentDir() + "\\" + uuid + ".dat", false, System.Text.Encoding.Default);
				sw.WriteLine(AES.Encrypt(info.HotalName, AES.sha1));
				sw.Close();
			}
			return b;
		}

		public static bool CheckRegister(Information info)
		{
			if (info == null) return false;
			 string uuid =Tool.GetUUID();
			 // A licence whose UUID differs from this machine's fails.
			 if (uuid != info.uuid) return false;
			// Type 1 passes without a date check and type 2 always fails; any other type goes on
			// to the date range.
			if (info.regType == "1") return true;
			if (info.regType == "2") return false;
			DateTime now = DateTime.Now;
            try
            {
				Random random = new Random();
                // Next(12) gives 0 to 11, and num2 % 8 is zero only for 0 and 8, so network time
                // is tried on 2 of 12 calls; otherwise, or if the network call throws, the local
                // clock is used.
                int num2 = random.Next(12);
                if ((num2 % 8) == 0)
                {
                    TimeSync.NTPClient client = new TimeSync.NTPClient();
                    client.Connect(false);
                    now = client.ReceiveTimestamp;
                }
                else
                {
                    throw new Exception("");
                }
            }
            catch (Exception)
            {
				now = DateTime.Now;
            }
			// Both bounds are inclusive, and a date string Convert cannot parse throws out of this
			// method.
			if (now < Convert.ToDateTime(info.RegDate) || now > Convert.ToDateTime(info.endDate)) return false;
			return true;
		}
	}
}
