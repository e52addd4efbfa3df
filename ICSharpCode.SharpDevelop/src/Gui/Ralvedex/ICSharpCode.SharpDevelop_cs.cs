using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel.Com2Interop;
using System.Windows.Forms.VisualStyles;
using System.Windows;
using Microsoft.Build.BuildEngine;
using Microsoft.Build.Framework;
using System.Web.Services;
using System.Xml.Schema;
using System.Xml.Serialization;
using SourceGrid;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
	/// <summary>
	/// A view with no backing file that hosts the zone-settings panel as its whole content.
	/// </summary>
	public class DesktypeView : AbstractViewContentWithoutFile
	{
		/// <summary>
		/// The panel instance is created once per view and returned on every call, so the host
		/// always gets the same control.
		/// </summary>
		public override System.Windows.Forms.Control Control 
		{
			get { return desktypeSetting; }
		}
		
		/// <summary>
		/// Created with the view itself, so Control never returns null.
		/// </summary>
		private DesktypeSetting desktypeSetting= new DesktypeSetting();
		
		public DesktypeView() 
		{
			this.TitleName = "分区设置";
			// The panel is placed at the top-left corner of the view's client area.
			desktypeSetting.Location = new System.Drawing.Point(0, 0);
		}
		
		/// <summary>
		/// Always false, so the panel stays editable.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Nothing to refresh here; the hosted panel keeps its own display current.
		/// </summary>
		public override void RedrawContent()
		{

		}
		/// <summary>
		/// The view owns the panel and disposes it together with itself.
		/// </summary>
		public override void Dispose()
		{
			desktypeSetting.Dispose();
		}
	}
}

namespace ICSharpCode.SharpDevelop.Commands
{
	/// <summary>
	/// Aligns the selected items' left edges in the active designer. The command talks to the
	/// designer only through GetModelValue and reflection, so it does not depend on the designer's
	/// concrete type.
	/// </summary>
	public class AlignLeft : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			// The key is "Enable" followed by the method name that Run invokes. Keep the two names
			// in step when adding or renaming a command.
			object s = GetModelValue("EnableAlignLeft", editable);
			// The designer's flag is compared as text, so a bool true (whose ToString is "True")
			// or the exact string "True" enables the command. Null, false, or any other spelling
			// such as "true" leaves it disabled. Every command below uses this same test with its
			// own "Enable" key.
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			// Run is only reached after GetEnabled allowed it. The handler's runtime type must
			// expose a public method named AlignLeft that takes no parameters, because Invoke
			// passes no arguments. Any exception thrown inside that method reaches the caller
			// wrapped in a TargetInvocationException. The other commands in this file follow the
			// same pattern, each with its own method name.
			tp.GetMethod("AlignLeft").Invoke(editable, null);
		}
		
	}

	/// <summary>
	/// Aligns the horizontal centers of the selected items.
	/// </summary>
	public class AlignHorizontalCenters : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableAlignHorizontalCenters", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("AlignHorizontalCenters").Invoke(editable, null);
		}
		
	}

	/// <summary>
	/// Aligns the selected items' right edges.
	/// </summary>
	public class AlignRight : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableAlignRight", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("AlignRight").Invoke(editable, null);
		}
		
	}

	/// <summary>
	/// Aligns the selected items' top edges.
	/// </summary>
	public class AlignTop : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableAlignTop", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("AlignTop").Invoke(editable, null);
		}
		
	}

	/// <summary>
	/// Aligns the vertical centers of the selected items.
	/// </summary>
	public class AlignVerticalCenters : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableAlignVerticalCenters", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("AlignVerticalCenters").Invoke(editable, null);
		}
		
	}

	/// <summary>
	/// Aligns the selected items' bottom edges.
	/// </summary>
	public class AlignBottom : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableAlignBottom", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("AlignBottom").Invoke(editable, null);
		}
		
	}

	/// <summary>
	/// Gives the selected items the same width.
	/// </summary>
	public class SizeToControlWidth : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableSizeToControlWidth", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("SizeToControlWidth").Invoke(editable, null);
		}
		
	}

	/// <summary>
	/// Gives the selected items the same height.
	/// </summary>
	public class SizeToControlHeight : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableSizeToControlHeight", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("SizeToControlHeight").Invoke(editable, null);
		}
		
	}

	/// <summary>
	/// Gives the selected items the same width and height.
	/// </summary>
	public class SizeToControl : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableSizeToControl", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("SizeToControl").Invoke(editable, null);
		}
		
	}

	/// <summary>
	/// Makes the horizontal gaps between the selected items equal.
	/// </summary>
	public class HorizSpaceMakeEqual : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableHorizSpaceMakeEqual", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("HorizSpaceMakeEqual").Invoke(editable, null);
		}
		
	}
	
	/// <summary>
	/// Widens the horizontal gaps between the selected items.
	/// </summary>
	public class HorizSpaceIncrease : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableHorizSpaceIncrease", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("HorizSpaceIncrease").Invoke(editable, null);
		}
		
	}
	
	/// <summary>
	/// Narrows the horizontal gaps between the selected items.
	/// </summary>
	public class HorizSpaceDecrease : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableHorizSpaceDecrease", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("HorizSpaceDecrease").Invoke(editable, null);
		}
		
	}
	
	/// <summary>
	/// Makes the vertical gaps between the selected items equal.
	/// </summary>
	public class VertSpaceMakeEqual : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableVertSpaceMakeEqual", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("VertSpaceMakeEqual").Invoke(editable, null);
		}
		
	}
	
	/// <summary>
	/// Widens the vertical gaps between the selected items.
	/// </summary>
	public class VertSpaceIncrease : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableVertSpaceIncrease", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("VertSpaceIncrease").Invoke(editable, null);
		}
		
	}
	
	/// <summary>
	/// Narrows the vertical gaps between the selected items.
	/// </summary>
	public class VertSpaceDecrease : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableVertSpaceDecrease", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("VertSpaceDecrease").Invoke(editable, null);
		}
		
	}
	
	/// <summary>
	/// Centers the selection horizontally.
	/// </summary>
	public class CenterHorizontally : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableCenterHorizontally", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("CenterHorizontally").Invoke(editable, null);
		}
		
	}
	
	/// <summary>
	/// Centers the selection vertically.
	/// </summary>
	public class CenterVertically : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableCenterVertically", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("CenterVertically").Invoke(editable, null);
		}
		
	}
	
	/// <summary>
	/// Moves the selection to the top of the z-order.
	/// </summary>
	public class BringToFront : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableBringToFront", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("BringToFront").Invoke(editable, null);
		}
		
	}
	
	/// <summary>
	/// Moves the selection one step up in the z-order.
	/// </summary>
	public class BringForward : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableBringForward", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("BringForward").Invoke(editable, null);
		}
		
	}
	
	/// <summary>
	/// Moves the selection one step down in the z-order.
	/// </summary>
	public class SendBackward : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableSendBackward", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("SendBackward").Invoke(editable, null);
		}
		
	}
	
	/// <summary>
	/// Moves the selection to the bottom of the z-order.
	/// </summary>
	public class SendToBack : AbstractClipboardCommand
	{
		protected override bool GetEnabled(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			object s = GetModelValue("EnableSendToBack", editable);
			if(s!=null && s.ToString()=="True")
			{
				return true;
			}
			return false;
		}
		
		protected override void Run(ICSharpCode.SharpDevelop.Gui.IClipboardHandler editable)
		{
			Type tp = editable.GetType();
			tp.GetMethod("SendToBack").Invoke(editable, null);
		}
		
	}
}
