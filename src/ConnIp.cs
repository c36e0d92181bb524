/*
 * Shared static server address and port; MyConnection reads IpAddress.
 */
namespace Lib
{
    public class ConnIp
    {
        public static string IpAddress = "127.0.0.1";
        public static int Port = 2557;
    }
}
