namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
	public class DeskTypeClass
	{
		private string deskTypeName;
		private int deskId;
		
		public DeskTypeClass(string dn,int di)
		{
			deskTypeName=dn;
			deskId=di;
		}
		public string DeskTypeName
		{
			get{return deskTypeName;}
			set{deskTypeName=value;}
		}
		public int DeskId
		{
			get{return deskId;}
			set{deskId=value;}
		}
		
		/// <summary>
		/// Returns the name so list controls that display items through ToString show it.
		/// </summary>
		public override string ToString()
		{
			return deskTypeName;
		}
	}
}
