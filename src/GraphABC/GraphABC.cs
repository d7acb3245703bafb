/*
 * Exposes the window and drawing through static members: event hooks for keys and mouse, a redraw
 * hook, colour and window-size helpers, and a lock around drawing. Drawing goes into a buffer
 * bitmap and the window graphics while the lock is held. UnLockGraphics invalidates the form
 * before releasing the lock. GraphABCWindow edits the same form's title, border and position, and
 * repaints on Clear.
 */
namespace GraphABC
{
    public enum BrushStyleType
    {
        bsSolid = 0,
        bsClear = 1,
        bsHatch = 2,
        bsGradient = 3,
        bsNone = 4,
    }

    /// <summary>
    /// Values are bit sums of bold 1, italic 2 and underline 4, so fsBoldItalicUnderline = 1 + 2 +
    /// 4 = 7.
    /// </summary>
    public enum FontStyleType
    {
        /// Стиль Обычный
        fsNormal = 0,
        /// Стиль Жирный
        fsBold = 1,
        /// Стиль Курсив
        fsItalic = 2,
        /// Стиль Жирный-Курсив
        fsBoldItalic = 3,
        /// Стиль Подчеркнутый
        fsUnderline = 4,
        /// Стиль Жирный-Подчеркнутый
        fsBoldUnderline = 5,
        /// Стиль Курсив-Подчеркнутый
        fsItalicUnderline = 6,
        /// Стиль Жирный-Курсив-Подчеркнутый
        fsBoldItalicUnderline = 7,
    }
}

namespace GraphABC
{
    /// Графическое окно и рисование в нём
    public class GraphABC
    {
        /// <summary>
        /// Hooks set by user code: Game assigns OnKeyDown, and ABCButtons replaces the two mouse
        /// hooks with its own while keeping the old ones.
        /// </summary>
        public static System.Action<int> OnKeyDown;
        public static System.Action<int, int, int> OnMouseDown;
        public static System.Action<int, int, int> OnMouseUp;
        /// Перерисовывает окно; без неё окно показывает рисунок
        public static System.Action RedrawProc;

        public static GraphABCWindow Window()
        {
            return GraphABC_implementation______.GraphABC_implementation______.MainWindow;
        }

        public static System.Drawing.Color RGB(int r, int g, int b)
        {
            // Alpha is always 255; each component must be 0 to 255, or FromArgb throws.
            return System.Drawing.Color.FromArgb(r, g, b);
        }

        public static void SetWindowSize(int w, int h)
        {
            // ClientSize excludes the border and title bar, so w × h is the drawing area.
            GraphABC_implementation______.GraphABC_implementation______.MainForm.ClientSize = new System.Drawing.Size(w, h);
        }

        public static void SetWindowTitle(string s)
        {
            Window().Title = s;
        }

        public static int WindowWidth()
        {
            return GraphABC_implementation______.GraphABC_implementation______.MainForm.ClientSize.Width;
        }

        public static int WindowHeight()
        {
            return GraphABC_implementation______.GraphABC_implementation______.MainForm.ClientSize.Height;
        }

        public static void LockGraphics()
        {
            // Must be paired with UnLockGraphics on the same thread; Monitor lets the same thread
            // enter again.
            System.Threading.Monitor.Enter(GraphABC_implementation______.GraphABC_implementation______.GraphicsLock);
        }

        /// Окно показывает нарисованное после снятия блокировки
        public static void UnLockGraphics()
        {
            GraphABC_implementation______.GraphABC_implementation______.MainForm.Invalidate();
            System.Threading.Monitor.Exit(GraphABC_implementation______.GraphABC_implementation______.GraphicsLock);
        }

        public static System.Drawing.Bitmap GraphBufferBitmap()
        {
            return GraphABC_implementation______.GraphABC_implementation______.GraphBuffer;
        }

        public static System.Drawing.Graphics GraphWindowGraphics()
        {
            return GraphABC_implementation______.GraphABC_implementation______.WindowGraphics;
        }
    }

    /// Графическое окно
    public class GraphABCWindow
    {
        public string Title
        {
            get { return GraphABC_implementation______.GraphABC_implementation______.MainForm.Text; }
            set { GraphABC_implementation______.GraphABC_implementation______.MainForm.Text = value; }
        }

        public bool IsFixedSize
        {
            // Only the border style is checked, not the maximize box.
            get { return GraphABC_implementation______.GraphABC_implementation______.MainForm.FormBorderStyle == System.Windows.Forms.FormBorderStyle.FixedSingle; }
            set
            {
                var form = GraphABC_implementation______.GraphABC_implementation______.MainForm;
                form.FormBorderStyle = value ? System.Windows.Forms.FormBorderStyle.FixedSingle : System.Windows.Forms.FormBorderStyle.Sizable;
                // A fixed window also loses its maximize box, and a resizable one gets it back.
                form.MaximizeBox = !value;
            }
        }

        /// Заливает рисунок цветом c и перерисовывает окно
        public void Clear(System.Drawing.Color c)
        {
            using (var g = System.Drawing.Graphics.FromImage(GraphABC.GraphBufferBitmap()))
                g.Clear(c);
            // With RedrawProc set, as ABCObjects does, the buffer is composed with the objects;
            // otherwise the buffer is copied to the window as is, under the lock.
            if (GraphABC.RedrawProc != null)
                GraphABC.RedrawProc();
            else
            {
                GraphABC.LockGraphics();
                GraphABC.GraphWindowGraphics().DrawImageUnscaled(GraphABC.GraphBufferBitmap(), 0, 0);
                GraphABC.UnLockGraphics();
            }
        }

        public void CenterOnScreen()
        {
            var form = GraphABC_implementation______.GraphABC_implementation______.MainForm;
            var area = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            // A manual start position lets the form keep its Location when it is shown.
            form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            // Centres the outer window in the working area: an area width of 1000 and a form width
            // of 440 give Left = 280.
            form.Location = new System.Drawing.Point(area.Left + (area.Width - form.Width) / 2, area.Top + (area.Height - form.Height) / 2);
        }
    }
}
