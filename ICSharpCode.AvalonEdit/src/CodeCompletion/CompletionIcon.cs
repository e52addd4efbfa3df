using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    /// <summary>
    /// Picks the icon shown beside each completion item. All images are static, so every list entry
    /// shares the same few instances.
    /// </summary>
    public class CompletionIcon
    {
        /// <summary>
        /// Returns null for None and for any value outside the enum, so callers must handle an item
        /// with no icon.
        /// </summary>
        public static ImageSource GetImage(CompletionDataType type)
        {
            ImageSource imgSr = null;

            switch (type)
            {
                case CompletionDataType.None:
                    break;
                case CompletionDataType.Namespace:
                    imgSr = NamespaceIcon;
                    break;
                // Field names do not match the kinds one to one: Keyword uses ControlIcon,
                // DataType ClassIcon, API VsfunctionIcon and DUT EnumIcon.
                case CompletionDataType.Keyword:
                    imgSr = ControlIcon;
                    break;
                case CompletionDataType.DataType:
                    imgSr = ClassIcon;
                    break;
                case CompletionDataType.GlobalVar:
                    imgSr = GlobalVarIcon;
                    break;
                case CompletionDataType.LocalVar:
                    imgSr = LocalVarIcon;
                    break;
                case CompletionDataType.API:
                    imgSr = VsfunctionIcon;
                    break;
                case CompletionDataType.Function:
                    imgSr = FunctionPouIcon;
                    break;
                case CompletionDataType.DUT:
                    imgSr = EnumIcon;
                    break;
                case CompletionDataType.ARRAY:
                    imgSr = ArrayIcon;
                    break;
                case CompletionDataType.LD:
                    imgSr = LdPouIcon;
                    break;
                case CompletionDataType.ST:
                    imgSr = StPouIcon;
                    break;
                case CompletionDataType.CFC:
                    imgSr = CfcPouIcon;
                    break;
                case CompletionDataType.SFC:
                    imgSr = SfcPouIcon;
                    break;
                case CompletionDataType.FB:
                    imgSr = FbPouIcon;
                    break;
                case CompletionDataType.Method:
                    imgSr = MethodIcon;
                    break;
            }
            return imgSr;
        }

        /// <summary>
        /// The pack URIs resolve inside the ICSharpCode.AvalonEdit assembly, so each file must be
        /// built into it as a resource under CodeCompletion/Icon. All images are created when the
        /// class is first used.
        /// </summary>
        public static ImageSource GlobalVarIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/PRG_GlobalVar.ico", UriKind.Relative));

        public static ImageSource FunctionPouIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/Icons.16x16.SharpReport.Function.png", UriKind.Relative));


        /// <summary>
        /// These fields are public and not readonly. Assigning a new image changes the icon for
        /// every later GetImage call across all editors.
        /// </summary>
        public static ImageSource NumberIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/number_16.png", UriKind.Relative));

        public static ImageSource StringIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/string_16.png", UriKind.Relative));

        public static ImageSource BooleanIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/boolean_16.png", UriKind.Relative));

        public static ImageSource ArrayIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/array_16.png", UriKind.Relative));

        public static ImageSource NamespaceIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/NameSpace.png", UriKind.Relative));

        public static ImageSource ControlIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/PRG_Keyword.ico", UriKind.Relative));

        public static ImageSource VsfunctionIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/PRG_Function.ico", UriKind.Relative));

        public static ImageSource LocalVarIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/PRG_LocalVar.ico", UriKind.Relative));

        public static ImageSource ClassIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/PRG_DataType.ico", UriKind.Relative));

        public static ImageSource EnumIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/BOP_DataType.ico", UriKind.Relative));

        public static ImageSource LdPouIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/PRG_activeLD.ico", UriKind.Relative));
        public static ImageSource StPouIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/PRG_activeST.ico", UriKind.Relative));
        public static ImageSource CfcPouIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/PRG_activeCFC.ico", UriKind.Relative));
        public static ImageSource SfcPouIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/PRG_SFC.ico", UriKind.Relative));

        public static ImageSource FbPouIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/PRG_FunctionBlock.png", UriKind.Relative));

        public static ImageSource MethodIcon = new BitmapImage(new Uri("/ICSharpCode.AvalonEdit;component/CodeCompletion/Icon/Method.png", UriKind.Relative));
    }
}
