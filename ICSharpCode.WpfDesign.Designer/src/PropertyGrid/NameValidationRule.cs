using System.Globalization;
using System.Windows.Controls;

namespace ICSharpCode.WpfDesign.Designer.PropertyGrid
{
    public class NameValidationRule : ValidationRule
    {
        /// <summary>
        /// Every value passes, so no name is rejected by this rule.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            return ValidationResult.ValidResult;
        }
    }
}
