/*
 * Links the button handlers into GraphABC's mouse hooks. The handler already installed for press
 * and for release is kept as a fallback. Each is then replaced by ButtonsMouseDown or
 * ButtonsMouseUp, which pass on events that miss every button.
 */
namespace ABCButtons
{
    /// Отзывчивые графические кнопки
    public class ABCButtons
    {
        public static void __FinalizeModule__()
        {
            ABCButtons_implementation______.ABCButtons_implementation______.OldOnMouseDown =
                GraphABC.GraphABC.OnMouseDown != null
                    ? new ABCButtons_implementation______.MouseProc(GraphABC.GraphABC.OnMouseDown.Invoke)
                    : null;
            // The old handler must be saved first, because this assignment overwrites it.
            GraphABC.GraphABC.OnMouseDown = ABCButtons_implementation______.ABCButtons_implementation______.ButtonsMouseDown;
            ABCButtons_implementation______.ABCButtons_implementation______.OldOnMouseUp =
                GraphABC.GraphABC.OnMouseUp != null
                    ? new ABCButtons_implementation______.MouseProc(GraphABC.GraphABC.OnMouseUp.Invoke)
                    : null;
            GraphABC.GraphABC.OnMouseUp = ABCButtons_implementation______.ABCButtons_implementation______.ButtonsMouseUp;
        }
    }
}
