using System;

namespace ICSharpCode.WpfDesign.XamlDom
{
    public class XamlPropertyValidationFunc
    {
        /// <summary>
        /// 属性值转化过滤事件
        /// </summary>
        public static event EventHandler<PropertyTransValidateEventArgs> PropertyTransValidate; 
        public static void OnPropertyTransValidate(object sender, PropertyTransValidateEventArgs e)
        {
            // With no subscribers nothing is raised and conversion goes ahead unfiltered.
            if (PropertyTransValidate != null)
                PropertyTransValidate(sender, e);
        }
    }

    public class PropertyTransValidateEventArgs : EventArgs
    {
        /// <summary>
        /// 属性的名称
        /// </summary>
        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; }
        }
        /// <summary>
        /// Holds whatever the constructor is given, including null.
        /// </summary>
        private string _propertyName = "";

        public PropertyTransValidateEventArgs(string propertyName)
        {
            _propertyName = propertyName;
        }
    }
}
