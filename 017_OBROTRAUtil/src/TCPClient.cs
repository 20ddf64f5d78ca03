using System;
using System.Net.Sockets;

namespace OBROTRA.Util
{
    public static class TCPClient
    {
        /// <summary>True when a TCP connection to the address and port opens within a few seconds.</summary>
        public static bool RemoteConnAvailable(string ipAddress, int port)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult result = client.BeginConnect(ipAddress, port, null, null);
                    bool connected = result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(3)) && client.Connected;
                    if (connected) client.EndConnect(result);
                    return connected;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
