/*
 * Turns mouse press and release into button clicks. A press with mb equal to 1 over a button
 * shifts that button one pixel right and down and remembers it. The next release shifts it back
 * and fires the click handlers of whatever button is under the pointer at that moment. Events that
 * involve no button go to the handlers that were saved before the buttons took over.
 */
namespace ABCButtons_implementation______
{
    public delegate void MouseProc(int x, int y, int mb);

    public class ABCButtons_implementation______
    {
        /// <summary>
        /// Non-null only between a press with mb equal to 1 on a button and the release that
        /// follows it.
        /// </summary>
        public static ABCButtons.ButtonABC __pressedButton;
        public static MouseProc OldOnMouseDown;
        public static MouseProc OldOnMouseUp;

        public static void Initialize()
        {
            __InitModule();
        }

        public static void __InitModule()
        {
            __pressedButton = null;
        }

        public static void Shutdown()
        {
            ABCButtons.ABCButtons.__FinalizeModule__();
        }

        public static void ButtonsMouseDown(int x, int y, int mb)
        {
            if (mb == 1)
                __pressedButton = (ABCButtons.ButtonABC)ABCObjects.ABCObjects.UIElementUnderPoint(x, y);
            if (__pressedButton != null)
                __pressedButton.MoveOn(1, 1);
            else if (OldOnMouseDown != null)
                OldOnMouseDown(x, y, mb);
        }

        public static void ButtonsMouseUp(int x, int y, int mb)
        {
            // A release counts as a click only after a press on a button. Otherwise it goes to the
            // handler installed before the buttons.
            if (__pressedButton != null)
            {
                __pressedButton.MoveOn(-1, -1);
                __pressedButton = null;
                // The click goes to the element under the release point, which can differ from the
                // button that was pressed.
                var uiel = (ABCButtons.ButtonABC)ABCObjects.ABCObjects.UIElementUnderPoint(x, y);
                if (uiel != null && uiel.OnClick != null) uiel.OnClick();
                if (uiel != null && uiel.OnClickExt != null) uiel.OnClickExt(uiel);
                if (uiel == null && OldOnMouseUp != null) OldOnMouseUp(x, y, mb);
            }
            else if (OldOnMouseUp != null)
                OldOnMouseUp(x, y, mb);
        }
    }
}
