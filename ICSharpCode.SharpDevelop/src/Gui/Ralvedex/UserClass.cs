namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
	public class UserClass
	{
		private string userid;
		private string username;
		
		public UserClass(string ui,string un)
		{
			userid=ui;
			username=un;
		}
		public string Userid
		{
			get{return userid;}
			set{userid=value;}
		}
		
		/// <summary>
		/// Returns the name so list controls that display items through ToString show it.
		/// </summary>
		public override string ToString()
		{
			return username;
		}
	}
}
