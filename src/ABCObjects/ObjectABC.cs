using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ABCObjects
{
    /// Графический объект: прямоугольник с текстом
    public class ObjectABC
    {
        protected int x, y, w, h;
        protected Color color;
        protected string text = "";
        protected Color fontColor = Color.Black;
        protected double textScale = 0.8;
        protected bool bordered = true;
        protected bool visible = true;

        /// Добавляет объект в список объектов; рисует его конструктор последнего класса-наследника
        public ObjectABC(int x, int y, int w, int h, Color c)
        {
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
            color = c;
            if (this is UIElementABC)
                ABCObjects_implementation______.ABCObjects_implementation______.UiObjectList.Add(this);
            else
                ABCObjects_implementation______.ABCObjects_implementation______.ObjectList.Add(this);
        }

        public Rectangle Bounds
        {
            get { return new Rectangle(x, y, w, h); }
        }

        public int Left
        {
            get { return x; }
            set { var old = Bounds; x = value; Redraw(old); }
        }

        public int Top
        {
            get { return y; }
            set { var old = Bounds; y = value; Redraw(old); }
        }

        public int Width
        {
            get { return w; }
            set { var old = Bounds; w = value; Redraw(old); }
        }

        public int Height
        {
            get { return h; }
            set { var old = Bounds; h = value; Redraw(old); }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; Redraw(); }
        }

        public string Text
        {
            get { return text; }
            set { text = value; Redraw(); }
        }

        public Color FontColor
        {
            get { return fontColor; }
            set { fontColor = value; Redraw(); }
        }

        /// Доля ширины и высоты объекта, которую занимает текст
        public double TextScale
        {
            get { return textScale; }
            set { textScale = value; Redraw(); }
        }

        public bool Bordered
        {
            get { return bordered; }
            set { bordered = value; Redraw(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Redraw(); }
        }

        public bool IntersectRect(Rectangle r)
        {
            return Bounds.IntersectsWith(r);
        }

        public void Redraw()
        {
            Redraw(Bounds);
        }

        /// Перерисовывает объединение прежних и новых границ
        protected void Redraw(Rectangle old)
        {
            ABCObjects_implementation______.ABCObjects_implementation______.drawRect(Rectangle.Union(old, Bounds));
        }

        /// Удаляет объект из списков и стирает его
        public void Destroy()
        {
            ABCObjects_implementation______.ABCObjects_implementation______.ObjectList.Remove(this);
            ABCObjects_implementation______.ABCObjects_implementation______.UiObjectList.Remove(this);
            ABCObjects_implementation______.ABCObjects_implementation______.drawRect(Bounds);
        }

        protected virtual GraphicsPath Outline(int x, int y)
        {
            var path = new GraphicsPath();
            path.AddRectangle(new Rectangle(x, y, w, h));
            return path;
        }

        /// Рисует объект в g с левым верхним углом в (x, y)
        public virtual void Draw(int x, int y, Graphics g)
        {
            // Anti-aliased edges spill past the outline; the clip keeps them inside the bounds,
            // which are all that a redraw repaints.
            g.PixelOffsetMode = PixelOffsetMode.Half;
            g.SetClip(new Rectangle(x, y, w, h));
            using (GraphicsPath path = Outline(x, y))
            {
                using (var brush = new SolidBrush(color))
                    g.FillPath(brush, path);
                if (bordered)
                    g.DrawPath(Pens.Black, path);
            }
            g.ResetClip();
            if (text == "" || w <= 0 || h <= 0)
                return;
            // The font is scaled so the text fills TextScale of the width or of the height.
            using (var probe = new Font(FontFamily.GenericSansSerif, 100, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                SizeF size = g.MeasureString(text, probe);
                float scale = (float)System.Math.Min(w * textScale / size.Width, h * textScale / size.Height);
                using (var font = new Font(probe.FontFamily, 100 * scale, FontStyle.Bold, GraphicsUnit.Pixel))
                using (var brush = new SolidBrush(fontColor))
                using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    g.DrawString(text, font, brush, new RectangleF(x, y, w, h), format);
            }
        }
    }

    /// Прямоугольник со скруглёнными углами
    public class RoundRectABC : ObjectABC
    {
        protected int radius;

        public RoundRectABC(int x, int y, int w, int h, int r, Color c) : base(x, y, w, h, c)
        {
            radius = r;
            Redraw();
        }

        protected override GraphicsPath Outline(int x, int y)
        {
            int d = System.Math.Min(2 * radius, System.Math.Min(w, h));
            if (d <= 0)
                return base.Outline(x, y);
            var path = new GraphicsPath();
            path.AddArc(x, y, d, d, 180, 90);
            path.AddArc(x + w - d, y, d, d, 270, 90);
            path.AddArc(x + w - d, y + h - d, d, d, 0, 90);
            path.AddArc(x, y + h - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }

    /// Элемент интерфейса: рисуется поверх остальных объектов и отвечает на мышь
    public class UIElementABC : ObjectABC
    {
        public UIElementABC(int x, int y, int w, int h, Color c) : base(x, y, w, h, c)
        {
        }

        public bool PtInside(int x, int y)
        {
            return Bounds.Contains(x, y);
        }
    }

    /// Контейнер объектов
    public class ObjectsABCArray
    {
        private ArrayList list;

        public ObjectsABCArray(ArrayList list)
        {
            this.list = list;
        }
    }
}
