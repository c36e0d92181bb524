namespace Lib
{
    /// <summary>
    /// 信息状态
    /// </summary>
    public enum EType
    {
        /// <summary>
        /// BinaryFormatter stores enum values by number, so add new members only at the end.
        /// </summary>
        weclome,//信息
        flushOnlineUsers,//获取在线用户列表
        chat,//聊天信息
        sp//窗口振动
        
    }
}
