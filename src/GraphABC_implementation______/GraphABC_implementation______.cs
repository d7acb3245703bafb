using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GraphABC_implementation______
{
    public class GraphABC_implementation______
    {
        public static Form MainForm;
        public static GraphABC.GraphABCWindow MainWindow;
        /// Рисунок под объектами
        public static Bitmap GraphBuffer;
        /// То, что показывает окно
        public static Bitmap WindowBuffer;
        public static Graphics WindowGraphics;
        public static object GraphicsLock;

        public static void Initialize()
        {
            __InitModule();
        }

        public static void __InitModule()
        {
            GraphicsLock = new object();
            // Both bitmaps cover the screen, so any window size fits in them.
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            GraphBuffer = new Bitmap(screen.Width, screen.Height);
            using (Graphics g = Graphics.FromImage(GraphBuffer))
                g.Clear(Color.White);
            WindowBuffer = new Bitmap(GraphBuffer);
            WindowGraphics = Graphics.FromImage(WindowBuffer);
            WindowGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Copies of drawn regions land on whole pixels, unblurred.
            WindowGraphics.PixelOffsetMode = PixelOffsetMode.Half;
            MainForm = new Form();
            MainForm.ClientSize = new Size(640, 480);
            MainForm.Text = "GraphABC.NET";
            // The window paints the buffer as its background, so it never shows anything else.
            MainForm.BackgroundImage = WindowBuffer;
            MainForm.BackgroundImageLayout = ImageLayout.None;
            // Arrows, Enter and Esc reach OnKeyDown instead of moving the focus.
            MainForm.PreviewKeyDown += (sender, e) => e.IsInputKey = true;
            MainForm.KeyDown += (sender, e) =>
            {
                if (GraphABC.GraphABC.OnKeyDown != null) GraphABC.GraphABC.OnKeyDown((int)e.KeyCode);
            };
            MainForm.MouseDown += (sender, e) =>
            {
                if (GraphABC.GraphABC.OnMouseDown != null) GraphABC.GraphABC.OnMouseDown(e.X, e.Y, MouseButtonNumber(e.Button));
            };
            MainForm.MouseUp += (sender, e) =>
            {
                if (GraphABC.GraphABC.OnMouseUp != null) GraphABC.GraphABC.OnMouseUp(e.X, e.Y, MouseButtonNumber(e.Button));
            };
            MainWindow = new GraphABC.GraphABCWindow();
        }

        /// 1 - левая кнопка, 2 - правая, 0 - другая
        public static int MouseButtonNumber(MouseButtons b)
        {
            if (b == MouseButtons.Left) return 1;
            if (b == MouseButtons.Right) return 2;
            return 0;
        }

        /// Показывает окно и обрабатывает его сообщения, пока оно не закрыто
        public static void Shutdown()
        {
            Application.Run(MainForm);
        }
    }
}
