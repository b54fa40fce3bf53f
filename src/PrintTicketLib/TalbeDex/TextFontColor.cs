/*
 * Holds a text font colour as separate int red, green, blue components.
 */
namespace PrintTicketLib.TalbeDex
{
    /// <summary>
    /// 文字フォント色
    /// </summary>
    public struct TextFontColor
    {
        public int Red;
        public int Green;
        public int Blue;
    }
}
