using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    /// <summary>
    /// FunctionTipControl.xaml 的交互逻辑
    /// </summary>
    public partial class FunctionTipControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The signature is split into three runs: text before the current argument, the argument
        /// itself (bold in the XAML), and the rest.
        /// </summary>
        private string tipPart1 = "";
        public string TipPart1
        {
            get { return tipPart1; }
            set
            {
                tipPart1 = value;
                OnPropertyChanged(() => TipPart1);
            }
        }

        private string tipPart2 = "";
        public string TipPart2
        {
            get { return tipPart2; }
            set
            {
                tipPart2 = value;
                OnPropertyChanged(() => TipPart2);
            }
        }

        private string tipPart3 = "";
        public string TipPart3
        {
            get { return tipPart3; }
            set
            {
                tipPart3 = value;
                OnPropertyChanged(() => TipPart3);
            }
        }

        private string description = "";

        public string Description
        {
            get { return description; }
            set 
            { 
                description = value;
                OnPropertyChanged(() => Description);
            }
        }

        private string agrumentDescription = "";

        public string ArgumentDescription
        {
            get { return agrumentDescription; }
            set 
            {
                agrumentDescription = value;
                OnPropertyChanged(() => ArgumentDescription);
            }
        }

        private string agrumentName = "";

        public string ArgumentName
        {
            get { return agrumentName; }
            set 
            {
                agrumentName = value;
                OnPropertyChanged(() => ArgumentName);
            }
        }
        
        /// <summary>
        /// The control is its own DataContext, which is what the XAML bindings resolve against. The
        /// values are assigned first, so the first binding pass reads them directly.
        /// </summary>
        public FunctionTipControl(string tipPart1, string tipPart2, string tipPart3,
            string desciption,string argumentName, string argumentDescription)
        {
            InitializeComponent();

            this.TipPart1 = tipPart1;
            this.TipPart2 = tipPart2;
            this.TipPart3 = tipPart3;

            this.Description = desciption;
            this.ArgumentName = argumentName;
            this.ArgumentDescription = argumentDescription;

            this.DataContext = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Takes a lambda such as () =&gt; TipPart1, so the raised name follows a rename. A body
        /// that is not a plain member access raises nothing.
        /// </summary>
        public void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler == null || propertyExpression == null)
                return;

            MemberExpression member = propertyExpression.Body as MemberExpression;
            if (member != null)
                handler(this, new PropertyChangedEventArgs(member.Member.Name));
        }
    }
}
