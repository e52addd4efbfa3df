using System;
using ICSharpCode.WpfDesign.XamlDom;
using Xunit;

namespace Tests.WpfDesign
{
    public class XamlPropertyValidationFuncTests
    {
        [Fact]
        public void RaisingReachesSubscriberWithSenderAndPropertyName()
        {
            object seenSender = null;
            string seenName = null;
            EventHandler<PropertyTransValidateEventArgs> handler = (s, e) => { seenSender = s; seenName = e.PropertyName; };
            var sender = new object();

            XamlPropertyValidationFunc.PropertyTransValidate += handler;
            try
            {
                XamlPropertyValidationFunc.OnPropertyTransValidate(sender, new PropertyTransValidateEventArgs("Width"));
            }
            finally
            {
                XamlPropertyValidationFunc.PropertyTransValidate -= handler;
            }

            Assert.Same(sender, seenSender);
            Assert.Equal("Width", seenName);
        }
    }
}
