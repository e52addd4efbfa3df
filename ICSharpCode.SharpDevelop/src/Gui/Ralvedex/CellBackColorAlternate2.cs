using System;
using System.Drawing;
using SourceGrid;
using DevAge.Drawing;
using SourceGrid.Cells.Views;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
	public class CellBackColorAlternate2 : Cell
	{
        DevAge.Drawing.VisualElements.IVisualElement mFirstBackground;
        DevAge.Drawing.VisualElements.IVisualElement mSecondBackground;

        /// <summary>
        /// One instance serves every row; PrepareView picks which of the two backgrounds applies
        /// per row.
        /// </summary>
        public CellBackColorAlternate2(Color firstColor,Color secondColor)
        {
        	FirstBackground=new DevAge.Drawing.VisualElements.BackgroundSolid(firstColor);
        	SecondBackground=new DevAge.Drawing.VisualElements.BackgroundSolid(secondColor);
        	
        	Font=new Font(FontFamily.GenericSansSerif, 18, FontStyle.Regular);
        	TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
        }
        
        public DevAge.Drawing.VisualElements.IVisualElement FirstBackground
        {
        	get{return mFirstBackground;}
        	set{mFirstBackground=value;}
        }
        public DevAge.Drawing.VisualElements.IVisualElement SecondBackground
        {
        	get{return mSecondBackground;}
        	set{mSecondBackground=value;}
        }

        protected override void PrepareView(CellContext context)
        {
            base.PrepareView(context);

            // IEEERemainder is 0 for even rows, so rows 0, 2, 4 get FirstBackground; odd rows
            // (e.g. 3 gives -1) get SecondBackground.
            if (Math.IEEERemainder(context.Position.Row, 2) == 0)
                Background = FirstBackground;
            else
                Background = SecondBackground;
        }
	}
}
