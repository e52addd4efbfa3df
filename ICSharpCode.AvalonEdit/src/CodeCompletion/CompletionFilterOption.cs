/*
 * Keeps eleven boolean switches, one per completion kind. Each switch has a private field that
 * starts true and a property whose setter stores the new value and then raises PropertyChanged
 * with that property's name. AllChecked combines the eleven fields into one answer each time it is
 * read. The event arguments carry only the name, so a listener reads the property again to learn
 * the new state. The flags do not depend on one another, and no call order is needed.
 */
using System.ComponentModel;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    /// <summary>
    /// Holds which completion kinds the list shows. Every flag starts true, so a new instance hides
    /// nothing.
    /// </summary>
    public class CompletionFilterOption : INotifyPropertyChanged
    {
        /// <summary>
        /// AllChecked reads this field directly rather than through ShowNamespace, so it sees
        /// exactly the value the setter stored.
        /// </summary>
        private bool showNamespace = true;
        /// <summary>
        /// Every setter below follows the same rule. Assigning the current value raises nothing, so
        /// listeners refilter only on a real change.
        /// </summary>
        public bool ShowNamespace
        {
            set
            {
                // For example, setting this to false on a new instance stores false and raises one
                // event. Setting false again finds the values equal and does nothing.
                if (value != showNamespace)
                {
                    // The field is written before the event fires, so a handler that reads
                    // ShowNamespace or AllChecked during the notification already sees the new
                    // value.
                    showNamespace = value;

                    // With no subscribers the event is null. The check lets a flag be set before
                    // anything has attached, and the stored value is kept either way.
                    if (PropertyChanged != null)
                    {
                        // The event carries the property name as a literal string. Renaming a
                        // property means updating this string, or bindings stop refreshing.
                        PropertyChanged(this, new PropertyChangedEventArgs("ShowNamespace"));
                    }
                }
            }
            get { return showNamespace; }
        }

        private bool showKeyword = true;
        public bool ShowKeyword
        {
            set
            {
                if (value != showKeyword)
                {
                    showKeyword = value;

                    if (PropertyChanged != null)
                    {
                        // Each setter's string must name its own property. A copied setter that
                        // kept another property's name would notify listeners about the wrong
                        // flag.
                        PropertyChanged(this, new PropertyChangedEventArgs("ShowKeyword"));
                    }
                }
            }
            get { return showKeyword; }
        }

        private bool showDataType = true;
        public bool ShowDataType
        {
            set
            {
                if (value != showDataType)
                {
                    showDataType = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ShowDataType"));
                    }
                }
            }
            get { return showDataType; }
        }

        private bool showGlobalVar = true;
        public bool ShowGlobalVar
        {
            set
            {
                if (value != showGlobalVar)
                {
                    showGlobalVar = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ShowGlobalVar"));
                    }
                }
            }
            get { return showGlobalVar; }
        }

        private bool showLocalVar = true;
        public bool ShowLocalVar
        {
            set
            {
                if (value != showLocalVar)
                {
                    showLocalVar = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ShowLocalVar"));
                    }
                }
            }
            get { return showLocalVar; }
        }

        private bool showAPI = true;
        public bool ShowAPI
        {
            set
            {
                if (value != showAPI)
                {
                    showAPI = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ShowAPI"));
                    }
                }
            }
            get { return showAPI; }
        }

        private bool showFunction = true;
        public bool ShowFunction
        {
            set
            {
                if (value != showFunction)
                {
                    showFunction = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ShowFunction"));
                    }
                }
            }
            get { return showFunction; }
        }

        private bool showDUT = true;
        public bool ShowDUT
        {
            set
            {
                if (value != showDUT)
                {
                    showDUT = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ShowDUT"));
                    }
                }
            }
            get { return showDUT; }
        }

        private bool showSFC = true;
        public bool ShowSFC
        {
            set
            {
                if (value != showSFC)
                {
                    showSFC = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ShowSFC"));
                    }
                }
            }
            get { return showSFC; }
        }

        private bool showFB = true;
        public bool ShowFB
        {
            set
            {
                if (value != showFB)
                {
                    showFB = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ShowFB"));
                    }
                }
            }
            get { return showFB; }
        }

        /// <summary>
        /// A flag added after this one also needs its own term in AllChecked. Otherwise AllChecked
        /// would report true while that kind is hidden.
        /// </summary>
        private bool showArray = true;
        public bool ShowArray
        {
            set
            {
                if (value != showArray)
                {
                    showArray = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ShowArray"));
                    }
                }
            }
            get { return showArray; }
        }

        /// <summary>
        /// Recomputed on every read and never announced through PropertyChanged. Anything bound to
        /// it has to re-read it when one of the flags changes.
        /// </summary>
        public bool AllChecked
        {
            get
            {
                // On a new instance this returns true. After ShowDUT is set to false it returns
                // false, and the && chain stops at showDUT without reading showSFC, showFB or
                // showArray. Setting ShowDUT back to true makes it true again.
                return showNamespace &&
                       showKeyword &&
                       showDataType &&
                       showGlobalVar &&
                       showLocalVar &&
                       showAPI &&
                       showFunction &&
                       showDUT &&
                       showSFC &&
                       showFB &&
                       showArray;
            }
        }

        /// <summary>
        /// Raised once per changed flag. Setting several flags raises several events.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
