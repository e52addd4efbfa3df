/*
 * Checks at login start-up whether the SOAP service at the configured address answers a HelloWorld
 * call, returning true on success and false on any exception.
 */
namespace ICSharpCode.SharpDevelop
{
    public class SoapService
    {
        public SoapService()
        {
            
        }
       

        #region 2012年1月9日 jsm系统登录启动加载

        public static bool LoadLoginSoapFirst()
        {
            

                try
                {
                    // The new instance is not stored; reachability is tested only through the
                    // static JsmService call that follows it.
                    new JsmSoapService.PubData(PersonOptionService.HTTPIP);
                    JsmSoapService.PubData.JsmService.HelloWorld();
                }
                catch
                {
                    // Any failure, whether in construction or in the call, is reported only as
                    // false and gives no details.
                    return false;
                }
            

           
            return true;
        }

        #endregion 2012年1月9日 jsm系统登录启动加载

        #region 注销关闭soap server
        public static  void CloseSoap()
        {
        }
        #endregion
    }
}
