using System;
using System.ComponentModel;

namespace ICSharpCode.AvalonEdit
{
	/// <summary>
	/// Options of the editor.
	/// </summary>
	public class TextEditorOptions : INotifyPropertyChanged
	{
		bool enableViMode;
		bool enableVirtualSpace;

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Whether the vi editing mode takes the keys.
		/// </summary>
		public bool EnableViMode
		{
			get { return enableViMode; }
			set
			{
				if (enableViMode != value) {
					enableViMode = value;
					OnPropertyChanged("EnableViMode");
				}
			}
		}

		/// <summary>
		/// Whether the caret can go past the end of a line.
		/// </summary>
		public bool EnableVirtualSpace
		{
			get { return enableVirtualSpace; }
			set
			{
				if (enableVirtualSpace != value) {
					enableVirtualSpace = value;
					OnPropertyChanged("EnableVirtualSpace");
				}
			}
		}
	}
}
