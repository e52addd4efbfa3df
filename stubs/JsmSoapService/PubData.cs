// Stands in for the client of the remote SOAP data and sign-in service (JsmSoapService.PubData):
// the constructor makes the service proxy for the given address and marks the service loaded.
// The proxy (JsmWebService) does the server's work itself against the program's database.
namespace JsmSoapService
{
    public class PubData
    {
        public static JsmWebService JsmService;

        public static bool bAllSoapLoaded = false;

        public PubData(string url)
        {
            JsmService = new JsmWebService(url);
            bAllSoapLoaded = true;
        }
    }
}
