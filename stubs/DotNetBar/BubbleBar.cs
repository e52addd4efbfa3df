// Stands in for the BubbleBar launcher control of the commercial DevComponents.DotNetBar
// WinForms library (not served by any package registry here): only the members the program
// calls. It draws the visible buttons of its first tab in a row, enlarges the one under the
// mouse, shows its tooltip, and raises the button's click.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Draws the visible buttons of the first tab in one row, starting at ButtonSpacing from the
    /// left and centred vertically. Each button is ImageSizeNormal except the one under the mouse,
    /// which takes ImageSizeLarge and its ImageLarge when set. Mouse moves track that hot button
    /// and its tooltip, and a click on an enabled button calls its RaiseClick. TabsVisible and the
    /// style's BackgroundImagePosition and Border are stored but not read by this stub's drawing.
    /// </summary>
    public enum eStyleBackgroundImage
    {
        Stretch
    }

    public enum eStyleBorderType
    {
        None
    }

    public class ElementStyle
    {
        public eStyleBackgroundImage BackgroundImagePosition { get; set; }

        public Color BackColor { get; set; }

        public eStyleBorderType Border { get; set; }
    }

    public class ClickEventArgs : EventArgs
    {
        public ClickEventArgs(MouseButtons button)
        {
            Button = button;
        }

        public MouseButtons Button { get; private set; }
    }

    public class BubbleButton
    {
        public Image Image { get; set; }

        public Image ImageLarge { get; set; }

        public bool Visible { get; set; } = true;

        public bool Enabled { get; set; } = true;

        public string TooltipText { get; set; }

        protected virtual void OnClick(ClickEventArgs e)
        {
        }

        internal void RaiseClick(ClickEventArgs e)
        {
            OnClick(e);
        }
    }

    public class BubbleButtonCollection : List<BubbleButton>
    {
    }

    public class BubbleBarTab
    {
        public BubbleButtonCollection Buttons { get; } = new BubbleButtonCollection();
    }

    public class BubbleBarTabCollection : List<BubbleBarTab>
    {
    }

    public class BubbleBar : Control, ISupportInitialize
    {
        readonly ToolTip toolTip = new ToolTip();
        BubbleButton hot;

        public BubbleBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public BubbleBarTabCollection Tabs { get; } = new BubbleBarTabCollection();

        public bool TabsVisible { get; set; }

        public int ButtonSpacing { get; set; }

        public Size ImageSizeLarge { get; set; } = new Size(48, 48);

        public Size ImageSizeNormal { get; set; } = new Size(24, 24);

        public ElementStyle ButtonBackAreaStyle { get; } = new ElementStyle();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        /// <summary>
        /// The bounds of each visible button of the first tab, laid out from the left and
        /// centred vertically; the button under the mouse takes the large size.
        /// </summary>
        List<KeyValuePair<BubbleButton, Rectangle>> Layout()
        {
            List<KeyValuePair<BubbleButton, Rectangle>> layout = new List<KeyValuePair<BubbleButton, Rectangle>>();
            if (Tabs.Count == 0)
                return layout;
            int x = ButtonSpacing;
            foreach (BubbleButton button in Tabs[0].Buttons)
            {
                if (!button.Visible)
                    continue;
                Size size = button == hot ? ImageSizeLarge : ImageSizeNormal;
                layout.Add(new KeyValuePair<BubbleButton, Rectangle>(button, new Rectangle(x, (Height - size.Height) / 2, size.Width, size.Height)));
                x += size.Width + ButtonSpacing;
            }
            return layout;
        }

        BubbleButton HitTest(Point point)
        {
            foreach (KeyValuePair<BubbleButton, Rectangle> pair in Layout())
            {
                if (pair.Value.Contains(point))
                    return pair.Key;
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ButtonBackAreaStyle.BackColor != Color.Transparent && !ButtonBackAreaStyle.BackColor.IsEmpty)
            {
                using (Brush brush = new SolidBrush(ButtonBackAreaStyle.BackColor))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            foreach (KeyValuePair<BubbleButton, Rectangle> pair in Layout())
            {
                BubbleButton button = pair.Key;
                Image image = button == hot && button.ImageLarge != null ? button.ImageLarge : button.Image;
                if (image == null)
                {
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, pair.Value.X, pair.Value.Y, pair.Value.Width - 1, pair.Value.Height - 1);
                }
                else if (button.Enabled)
                {
                    e.Graphics.DrawImage(image, pair.Value);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(e.Graphics, new Bitmap(image, pair.Value.Size), pair.Value.X, pair.Value.Y, BackColor);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            BubbleButton button = HitTest(e.Location);
            if (button != hot)
            {
                hot = button;
                toolTip.SetToolTip(this, button == null ? null : button.TooltipText);
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = null;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            BubbleButton button = HitTest(e.Location);
            if (button != null && button.Enabled)
            {
                button.RaiseClick(new ClickEventArgs(e.Button));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
