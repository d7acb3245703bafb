/*
 * Draws a rectangular block of text rows at a console position in its own colours. It can move
 * itself by repainting or by shifting the screen buffer. Subclasses such as Gride override draw,
 * and setPosition and both constructors that draw go through that virtual call. The position and
 * size properties are read by the subclass to lay out its content.
 */
using System;

namespace _2048
{
    public class Sprite
    {
        protected ConsoleColor m_frontColor;
        protected ConsoleColor m_backColor;
        protected string[] m_shape;

        private int m_posX = 0;
        public int posX
        {
            get { return m_posX; }
            set { m_posX = value; }
        }
        private int m_posY = 0;
        public int posY
        {
            get { return m_posY; }
            set { m_posY = value; }
        }
        private int m_width = 0;
        public int width
        {
            get { return m_width; }
            set { m_width = value; }
        }
        private int m_height = 0;
        public int Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public Sprite(int posX,int posY,int width,int height)
        {
            m_posX = posX;
            m_posY = posY;
            m_width = width;
            m_height = height;
            m_frontColor = Console.ForegroundColor;
            m_backColor = Console.BackgroundColor;
            draw();
        }
        /// <summary>
        /// Builds a width-by-height block of spaces and draws it at once, so the rectangle shows as
        /// solid backColor.
        /// </summary>
        public Sprite(int posX,int posY,int width,int height,ConsoleColor frontColor,ConsoleColor backColor)
        {
            String str = "";
            for (int i = 0; i < width; i++)
            {
                str += " ";
            }
            m_shape = new string[height];
            for (int i = 0; i < height; i++)
            {
                m_shape[i] = str;
            }
            m_posX = posX;
            m_posY = posY;
            m_width = width;
            m_height = height;
            m_frontColor = frontColor;
            m_backColor = backColor;
            draw();
        }
        /// <summary>
        /// Stores the shape without drawing. If this constructor drew, Gride's override of draw
        /// would run before m_value and m_valueColor are assigned, so Gride draws later through
        /// appear.
        /// </summary>
        public Sprite(int posX, int posY, int width, int height, string[] shape, ConsoleColor frontColor, ConsoleColor backColor)
        {
            m_posX = posX;
            m_posY = posY;
            m_width = width;
            m_height = height;
            m_frontColor = frontColor;
            m_backColor = backColor;
            m_shape = shape;
            
        }
        /// <summary>
        /// Prints each shape row at (posX, posY + row) in the sprite's colours, then puts back the
        /// console's own colours.
        /// </summary>
        public virtual void draw()
        {
            ConsoleColor frontColor = Console.ForegroundColor;
            ConsoleColor backColor = Console.BackgroundColor;
            Console.ForegroundColor = m_frontColor;
            Console.BackgroundColor = m_backColor;
            for (int i = 0; i < m_shape.Length; i++)
            {
                Console.SetCursorPosition(m_posX, m_posY + i);
                Console.Write(m_shape[i]);
            }
            Console.ForegroundColor = frontColor;
            Console.BackgroundColor = backColor;
        }
        /// <summary>
        /// Shifts the screen block by (x, y) with MoveBufferArea, then updates the position to
        /// match.
        /// </summary>
        public void move(int x, int y)
        {
            Console.MoveBufferArea(m_posX, m_posY, m_width, m_height, m_posX + x, m_posY + y);
            m_posX += x;
            m_posY += y;
        }
        /// <summary>
        /// Steps at most speedX and speedY toward (x, y) and cuts the last step short. From x 10
        /// toward 4 with speed 4 it goes to 6, then to 4. It returns true only on a call made once
        /// it is already there, so callers repeat it until it returns true.
        /// </summary>
        public bool moveTo(int x,int y,int speedX,int speedY)
        {
            if (m_posX == x && m_posY == y) { return true; }
            int distanceX = m_posX - x;
            int distanceY = m_posY - y;
            speedX = distanceX > 0 ? -Math.Abs(speedX) : Math.Abs(speedX);
            if (Math.Abs(distanceX) < Math.Abs(speedX)) 
                speedX = -distanceX;
            speedY = distanceY > 0 ? -Math.Abs(speedY) : Math.Abs(speedY);
            if (Math.Abs(distanceY) < Math.Abs(speedY)) 
                speedY = -distanceY;
            move(speedX, speedY);
            return false;
        }
        /// <summary>
        /// Steps a fraction rate of the remaining distance, but at least one cell on each axis that
        /// is not yet reached. With rate 0.3 and 12 columns to go it moves 3, then 2 of the
        /// remaining 9. It returns true only when called already at the target.
        /// </summary>
        public bool moveTo(int x,int y,float rate) {
            if (m_posX == x && m_posY == y) { return true; }
            int distanceX = x - m_posX;
            int distanceY = y - m_posY;
            int speedX = (int)(distanceX * rate);
            int speedY = (int)(distanceY * rate);
            if (speedX == 0)
                speedX = distanceX == 0 ? 0 : distanceX / Math.Abs(distanceX);
            if (speedY == 0)
                speedY = distanceY == 0 ? 0 : distanceY / Math.Abs(distanceY);
            setPosition(speedX+m_posX,speedY+m_posY);
            return false;
        }
        /// <summary>
        /// The vacated cells are blanked in the current console background, which is why callers
        /// set it to the board grey first; the sprite is then drawn anew at its new place, since
        /// MoveBufferArea is not supported outside Windows.
        /// </summary>
        public void setPosition(int x,int y) {
            string blank = new string(' ', m_width);
            for (int i = 0; i < m_height; i++)
            {
                Console.SetCursorPosition(m_posX, m_posY + i);
                Console.Write(blank);
            }
            m_posX = x;
            m_posY = y;
            draw();
        }
    }
}
