/*
 * Holds a host's MacName and IpAddress as a serializable pair, which ChatMessage uses to name both
 * the sender and the receiver.
 */
using System;

namespace Lib
{
    [Serializable]
    public class Chat
    {
        private string macName;

        public string MacName
        {
            get { return macName; }
            set { macName = value; }
        }
        private string ipAddress;

        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }     
    }
}
