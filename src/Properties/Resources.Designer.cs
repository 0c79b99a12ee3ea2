using System.Drawing;

namespace FenteTec.Properties
{
    /// <summary>
    /// 按钮图片：嵌入程序集的PNG（空白占位图）
    /// </summary>
    internal class Resources
    {
        internal static Bitmap add
        {
            get { return GetBitmap("add.png"); }
        }

        internal static Bitmap trash
        {
            get { return GetBitmap("trash.png"); }
        }

        internal static Bitmap Search
        {
            get { return GetBitmap("Search.png"); }
        }

        private static Bitmap GetBitmap(string strName)
        {
            // 流须在位图的生存期内保持打开
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("FenteTec.Properties." + strName));
        }
    }
}
