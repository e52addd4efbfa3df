using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ICSharpCode.TextEditor.Src.Document.CodeSnippets;

namespace ICSharpCode.TextEditor.Gui.CompletionWindow
{
	/// <summary>
	/// Borderless, non-activating help popup owned by the editor form; it sizes itself to its text.
	/// </summary>
	public class MyDeclarationViewWindow : Form, IDeclarationViewWindow
	{	
		public bool HideOnClick = false;
		
		private RichTextBox _texttoview;
		string   description = String.Empty;
		private IContainer components = null;
		
		public MyDeclarationViewWindow(Form parent)
		{
            InitializeComponent();
		    SetStyle(ControlStyles.Selectable, false);
			StartPosition   = FormStartPosition.Manual;
			FormBorderStyle = FormBorderStyle.None;
			Owner         	= parent;
			ShowInTaskbar 	= false;
			
			// Creating the handle up front lets the text box and size work before the first Show.
			CreateHandle();

            _texttoview.AutoSize = true;
        }
		
		public string Description {
			get {
                return description;
			}
            // Null hides a visible popup; any other value, even empty, redraws it as plain help.
            set {
                description = value;
                if (value == null && Visible)
                {
                    Visible = false;
                }
                else if (value != null)
                {
                    ShowStandardHelpWindow();
                }
            }
		}
		
		public void ShowDeclarationViewWindow()
		{
			Show();
		}
		
		/// <summary>
		/// The window is disposed after closing, so it cannot be shown again.
		/// </summary>
		public void CloseDeclarationViewWindow()
		{
			Close();
			Dispose();
		}
		
		protected override CreateParams CreateParams {
			get {
				CreateParams cp = base.CreateParams;
				AbstractCompletionWindow.AddShadowToWindow(cp);
				return cp;
			}
		}
		
		protected override bool ShowWithoutActivation {
			get {
				return true;
			}
		}
		
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (HideOnClick)
				Hide();
		}

        public void ShowArgsHelpWindow(string syntax, string help, string paramDescription, int paramNo)
        {
            var headerFont = new Font(_texttoview.Font, FontStyle.Bold);
            // Holds the position of "(", each "," and the first ")". For "f(a, b)" it is 1, 3, 6,
            // so argument 1 spans 4..5, giving " b" in bold.
            var separatorPositions = new List<int> { syntax.IndexOf('(') };
		    for (var i = syntax.IndexOf('(') + 1; i < syntax.Length; ++i)
		    {
                if (syntax[i] == ')')
                {
                    separatorPositions.Add(i);
                    break;
                }
		        if (syntax[i] == ',') separatorPositions.Add(i);
		    }
		    // Clamps the argument number so the slice past the last separator stays in range.
		    paramNo = Math.Min(paramNo, separatorPositions.Count - 2);
			var lineStart = syntax.Substring(0, separatorPositions[paramNo] + 1);
			var argSyntax = syntax.Substring(separatorPositions[paramNo] + 1, separatorPositions[paramNo + 1] - separatorPositions[paramNo] - 1);
			var lineEnd = syntax.Substring(separatorPositions[paramNo + 1]);
		    // Help must contain a colon; the part before it is shown bold, the part after follows
		    // it.
		    var strings = help.Split(':');
		    var name = strings[0]+" ";
		    var value = ":"+strings[1];
            _texttoview.Text = "";
            AppendText(lineStart);
            AppendText(argSyntax, headerFont);
            AppendText(lineEnd + "\n");
			AppendText(name, headerFont);
			AppendText(value + "\n");
			AppendText(paramDescription);
            ComputeTheWindowSize();
            Show();
		}

        /// <summary>
        /// Appends without clearing, so earlier text stays above this block.
        /// </summary>
        public void ShowSystemVarInfoWindow(string begin, string name, string type, string svDescription)
        {
            var headerFont = new Font(_texttoview.Font, FontStyle.Bold);
            AppendText(begin);
            AppendText(name, headerFont);
            AppendText(type + "\n");
            AppendText(svDescription);
            ComputeTheWindowSize();
            Show();
        }

	    public void ShowStandardHelpWindow()
        {
            _texttoview.Text = "";
            AppendText(description);
            ComputeTheWindowSize();
            Show();
	    }

        private void AppendText(string text, Font font)
        {
            var currFont = _texttoview.Font;
            _texttoview.SelectionFont = font;
            _texttoview.AppendText(text);
            _texttoview.SelectionFont = currFont;
        }

        private void AppendText(string text)
        {
            _texttoview.AppendText(text);
        }

        /// <summary>
        /// Each line counts one ItemHeight per MaximumSize.Width it needs, so wrapped lines add
        /// height.
        /// </summary>
        private void ComputeTheWindowSize()
        {
            var h = 0;
            float maxLineWidth = 0;
            foreach (var li in _texttoview.Lines)
            {
                h += (int)(_texttoview.CreateGraphics().MeasureString(li, _texttoview.Font).Width / MaximumSize.Width + 1) * ItemHeight;
                if (_texttoview.CreateGraphics().MeasureString(li, _texttoview.Font).Width > maxLineWidth)
                    maxLineWidth = _texttoview.CreateGraphics().MeasureString(li, _texttoview.Font).Width;
            }
            Height = h;
            // Width fits the longest line plus padding, capped at MaximumSize.Width.
            Width = (int)Math.Min(maxLineWidth + 10 + _texttoview.Font.Size, MaximumSize.Width); //10 is a magic constant
            // Moves the popup left so its right edge stays inside the screen working area.
            var newX = Math.Min(Location.X, System.Windows.Forms.Screen.GetWorkingArea(Location).Right - Width);
            Location = new Point(newX, Location.Y);
        }

	    public int ItemHeight
        {
            // A quarter of the font height is added as spacing between lines.
            get { return (int)(_texttoview.Font.Height*1.25); }
        }

	    /// <summary>
	    /// Forwards clicks on the text box so HideOnClick also works there.
	    /// </summary>
	    private void _texttoviewClick(object sender, EventArgs e)
        {
            OnClick(e);
        }

        private void MyDeclarationViewWindowLocationChanged(object sender, EventArgs e)
        {
        }

        private void MyDeclarationViewWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._texttoview = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // _texttoview
            // 
            this._texttoview.BackColor = System.Drawing.SystemColors.Info;
            this._texttoview.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._texttoview.Dock = System.Windows.Forms.DockStyle.Fill;
            this._texttoview.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._texttoview.Location = new System.Drawing.Point(0, 0);
            this._texttoview.Name = "_texttoview";
            this._texttoview.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._texttoview.Size = new System.Drawing.Size(414, 112);
            this._texttoview.TabIndex = 0;
            this._texttoview.Text = "";
            this._texttoview.Click += new System.EventHandler(this._texttoviewClick);
            // 
            // MyDeclarationViewWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = false;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(414, 112);
            this.Controls.Add(this._texttoview);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximumSize = new System.Drawing.Size(600, 500);
            this.Name = "MyDeclarationViewWindow";
            this.Text = "MyDeclarationViewWindow";
            this.LocationChanged += new System.EventHandler(this.MyDeclarationViewWindowLocationChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MyDeclarationViewWindowKeyDown);
            this.ResumeLayout(false);
        }
	}
	
	
}
