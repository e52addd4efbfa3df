using System.Windows.Forms;
using System.Drawing;
using ICSharpCode.SharpDevelop.Widgets.SideBar;

namespace ICSharpCode.SharpDevelop.Widgets.SideBar
{
	/// <summary>
	/// 侧栏控件用的色彩
	/// </summary>
	public class SideBarColor
	{
		private Color _Background;
		
		/// <summary>
		/// 标签页正常色
		/// </summary>
		public SideBarColor.ItemColor TabNormalColor = new SideBarColor.ItemColor();
		
		/// <summary>
		/// 被选中的标签页颜色
		/// </summary>
		public SideBarColor.ItemColor TabSelectedColor = new SideBarColor.ItemColor();
		/// <summary>
		/// 标签页被拖动时的颜色
		/// </summary>
		public SideBarColor.ItemColor TabDraggedColor = new SideBarColor.ItemColor();
		/// <summary>
		/// 标签项标准颜色
		/// </summary>
		public SideBarColor.ItemColor TabItemNormalColor = new SideBarColor.ItemColor();
		/// <summary>
		/// 标签项被选中的颜色
		/// </summary>
		public SideBarColor.ItemColor TabItemSelectedColor = new SideBarColor.ItemColor();
		/// <summary>
		/// 标签项被点选中的颜色
		/// </summary>
		public SideBarColor.ItemColor TabItemChoosedColor = new SideBarColor.ItemColor();
		/// <summary>
		/// 标签项被拖动时的颜色
		/// </summary>
		public SideBarColor.ItemColor TabItemDragColor = new SideBarColor.ItemColor();
		
		/// <summary>
		/// 初始化,自动判断和应用颜色
		/// </summary>
		public SideBarColor()
		{
			// Colours are computed once here; they reflect the renderer and system colours at
			// construction time.
			this.Reset();
		}
		
		/// <summary>
		/// 判断是否为深色
		/// </summary>
		/// <param name="baseColor"></param>
		/// <returns></returns>
		public bool IsDark(Color baseColor)
		{
			// GetBrightness is the HSL lightness in 0..1. Values up to and including 0.48 count as
			// dark, e.g. black 0 is dark and white 1 is not.
			float colorBrightness = baseColor.GetBrightness();
			if (colorBrightness > 0.48f)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// 重设颜色,根据当前所处的环境自动配色
		/// </summary>
		public void Reset()
		{
			// Background must be set before the branches, because TabItemNormalColor copies it
			// below. Color is a value type, so later changes to Background do not reach the item
			// colours until Reset runs again.
			this.Background = SystemColors.Window;
			// With a professional renderer, tab colours come from its ColorTable, so the side bar
			// matches the toolbars' current theme. Any other renderer falls back to plain system
			// colours.
			if (ToolStripManager.Renderer is ToolStripProfessionalRenderer)
			{
				// The cast is safe here because the type check above passed on the same renderer.
				ProfessionalColorTable colorTable = ((ToolStripProfessionalRenderer)ToolStripManager.Renderer).ColorTable;
				TabNormalColor.Border = colorTable.ToolStripBorder;
				TabNormalColor.GradientBegin = colorTable.ToolStripGradientBegin;
				TabNormalColor.GradientEnd = colorTable.ToolStripGradientEnd;
				
				TabSelectedColor.Border = colorTable.ButtonPressedBorder;
				TabSelectedColor.GradientBegin = colorTable.ButtonPressedGradientBegin;
				TabSelectedColor.GradientEnd = colorTable.ButtonPressedGradientEnd;
				
				TabDraggedColor.Border = colorTable.ButtonSelectedBorder;
				TabDraggedColor.GradientBegin = colorTable.ButtonSelectedGradientBegin;
				TabDraggedColor.GradientEnd = colorTable.ButtonSelectedGradientEnd;
				
				TabItemNormalColor.Border = this.Background;
				TabItemNormalColor.GradientBegin = this.Background;
				TabItemNormalColor.GradientEnd = this.Background;
				
				TabItemSelectedColor.Border = ControlPaint.Light(SystemColors.Highlight);
				// LightLight applied twice gives a very pale start for the gradient, which ends on
				// the full Highlight colour.
				TabItemSelectedColor.GradientBegin = ControlPaint.LightLight(ControlPaint.LightLight(SystemColors.Highlight));
				TabItemSelectedColor.GradientEnd = SystemColors.Highlight;
				
				TabItemChoosedColor.Border = ControlPaint.Light(SystemColors.HotTrack);
				// Same pale-to-full gradient as the selected item, built from HotTrack instead so
				// the two states stay distinct.
				TabItemChoosedColor.GradientBegin = ControlPaint.LightLight(ControlPaint.LightLight(SystemColors.HotTrack));
				TabItemChoosedColor.GradientEnd = SystemColors.HotTrack;
				
				TabItemDragColor.Border = SystemColors.HotTrack;
				TabItemDragColor.GradientBegin = ControlPaint.LightLight(SystemColors.HotTrack);
				TabItemDragColor.GradientEnd = SystemColors.HotTrack;
			}
			else
			{
				// This branch replaces the Window background with Menu before the item colours
				// copy it, so normal items blend with the menu colour.
				this.Background = SystemColors.Menu;
				TabNormalColor.Border = SystemColors.ControlDarkDark;
				TabNormalColor.GradientBegin = SystemColors.ControlDark;
				TabNormalColor.GradientEnd = SystemColors.ControlLight;
				
				TabSelectedColor.Border = SystemColors.ButtonShadow;
				TabSelectedColor.GradientBegin = SystemColors.ButtonFace;
				TabSelectedColor.GradientEnd = SystemColors.ButtonShadow;
				
				TabDraggedColor.Border = SystemColors.HotTrack;
				TabDraggedColor.GradientBegin = SystemColors.ButtonFace;
				TabDraggedColor.GradientEnd = SystemColors.ButtonShadow;
				
				TabItemNormalColor.Border = this.Background;
				TabItemNormalColor.GradientBegin = this.Background;
				TabItemNormalColor.GradientEnd = this.Background;
				
				// Without a professional renderer, selected items use a flat Highlight fill, since
				// begin and end are the same.
				TabItemSelectedColor.Border = SystemColors.Highlight;
				TabItemSelectedColor.GradientBegin = SystemColors.Highlight;
				TabItemSelectedColor.GradientEnd = SystemColors.Highlight;
				
				TabItemChoosedColor.Border = SystemColors.HotTrack;
				TabItemChoosedColor.GradientBegin = SystemColors.MenuHighlight;
				TabItemChoosedColor.GradientEnd = SystemColors.MenuHighlight;
				
				TabItemDragColor.Border = SystemColors.HotTrack;
				TabItemDragColor.GradientBegin = SystemColors.InactiveCaption;
				TabItemDragColor.GradientEnd = SystemColors.InactiveCaption;
			}
		}
		
		public Color Background
		{
			set
			{
				this._Background = value;
			}
			get
			{
				return this._Background;
			}
		}
		
		/// <summary>
		/// 项目颜色
		/// </summary>
		public class ItemColor
		{
			private Color _Border;
			private Color _GradientBegin;
			private Color _GradientEnd;
			
			/// <summary>
			/// 边框色
			/// </summary>
			public Color Border
			{
				set
				{
					this._Border = value;
				}
				get
				{
					return this._Border;
				}
			}
			
			/// <summary>
			/// 渐变色起始色
			/// </summary>
			public Color GradientBegin
			{
				set
				{
					this._GradientBegin = value;
				}
				get
				{
					return this._GradientBegin;
				}
			}
			
			/// <summary>
			/// 渐变色终止色
			/// </summary>
			public Color GradientEnd
			{
				set
				{
					this._GradientEnd = value;
				}
				get
				{
					return this._GradientEnd;
				}
			}
		}
	}
}
