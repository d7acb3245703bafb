using System.Drawing;

namespace GraphABCHelper
{
    public class GraphABCHelper
    {
        /// Возвращает копию части рисунка, обрезанной по его границам
        public static Bitmap GetView(Bitmap bmp, Rectangle r)
        {
            r.Intersect(new Rectangle(0, 0, bmp.Width, bmp.Height));
            return bmp.Clone(r, bmp.PixelFormat);
        }
    }
}
