/*
 * Keeps one table of connected sockets, keyed by each socket's remote endpoint text and reached
 * through the single Instance. AddSocket stores a socket under that key and RemoveSocket deletes
 * it. OnlineUsers exposes the live dictionary itself rather than a copy.
 */
using System.Collections.Generic;
using System.Net.Sockets;

namespace Lib
{
    public class SocketManager
    {
        //单例模式
        private SocketManager()
        {

        }
        //SocketManager的单例实例
        private readonly static SocketManager _instance = new SocketManager();
        /// <summary>
        /// The dictionary is static, so it is shared no matter which instance reads it.
        /// </summary>
        private static Dictionary<string, Socket> dic = new Dictionary<string, Socket>();

        public Dictionary<string, Socket> OnlineUsers
        {
            get
            { return dic; }
        }

        public static SocketManager Instance
        {
            get
            {
                return _instance;
            }
        }


        // 向字典集合中添加元素
        public void AddSocket(Socket csocket)
        {
            //远程Socket对象
            System.Net.EndPoint remoteEndPoint = csocket.RemoteEndPoint;
            string key = remoteEndPoint.ToString();
            // Dictionary.Add throws ArgumentException when a socket with the same endpoint string
            // is already stored.
            dic.Add(key,csocket);
        }

        //从字典集合中删除元素
        public void RemoveSocket(Socket csocket)
        {
            //远程Socket对象
            System.Net.EndPoint remoteEndPoint = csocket.RemoteEndPoint;
            string key = remoteEndPoint.ToString();

            // Checking first means that removing a socket that was never added does nothing.
            if (dic.ContainsKey(key))
            {
                dic.Remove(key);
            }
        }
    }
}
