namespace ICSharpCode.AvalonEdit.CodeCompletion {
    /// <summary>
    /// Set once in the constructor and read-only afterwards. To change visibility, create a new
    /// instance.
    /// </summary>
    public class FilterButtonVisibility {
        /// <summary>
        /// These false initializers are always overwritten by the constructor, so the effective
        /// default is true.
        /// </summary>
        public bool ShowButton_Namespace { get; private set; } = false;
        public bool ShowButton_Keyword { get; private set; } = false;
        public bool ShowButton_DataType { get; private set; } = false;
        public bool ShowButton_GlobalVar { get; private set; } = false;
        public bool ShowButton_LocalVar { get; private set; } = false;
        public bool ShowButton_API { get; private set; } = false;
        public bool ShowButton_Function { get; private set; } = false;
        public bool ShowButton_DUT { get; private set; } = false;
        public bool ShowButton_SFC { get; private set; } = false;
        public bool ShowButton_FB { get; private set; } = false;

        /// <summary>
        /// Every parameter defaults to true, so new FilterButtonVisibility() shows all ten buttons.
        /// Callers hide buttons by passing false, preferably by named argument.
        /// </summary>
        public FilterButtonVisibility(
            bool showNamespace = true,
            bool showKeyword = true,
            bool showDataType = true,
            bool showGlobalVar = true,
            bool showLocalVar = true,
            bool showAPI = true,
            bool showFunction = true,
            bool showDUT = true,
            bool showSfc = true,
            bool showButtonFB = true)
        {
            ShowButton_Namespace = showNamespace;
            ShowButton_Keyword = showKeyword;
            ShowButton_DataType = showDataType;
            ShowButton_GlobalVar = showGlobalVar;
            ShowButton_LocalVar = showLocalVar;
            ShowButton_API = showAPI;
            ShowButton_Function = showFunction;
            ShowButton_DUT = showDUT;
            ShowButton_SFC = showSfc;
            ShowButton_FB = showButtonFB;
        }
    }

    /// <summary>
    /// The two call styles: API is a library call and FB is a function block.
    /// </summary>
    public enum InvokerFormat
    { API, FB }
}
