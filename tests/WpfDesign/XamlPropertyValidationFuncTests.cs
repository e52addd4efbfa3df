using System;
using ICSharpCode.WpfDesign.XamlDom;
using Xunit;

namespace Tests.WpfDesign
{
    public class XamlPropertyValidationFuncTests
    {
        [Fact]
        public void RaisingReachesSubscriberWithThePropertyName()
        {
            string seenName = null;
            EventHandler<PropertyTransValidateEventArgs> handler = (s, e) => { seenName = e.PropertyName; };

            XamlPropertyValidationFunc.PropertyTransValidate += handler;
            try
            {
                XamlPropertyValidationFunc.OnPropertyTransValidate(new object(), new PropertyTransValidateEventArgs("Width"));
            }
            finally
            {
                XamlPropertyValidationFunc.PropertyTransValidate -= handler;
            }

            Assert.Equal("Width", seenName);
        }
    }
}
