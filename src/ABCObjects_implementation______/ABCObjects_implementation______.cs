/*
 * Keeps the object lists and repaints one window region at a time. drawRect copies the background
 * from the graphics buffer into a scratch bitmap, draws on top every visible object that meets the
 * region, and puts the result in the window, all under the graphics lock. __InitModule creates the
 * lists and the scratch bitmap. It also installs the repaint as GraphABC's RedrawProc, so clearing
 * the window redraws the objects.
 */
using System.Collections;
using System.Drawing;

namespace ABCObjects_implementation______
{
    public class ABCObjects_implementation______
    {
        public static ArrayList ObjectList;
        public static ArrayList UiObjectList;
        public static bool __LockDrawingObjects;
        public static Bitmap tempbmp;

        public static void drawRect(Rectangle r)
        {
            GraphABC.GraphABC.LockGraphics();
            // Clamps a negative corner to zero and widens an empty size to one pixel.
            if (r.X < 0) r.X = 0;
            if (r.Width <= 0) r.Width = 1;
            if (r.Y < 0) r.Y = 0;
            if (r.Height <= 0) r.Height = 1;
            Bitmap gr = GraphABC.GraphABC.GraphBufferBitmap();
            Rectangle srcrect = new Rectangle(r.Left, r.Top, r.Right - r.Left, r.Bottom - r.Top);
            Rectangle dstrect = new Rectangle(0, 0, r.Right - r.Left, r.Bottom - r.Top);
            Bitmap objIm = GraphABCHelper.GraphABCHelper.GetView(tempbmp, dstrect);
            Graphics gf = Graphics.FromImage(objIm);
            gf.SmoothingMode = GraphABC.GraphABC.GraphWindowGraphics().SmoothingMode;
            Bitmap grv = GraphABCHelper.GraphABCHelper.GetView(gr, srcrect);
            gf.DrawImageUnscaled(grv, 0, 0);
            grv.Dispose();

            // ObjectList is drawn before UiObjectList, and each list in index order, so UI
            // elements and later entries end up on top. Coordinates are shifted by the region's
            // corner: an object at Left 120 drawn in a region at Left 100 lands at 20.
            for (int i = 0; i < ObjectList.Count; i++)
            {
                var obj = (ABCObjects.ObjectABC)ObjectList[i];
                if (obj.Visible && obj.IntersectRect(r))
                    obj.Draw(obj.Left - r.Left, obj.Top - r.Top, gf);
            }
            for (int i = 0; i < UiObjectList.Count; i++)
            {
                var obj = (ABCObjects.ObjectABC)UiObjectList[i];
                if (obj.Visible && obj.IntersectRect(r))
                    obj.Draw(obj.Left - r.Left, obj.Top - r.Top, gf);
            }

            GraphABC.GraphABC.GraphWindowGraphics().DrawImage(objIm, r.Left, r.Top);
            objIm.Dispose();
            gf.Dispose();
            GraphABC.GraphABC.UnLockGraphics();
        }

        public static void Initialize()
        {
            __InitModule();
        }

        public static void __InitModule()
        {
            ObjectList = new ArrayList();
            UiObjectList = new ArrayList();
            ABCObjects.ABCObjects.Objects = new ABCObjects.ObjectsABCArray(ObjectList);
            tempbmp = new Bitmap(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
            GraphABC.GraphABC.SetWindowTitle("ABC Objects");
            GraphABC.GraphABC.RedrawProc = ABCRedrawProc;
        }

        public static void ABCRedrawProc()
        {
            ABCObjects.ABCObjects.RedrawObjects();
        }
    }
}
