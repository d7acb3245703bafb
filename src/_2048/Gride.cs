/*
 * Draws one numbered tile of the board. The constructor paints it at once through a short grow
 * animation, and draw repaints it with the number centred on it. The colour comes from the value's
 * power of two. m_targetX and m_targetY hold the board cell the tile is heading to, and Program's
 * animation loop turns them into a screen position.
 */
using System;
using System.Threading;

namespace _2048
{
    public class Gride:Sprite
    {
        private int m_value = 0;
        private ConsoleColor m_valueColor;
        public Gride(int posX, int posY, int width, int height, string[] shape, ConsoleColor frontColor, ConsoleColor backColor,int  value, ConsoleColor valueColor)
            : base(posX, posY, width, height, shape, frontColor, backColor)
        {
            m_value = value;
            m_valueColor = valueColor;
            appear();
        }
        public int value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        /// <summary>
        /// These are board column and row, not screen columns, set by setTargetGridePos when a move
        /// gives the tile a new cell.
        /// </summary>
        public int m_targetX;
        public int m_targetY;
        public void appear() {
            int tmpvalue = value;
            int i = 0;
            // Counts halvings until zero, which is the bit length of the value: 2 gives 2, 4 gives
            // 3, 64 gives 7.
            while (tmpvalue != 0) {
                i++;
                tmpvalue /= 2;
            }
            // ConsoleColor 7 is Gray, the board colour, so from 64 upward the index skips it and
            // 64 is shown as colour 8.
            if (i >= 7) i++;
            m_frontColor = (ConsoleColor)i;
            m_backColor = (ConsoleColor)i;
            int tmpposX = posX;
            int tmpposY = posY;
            // The tile grows in three frames: a one-glyph block two cells in, then a 3-row block
            // one cell in, then the full tile with its number through draw.
            posX += 2;
            posY += 2;
            m_shape = Shapes._1x1gride;
            base.draw();
            // Parks the cursor in the bottom-right corner so it does not sit over the tile.
            Console.SetCursorPosition(Console.WindowWidth - 1, Console.WindowHeight - 1);
            Thread.Sleep(20);
            posX = tmpposX + 1;
            posY = tmpposY + 1;
            m_shape = Shapes._3x3gride;
            base.draw();
            Console.SetCursorPosition(Console.WindowWidth - 1, Console.WindowHeight - 1);
            Thread.Sleep(30);
            posX = tmpposX;
            posY = tmpposY;
            m_shape = Shapes._5x5gride;
            draw();
        }
        public override void draw()
        {
            int tmpvalue = value;
            int i = 0;
            while (tmpvalue != 0){
                i++;
                tmpvalue /= 2;
            }
            // Example: 2048 gives 12, then 13 after the skip over Gray.
            if(i>=7)i++;
            // There are 16 console colours: from 16384 up the colours start again at Black.
            i %= 16;
            m_frontColor = (ConsoleColor)i;
            m_backColor = (ConsoleColor)i;
            base.draw();
            String str=m_value.ToString();
            int strLen = str.Length;
            // The console's own colours are saved here and put back after the number is written,
            // so later writes keep their colours.
            ConsoleColor frontColor = Console.ForegroundColor;
            ConsoleColor backColor = Console.BackgroundColor;
            Console.BackgroundColor = m_backColor;
            Console.ForegroundColor = m_valueColor;
            // Centres the number. With width 10 and "128" the text starts 3 columns in, on row 2
            // of the 5.
            Console.SetCursorPosition(posX+(width-strLen)/2, posY+Height/2);
            Console.Write(str);
            Console.ForegroundColor = frontColor;
            Console.BackgroundColor = backColor;
            Console.SetCursorPosition(Console.WindowWidth - 1, Console.WindowHeight - 1);
        }
        public void setTargetGridePos(int x, int y){
            m_targetX = x;
            m_targetY = y;
        }
    }
}
