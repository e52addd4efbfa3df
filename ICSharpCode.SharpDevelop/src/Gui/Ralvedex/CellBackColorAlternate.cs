using System;
using System.Drawing;
using SourceGrid;
using DevAge.Drawing;
using SourceGrid.Cells.Views;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
	public class CellBackColorAlternate : Cell
	{
        DevAge.Drawing.VisualElements.IVisualElement mFirstBackground;
        DevAge.Drawing.VisualElements.IVisualElement mSecondBackground;

        /// <summary>
        /// One instance serves every row; PrepareView picks which of the two backgrounds applies
        /// per row. Font and alignment stay the cell view's defaults.
        /// </summary>
        public CellBackColorAlternate(Color firstColor,Color secondColor)
        {
        	FirstBackground=new DevAge.Drawing.VisualElements.BackgroundSolid(firstColor);
        	SecondBackground=new DevAge.Drawing.VisualElements.BackgroundSolid(secondColor);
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

            // Even rows get FirstBackground, odd rows SecondBackground.
            if (Math.IEEERemainder(context.Position.Row, 2) == 0)
                Background = FirstBackground;
            else
                Background = SecondBackground;
        }
	}
}
