/*
 * Carries a message box's formatted content as one serializable object that ChatMessage.MsgTextBox
 * holds: the RTF text, the map of embedded images, the font and the colour.
 */
using CCWin.SkinControl;
using System;
using System.Drawing;

namespace Lib
{
    /// <summary>
    /// 处理信息框 ，当信息框的字体或图片改变时，该对象用于保存字体和图片
    /// </summary>
    [Serializable]
    public class MsgRichTextBox
    {
        /// <summary>
        /// The constructor copies its five arguments into the properties without checking them, so
        /// a null rtf, msgFace or msgFont stays null.
        /// </summary>
        public MsgRichTextBox(string rtf,SortedArray<int, uint>msgFace,Font msgFont,Color msgColor,bool containsForeignObject)
        {
            this.Rtf = rtf;
            this.MsgFace = msgFace;
            this.MsgFont = msgFont;
            this.MsgColor = msgColor;
            this.ContainsForeignObject = containsForeignObject;

        }
        /// <summary>
        /// 文本内容（RTF）
        /// </summary>
        public string Rtf { get; set; }
        /// <summary>
        /// 图片部分 RichEditPlusO 
        /// </summary>
        public SortedArray<int, uint> MsgFace { get; set; }

        /// <summary>
        /// 字体
        /// </summary>
        public Font MsgFont { get; set; }

        /// <summary>
        /// 字体颜色
        /// </summary>
        public Color MsgColor { get; set; }

        /// <summary>
        /// 是否包含图片，字体等      
        /// </summary>
        public bool ContainsForeignObject { get; set; }
    }
}
