namespace ABCObjects
{
    /// Предоставляет вспомогательные процедуры и классы для упрощения работы с графическими объектами
    public class ABCObjects
    {
        /// Контейнер всех объектов
        public static ObjectsABCArray Objects;

        /// Позволяет поставить объект выше остальных во внутреннем списке объектов
        public static void ToFront(ObjectABC grobj)
        {
            if (grobj == null)
                return;
            var list = ABCObjects_implementation______.ABCObjects_implementation______.ObjectList;
            int index = list.IndexOf(grobj);
            // An object that is already last, or is not in the list at all, is left alone and not
            // redrawn.
            if (index == list.Count - 1)
                return;
            if (index == -1)
                return;
            // Moving the object to the end of the list makes drawRect paint it last, so it covers
            // the others.
            list.RemoveAt(index);
            list.Add(grobj);
            grobj.Redraw();
        }

        /// Возвращает объект, который находится на самом верху во внутреннем списке объектов, если в указанной точке был найден объект, иначе null
        public static UIElementABC UIElementUnderPoint(int x, int y)
        {
            UIElementABC result = null;
            var list = ABCObjects_implementation______.ABCObjects_implementation______.UiObjectList;
            // Scans from the end, because later elements are drawn later and so lie on top.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                var element = (UIElementABC)list[i];
                if (element.PtInside(x, y))
                {
                    result = element;
                    break;
                }
            }
            return result;
        }

        /// Перерисовывает объекты
        public static void RedrawObjects()
        {
            // Covers the whole window, from the origin to the current width and height.
            ABCObjects_implementation______.ABCObjects_implementation______.drawRect(new System.Drawing.Rectangle(0, 0, GraphABC.GraphABC.WindowWidth(), GraphABC.GraphABC.WindowHeight()));
        }
    }
}
