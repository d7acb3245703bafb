using System.Drawing;

namespace GraphABCHelper
{
    public class GraphABCHelper
    {
        /// Возвращает копию части рисунка, обрезанной по его границам
        public static Bitmap GetView(Bitmap bmp, Rectangle r)
        {
            r.Intersect(new Rectangle(0, 0, bmp.Width, bmp.Height));
            var view = new Bitmap(r.Width, r.Height);
            using (Graphics g = Graphics.FromImage(view))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                g.DrawImageUnscaled(bmp, -r.X, -r.Y);
            }
            return view;
        }
    }
}
