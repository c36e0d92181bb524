using System;

namespace Lib
{
    /// <summary>
    /// 聊天消息类
    /// </summary>
    [Serializable]
    public class ChatMessage
    {
        /// <summary>
        /// 该消息的类型,参见EType
        /// </summary>
        public EType Type { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public String MsgBody { get; set; }

        /// <summary>
        /// 传递消息时是否含有图片、字体 参见:MsgRichTextBox
        /// </summary>
        public MsgRichTextBox MsgTextBox { get; set; }

        /// <summary>
        /// 发给谁 
        /// </summary>
        public Chat ToUser { get; set; }

        /// <summary>
        /// 请求响应的主机 （如：登陆 、获取在线好友列表。。。）
        /// </summary>
        public Chat FormUser { get; set; }
    }
}
