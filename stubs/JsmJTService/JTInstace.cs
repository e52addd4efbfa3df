// Stands in for the client of the instant-messaging server (the JsmJTService remote channel):
// InitRemoteChannel makes the channel to the server address it is given. As with a remote
// channel, nothing goes over the network until a message is sent, and this stand-in sends none.
using System;

namespace JsmJTService
{
    public class JTChannel
    {
        public JTChannel(Uri address)
        {
            Address = address;
        }

        public Uri Address { get; private set; }
    }
}

namespace JsmSoapService
{
    public static class JTInstace
    {
        public static JsmJTService.JTChannel Channel;

        public static void InitRemoteChannel(string url)
        {
            Channel = new JsmJTService.JTChannel(new Uri(url));
        }
    }
}
