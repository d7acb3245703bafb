using System.Drawing;

namespace ABCButtons
{
    /// Графическая кнопка
    public class ButtonABC : ABCObjects.UIElementABC
    {
        public System.Action OnClick;
        public System.Action<ButtonABC> OnClickExt;

        public ButtonABC(int x, int y, int w, int h, string txt, Color c) : base(x, y, w, h, c)
        {
            text = txt;
            Redraw();
        }

        /// Сдвигает кнопку на (dx, dy)
        public void MoveOn(int dx, int dy)
        {
            var old = Bounds;
            x += dx;
            y += dy;
            Redraw(old);
        }
    }
}
