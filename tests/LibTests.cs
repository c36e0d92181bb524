/*
 * xUnit tests for Lib. One round-trips a ChatMessage through SerHelper in memory and checks every
 * field, including faces, font and colour. Another expects SerializationException for several
 * object types. One opens a MyConnection and needs a reachable MySQL server. The last checks that
 * the SocketManager singleton indexes sockets by their remote endpoint; its state is shared
 * process-wide, so that test removes what it adds.
 */
using CCWin.SkinControl;
using MySql.Data.MySqlClient;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using Xunit;

namespace Lib
{
    public class LibTests
    {
        [Fact]
        public void ChatMessageSurvivesSerialization()
        {
            SortedArray<int, uint> faces = new SortedArray<int, uint>();
            // Keys are added out of order (5, then 2), and the lookups below fetch each by key,
            // not by position.
            faces.Add(5, 20u);
            faces.Add(2, 10u);
            Font font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
            ChatMessage msg = new ChatMessage
            {
                Type = EType.chat,
                MsgBody = "你好",
                ToUser = new Chat { MacName = "to", IpAddress = "127.0.0.2" },
                FormUser = new Chat { MacName = "from", IpAddress = "127.0.0.1" },
                MsgTextBox = new MsgRichTextBox(@"{\rtf1 hi}", faces, font, Color.Red, true)
            };

            ChatMessage back = SerHelper.Deserialize<ChatMessage>(SerHelper.Serialize(msg));

            Assert.Equal(EType.chat, back.Type);
            Assert.Equal("你好", back.MsgBody);
            Assert.Equal(new[] { "to", "127.0.0.2", "from", "127.0.0.1" },
                new[] { back.ToUser.MacName, back.ToUser.IpAddress, back.FormUser.MacName, back.FormUser.IpAddress });
            Assert.Equal(@"{\rtf1 hi}", back.MsgTextBox.Rtf);
            Assert.Equal(2, back.MsgTextBox.MsgFace.Count);
            Assert.Equal(10u, back.MsgTextBox.MsgFace[2]);
            Assert.Equal(20u, back.MsgTextBox.MsgFace[5]);
            // Font equality compares family, size, style and unit, so bold 12pt must come back
            // exactly.
            Assert.Equal(font, back.MsgTextBox.MsgFont);
            Assert.Equal(Color.Red, back.MsgTextBox.MsgColor);
            Assert.True(back.MsgTextBox.ContainsForeignObject);
        }

        [Fact]
        public void DeserializeRefusesTypesNotAllowed()
        {
            object[] refused = { new Uri("http://localhost/"), new ArrayList(), new Dictionary<string, Uri>() };
            foreach (object obj in refused)
            {
                // Serialize is inside the lambda too, so a SerializationException from either
                // Serialize or Deserialize satisfies the assertion.
                Assert.Throws<SerializationException>(() => SerHelper.Deserialize<object>(SerHelper.Serialize(obj)));
            }
        }

        [Fact]
        public void ConnectionOpensQinLiao()
        {
            using (MySqlConnection conn = MyConnection.getConnection())
            {
                conn.Open();
                // SELECT DATABASE() returns the default schema chosen by the connection string.
                Assert.Equal("QinLiao", new MySqlCommand("SELECT DATABASE()", conn).ExecuteScalar());
            }
        }

        [Fact]
        public void SocketManagerTracksSocketsByRemoteEndPoint()
        {
            // Port 0 lets the OS pick a free port, which is read back through LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TcpClient first = new TcpClient(), second = new TcpClient();
            first.Connect((IPEndPoint)listener.LocalEndpoint);
            Socket firstSocket = listener.AcceptSocket();
            second.Connect((IPEndPoint)listener.LocalEndpoint);
            Socket secondSocket = listener.AcceptSocket();
            // Fetched once before the adds, so the later asserts rely on OnlineUsers returning the
            // same live dictionary, not a copy.
            Dictionary<string, Socket> online = SocketManager.Instance.OnlineUsers;

            SocketManager.Instance.AddSocket(firstSocket);
            SocketManager.Instance.AddSocket(secondSocket);
            // The key is the client's local endpoint, which is the accepted socket's remote
            // endpoint.
            Assert.Same(firstSocket, online[first.Client.LocalEndPoint.ToString()]);
            Assert.Same(secondSocket, online[second.Client.LocalEndPoint.ToString()]);

            SocketManager.Instance.RemoveSocket(firstSocket);
            // This is the client-side socket, whose remote endpoint is the listener, not a key,
            // and the test expects removing it to change nothing.
            SocketManager.Instance.RemoveSocket(first.Client);
            Assert.False(online.ContainsKey(first.Client.LocalEndPoint.ToString()));
            Assert.Same(secondSocket, online[second.Client.LocalEndPoint.ToString()]);
            // This also requires no sockets left over from other users of the singleton.
            Assert.Single(online);

            SocketManager.Instance.RemoveSocket(secondSocket);
            listener.Stop();
        }
    }
}
