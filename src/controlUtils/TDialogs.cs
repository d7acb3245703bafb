using System.Collections.Generic;
using System.Drawing;

namespace controlUtils
{
    /// Модальные диалоги, нарисованные в графическом окне
    public class TDialogs
    {
        private class TDialog
        {
            public ABCObjects.ObjectABC[] parts;
            public System.Action onOK;
        }

        private List<TDialog> dialogs = new List<TDialog>();

        public void showInfo(string text)
        {
            show(text, null, false);
        }

        public void showConfirm(string text, System.Action onOK)
        {
            show(text, onOK, true);
        }

        public bool modalVisible()
        {
            return dialogs.Count > 0;
        }

        /// Закрывает последний диалог и выполняет его действие
        public void pressOK()
        {
            TDialog d = close();
            if (d != null && d.onOK != null) d.onOK();
        }

        public void closeLastDialog()
        {
            close();
        }

        private TDialog close()
        {
            if (dialogs.Count == 0) return null;
            TDialog d = dialogs[dialogs.Count - 1];
            dialogs.RemoveAt(dialogs.Count - 1);
            foreach (var part in d.parts)
                part.Destroy();
            return d;
        }

        private void show(string text, System.Action onOK, bool withCancel)
        {
            // Centred in the window; the panel is a plain object, only the buttons are UI elements.
            int left = (GraphABC.GraphABC.WindowWidth() - 345) / 2;
            int top = (GraphABC.GraphABC.WindowHeight() - 150) / 2;
            Color back = Color.FromArgb(250, 248, 239);
            var panel = new ABCObjects.RoundRectABC(left, top, 345, 150, 10, back);
            var label = new ABCObjects.RoundRectABC(left + 10, top + 10, 325, 70, 0, back);
            label.Bordered = false;
            label.TextScale = 0.9;
            label.Text = text;
            var ok = new ABCButtons.ButtonABC(withCancel ? left + 42 : left + 117, top + 95, 110, 40, "OK", Color.FromArgb(143, 122, 102));
            ok.FontColor = Color.White;
            ok.OnClick = pressOK;
            var parts = new List<ABCObjects.ObjectABC> { panel, label, ok };
            if (withCancel)
            {
                var cancel = new ABCButtons.ButtonABC(left + 193, top + 95, 110, 40, "Отмена", Color.FromArgb(143, 122, 102));
                cancel.FontColor = Color.White;
                cancel.OnClick = closeLastDialog;
                parts.Add(cancel);
            }
            dialogs.Add(new TDialog { parts = parts.ToArray(), onOK = onOK });
        }
    }

    public class TControlUtils
    {
    }
}
