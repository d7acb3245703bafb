using System.Drawing;

namespace Game2048
{
    /// Цвета плитки
    public struct TSquareColor
    {
        public Color bColor;
        public Color FontColor;
    }

    /// Плитка игрового поля
    public class TSquare : ABCObjects.RoundRectABC
    {
        public int value;
        // плитка анимируется таймером
        public bool changed;
        // плитка уже слилась за текущий ход
        public bool merged;

        public TSquare(int x, int y, int w, int h, int r, Color c) : base(x, y, w, h, r, c)
        {
        }

        /// Показывает число num; слияние увеличивает плитку, новая плитка появляется из меньшей
        public void setNumber(int num)
        {
            bool bigger = value != 0;
            value = num;
            Text = PABCSystem.PABCSystem.IntToStr(num);
            TSquareColor sc = Game.getSquareColorByNumber(num);
            Color = sc.bColor;
            FontColor = sc.FontColor;
            Game.animateSquare(this, bigger);
        }
    }

    /// Игровое поле: строки плиток с индексами от 1
    public sealed class TSquareField
    {
        public SquareArray[] NullBasedArray;

        public TSquareField()
        {
            NullBasedArray = new SquareArray[Game.GridSize];
            for (int i = 0; i < Game.GridSize; i++)
                NullBasedArray[i] = new SquareArray();
        }

        public SquareArray this[int index]
        {
            get { return NullBasedArray[index - 1]; }
            set { NullBasedArray[index - 1] = value; }
        }
    }
}
