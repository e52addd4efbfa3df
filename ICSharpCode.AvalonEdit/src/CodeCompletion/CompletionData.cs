using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ICSharpCode.AvalonEdit.CodeCompletion;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Document;
using System.Windows;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    /// <summary>
    /// Implements AvalonEdit ICompletionData interface to provide the entries in the
    /// completion drop down.
    /// </summary>
    public class CompletionData : ICompletionData
    {
        /// <summary>
        /// Entries with both argument lists insert a call template on completion, and entries
        /// missing either list insert Text alone. The icon is chosen from type once, here.
        /// </summary>
        public CompletionData(string text,string description, CompletionDataType type,IEnumerable<string> inputArgs=null,IEnumerable<string> outputArgs=null,InvokerFormat invokerFormat = InvokerFormat.API)
        {
            Text = text;
            m_description = description;
            this.type = type;
            this.inputArgs = inputArgs;
            this.outputArgs = outputArgs;
            InvokerFormat = invokerFormat;
            image = CompletionIcon.GetImage(type);
        }

        /// <summary>
        /// 输入输出参数后拼接字符串
        /// </summary>
        /// <returns></returns>
        private string GetApiInvokerString()
        {
            // Example: Text "Foo", inputs a and b, and output c give "Foo( a , b , c )". Two empty
            // lists give "Foo(  )".
            if (inputArgs != null&&outputArgs!=null)
            {
                StringBuilder strBuilder = new StringBuilder(Text);
                strBuilder.Append("( ");
                if (inputArgs.Count() > 0)
                {
                    strBuilder.Append(string.Join(" , ", InputArgs.ToArray()));
                }
                if (outputArgs.Count() > 0)
                {
                    if (InputArgs.Count() > 0)
                    {
                        strBuilder.Append(" , ");
                    }
                    strBuilder.Append(string.Join(" , ", outputArgs.ToArray()));
                }
                strBuilder.Append(" )");
                return strBuilder.ToString();
            }
            else return String.Empty;
        }

        /// <summary>
        /// 输入输出参数后拼接字符串
        /// </summary>
        /// <returns></returns>
        private string GetFbInvokerString()
        {
            if (inputArgs != null&&outputArgs!=null)
            {
                // The name ends before the first "(". A "(" at index 0, or none at all, keeps Text
                // whole.
                int textIndex = Text.IndexOf("(");
                string funcName = textIndex > 0 ? Text.Remove(Text.IndexOf("(")) : Text;
                StringBuilder strBuilder = new StringBuilder(funcName);
                strBuilder.Append("( ");
                if (inputArgs.Count() > 0)
                {
                    // Example: Text "Fb(x)", input IN1 and output Q give "Fb( IN1 := ? , Q => ?
                    // );". Both branches end with " );".
                    var field=InputArgs.Select(x => x + " := ?");
                    strBuilder.Append(string.Join(" , ", field.ToArray()));
                }
                if (outputArgs.Count() > 0)
                {
                    var field = outputArgs.Select(x => x + " => ?");
                    if (InputArgs.Count() > 0)
                    {
                        strBuilder.Append(" , ");
                    }
                    strBuilder.Append(string.Join(" , ", field.ToArray()));
                    strBuilder.Append(" );");
                }
                else
                {
                    strBuilder.Append(" );");
                }
                return strBuilder.ToString();
            }
            else return String.Empty;
        }
    
        private object m_description;
        private IEnumerable<string> inputArgs;
        private IEnumerable<string> outputArgs;

        private CompletionDataType type = CompletionDataType.None;
        /// <summary>
        /// 自动补全项目类型, 该属性添加于2015/09/08
        /// </summary>
        public CompletionDataType Type
        {
            get { return type; }
        }
        private ImageSource image = null;
        /// <summary>
        /// 自动补全项目类型图片, 该属性添加于2015/09/08
        /// </summary>
        public ImageSource Image
        {
            get { return image; }
        }
        /// <summary>
        /// Get text which completion selected item type
        /// </summary>
        public string Text { get; private set; }
        /// <summary>
        /// ThisApplication.CodeCompletion I/O Param  Type.
        /// </summary>
        public InvokerFormat InvokerFormat { get; private set; }

        public object Content
        {
            get { return Text; }
        }

        public object Description
        {
            get
            {
                // A null description falls back to text built from Text.
                if (m_description == null)
                    return "Description for " + this.Text;
                return m_description;
            }
        }

        public double Priority
        {
            // Every entry has the same priority.
            get { return 0.0; }
        }

        public IEnumerable<string> InputArgs
        {
            get { return inputArgs; }
        }

        public IEnumerable<string> OutputArgs
        {
            get { return outputArgs; }
        }

        public void Complete(TextArea textArea, ISegment completionSegment,
            EventArgs insertionRequestEventArgs)
        {
            if (textArea != null)
            {
                if (inputArgs != null&&outputArgs!=null)
                {
                    // InvokerFormat.API builds a plain argument list, and any other value builds
                    // the := / => form.
                    var tempStr = InvokerFormat == InvokerFormat.API ?
                        GetApiInvokerString() : GetFbInvokerString();
                    // Replaces the typed segment, so the template overwrites what the user typed.
                    textArea.Document.Replace(completionSegment,tempStr);
                }
                else textArea.Document.Replace(completionSegment, this.Text);
            }
        }

        SpecDesigner.Infrastructure.Model.IntellisenseEnum ICompletionData.Type
        {
            get { return (SpecDesigner.Infrastructure.Model.IntellisenseEnum)type; }
        }

        public void Complete(CompletionContext context)
        {
            Complete(context.Editor.TextArea, new SimpleSegment(context.StartOffset, context.Length), null);
        }

        /// <summary>
        /// Used to show the full details of the completion data
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Text;
        }
    }
}
