using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;

namespace TimeSync
{
	/// <summary>
	/// SNTP client (RFC 4330): asks the time server once over UDP. The server is the appSetting
	/// "NTPServer" of the program's .config, "host" or "host:port" (port 123 when none is given).
	/// </summary>
	public class NTPClient
	{
		const int PacketLength = 48;
		// mode numbers of the protocol (the _Mode enum counts from 0, one below them)
		const int ClientMode = 3;
		const int ServerMode = 4;
		const int ReceiveTimestampOffset = 32;
		static readonly DateTime Epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		readonly string timeServer;
		readonly byte[] data = new byte[PacketLength];

		public NTPClient()
		{
			timeServer = ConfigurationManager.AppSettings["NTPServer"] ?? "";
		}

		/// <summary>
		/// The time (local) at which the server received the request.
		/// </summary>
		public DateTime ReceiveTimestamp
		{
			get { return ComputeDate(ReceiveTimestampOffset); }
		}

		/// <summary>
		/// Sends one client request and reads the server's reply; throws when the server does not
		/// answer within five seconds or the reply is not a server's. The clock of the machine is
		/// not set (updateSystemTime is not used).
		/// </summary>
		public void Connect(bool updateSystemTime)
		{
			if (timeServer == "")
			{
				throw new InvalidOperationException("No time server is set (appSetting NTPServer).");
			}
			string host = timeServer;
			int port = 123;
			int colon = host.LastIndexOf(':');
			if (colon > 0)
			{
				port = int.Parse(host.Substring(colon + 1));
				host = host.Substring(0, colon);
			}
			IPAddress[] addresses = Dns.GetHostAddresses(host);
			IPEndPoint server = new IPEndPoint(addresses[0], port);
			using (UdpClient client = new UdpClient(server.AddressFamily))
			{
				client.Client.ReceiveTimeout = 5000;
				client.Connect(server);
				Array.Clear(data, 0, PacketLength);
				// leap indicator 0, version 3, mode client
				data[0] = (byte)(((int)_LeapIndicator.NoWarning << 6) | (3 << 3) | ClientMode);
				client.Send(data, PacketLength);
				IPEndPoint from = null;
				byte[] reply = client.Receive(ref from);
				if (reply.Length < PacketLength || (reply[0] & 0x7) != ServerMode)
				{
					throw new InvalidOperationException("The time server " + timeServer + " sent no valid SNTP reply.");
				}
				Array.Copy(reply, data, PacketLength);
			}
		}

		/// <summary>
		/// The 64-bit timestamp at the offset (seconds since 1900 UTC, 32.32 fixed point) as local time.
		/// </summary>
		DateTime ComputeDate(int offset)
		{
			ulong seconds = 0;
			ulong fraction = 0;
			for (int i = 0; i < 4; i++)
			{
				seconds = (seconds << 8) | data[offset + i];
				fraction = (fraction << 8) | data[offset + 4 + i];
			}
			double milliseconds = seconds * 1000.0 + fraction * 1000.0 / 0x100000000L;
			return Epoch.AddMilliseconds(milliseconds).ToLocalTime();
		}
	}
}
