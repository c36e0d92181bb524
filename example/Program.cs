/*
 * Runs a local round trip through the Lib server helpers. It listens on the ConnIp address and
 * port, and for each command-line argument connects a client to itself and registers the accepted
 * server-side socket with SocketManager. For each argument in turn, it builds a ChatMessage,
 * serializes it with SerHelper and sends it from the client. The server side reads it to end of
 * stream, deserializes it, prints its fields and unregisters the socket. After the listener stops,
 * it opens a MySQL connection from MyConnection and prints the database name and server version.
 */
using CCWin.SkinControl;
using Lib;
using MySql.Data.MySqlClient;
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Example
{
    /// <summary>
    /// 用 Lib 做服务器的一部分：接收客户端、收发聊天消息、打开数据库
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // With no message to send, it prints usage and returns exit code 1.
            if (args.Length == 0)
            {
                Console.WriteLine("usage: mono Example.exe <message> [<message> ...]");
                return 1;
            }
            TcpListener listener = new TcpListener(IPAddress.Parse(ConnIp.IpAddress), ConnIp.Port);
            listener.Start();
            TcpClient[] clients = new TcpClient[args.Length];
            Socket[] sockets = new Socket[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                // The listener's backlog lets this connect finish before AcceptSocket runs, so one
                // thread can play both client and server.
                clients[i] = new TcpClient(ConnIp.IpAddress, ConnIp.Port);
                sockets[i] = listener.AcceptSocket();
                // After the loop, every registered socket shows up in the printed OnlineUsers
                // keys.
                SocketManager.Instance.AddSocket(sockets[i]);
            }
            Console.WriteLine("online: " + string.Join(", ", SocketManager.Instance.OnlineUsers.Keys));

            for (int i = 0; i < args.Length; i++)
            {
                // A single face, key 0 with value 1, which the print below reads back as face 0.
                SortedArray<int, uint> faces = new SortedArray<int, uint>();
                faces.Add(0, 1);
                ChatMessage msg = new ChatMessage
                {
                    Type = EType.chat,
                    MsgBody = args[i],
                    FormUser = new Chat { MacName = Environment.MachineName, IpAddress = ((IPEndPoint)clients[i].Client.LocalEndPoint).Address.ToString() },
                    MsgTextBox = new MsgRichTextBox(@"{\rtf1 " + args[i] + "}", faces, new Font(FontFamily.GenericSansSerif, 10f), Color.Blue, true)
                };
                byte[] data = SerHelper.Serialize(msg);
                clients[i].GetStream().Write(data, 0, data.Length);
                // Half-closing the send side gives the server end of stream after the data, so
                // CopyTo below returns instead of blocking forever.
                clients[i].Client.Shutdown(SocketShutdown.Send);

                MemoryStream received = new MemoryStream();
                new NetworkStream(sockets[i]).CopyTo(received);
                ChatMessage got = SerHelper.Deserialize<ChatMessage>(received.ToArray());
                MsgRichTextBox box = got.MsgTextBox;
                Console.WriteLine("{0} \"{1}\" from {2} ({3}), font {4} {5}pt, colour {6}, faces {7} (face 0 = {8})",
                    got.Type, got.MsgBody, got.FormUser.MacName, got.FormUser.IpAddress,
                    box.MsgFont.Name, box.MsgFont.Size, box.MsgColor.Name, box.MsgFace.Count, box.MsgFace[0]);

                // The socket is unregistered before it is closed, so the printed online count
                // drops by one each pass.
                SocketManager.Instance.RemoveSocket(sockets[i]);
                sockets[i].Close();
                clients[i].Close();
                Console.WriteLine("online users: " + SocketManager.Instance.OnlineUsers.Count);
            }
            listener.Stop();

            // The using block disposes the connection even if Open or the print throws.
            using (MySqlConnection conn = MyConnection.getConnection())
            {
                conn.Open();
                Console.WriteLine("database {0}, server {1}", conn.Database, conn.ServerVersion);
            }
            return 0;
        }
    }
}
