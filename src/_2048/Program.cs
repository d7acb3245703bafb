/*
 * Runs a 4-by-4 game of sliding and merging powers of two in the console. Main sizes the window
 * and draws the frame. It then reads arrow keys, and a move function packs the grid array in that
 * direction. Each tile that changes cell is queued in moveList, and Main animates the queue until
 * it is empty. After each move that changed the board, Main adds a new tile and checks canMove to
 * end the game. The score field and moveList are shared by all these static methods; clear resets
 * the grid and score between games.
 */
using System;
using System.Collections.Generic;
using System.Threading;


namespace _2048
{
    class Program
    {
        /// <summary>
        /// This is the running total: each merge adds the merged tile's new value. clear sets it
        /// back to zero.
        /// </summary>
        static int score=0;
        /// <summary>
        /// Holds the tiles still to be animated after the last key press. move inserts at the
        /// front, and Main removes each tile once it reaches its cell.
        /// </summary>
        static List<Gride> moveList;
        static void Main(string[] args)
        {
            int horizontalNumGride = 4;
            int veticalNumGride = 4;
            int top = 2;
            int left = 5;
            int gap = 1;
            int bottomLineHeight = 4;
            // Tiles are 10 columns wide with 2 columns between them and a 5-column margin, so the
            // width is 10 + 12 * 4 - 2 = 56. The height is 4 + 6 * 4 - 1 + 4 = 31 rows.
            int windowWidth = left * 2 + (gap * 2 + Shapes._5x5grideWidth) * horizontalNumGride - gap * 2;
            int windowHeight = top * 2 + (gap + Shapes._5x5grideHeight) * veticalNumGride - gap + bottomLineHeight;
            Gride[,] gridearr = new Gride[horizontalNumGride, veticalNumGride];
            moveList = new List<Gride>();
            try
            {
                Console.WindowWidth = windowWidth;
                Console.WindowHeight = windowHeight;
                Console.BufferWidth = windowWidth;
                Console.BufferHeight = windowHeight;
            }
            catch (NotSupportedException)
            {
                // Only Windows lets a program size its console; elsewhere the terminal keeps its
                // size and must be at least windowWidth by windowHeight.
            }
            while (true)
            {
                // These sprites draw themselves when built: the frame, the grey board and the grey
                // score strip. They are rebuilt for each new game after clear wipes the screen.
                Sprite mainsprite = new Sprite(0, 0, windowWidth, windowHeight, ConsoleColor.DarkYellow, ConsoleColor.DarkYellow);
                Sprite frontground = new Sprite(2, 1, windowWidth - 4, windowHeight - 2 - bottomLineHeight, ConsoleColor.Gray, ConsoleColor.Gray);
                Sprite scoreground = new Sprite(2, windowHeight - bottomLineHeight, windowWidth - 4, bottomLineHeight - 1, ConsoleColor.Gray, ConsoleColor.Gray);
                addRandomGride(3, gridearr, top, left, gap);
                // x is 56 / 2 - 8 = 20 and y is 31 - 2 - 1 = 28, which lies inside the score
                // strip.
                showScore(windowWidth / 2 - 8, windowHeight - bottomLineHeight / 2 - 1);
                while (true)
                {
                    bool movesuccess = false;
                    // ReadKey(true) does not echo the key. Any key other than an arrow leaves
                    // movesuccess false, so no tile is added.
                    switch (Console.ReadKey(true).Key)
                    {
                        case ConsoleKey.UpArrow:
                            movesuccess = moveUp(gridearr);
                            break;
                        case ConsoleKey.DownArrow:
                            movesuccess = moveDown(gridearr);
                            break;
                        case ConsoleKey.LeftArrow:
                            movesuccess = moveLeft(gridearr);
                            break;
                        case ConsoleKey.RightArrow:
                            movesuccess = moveRight(gridearr);
                            break;

                    }
                    // Each pass waits 20 ms and moves every queued tile 30% of its remaining
                    // distance. A tile found already in place is drawn again, which shows its
                    // merged value over the tile it replaced, and is dropped from the queue.
                    // Walking the list from the end keeps RemoveAt from skipping an entry.
                    while (moveList.Count != 0)
                    {
                        Thread.Sleep(20);
                        for (int i = moveList.Count - 1; i >= 0; i--)
                        {
                            // setPosition blanks vacated cells in the current background, so it
                            // must be the board grey.
                            Console.BackgroundColor = ConsoleColor.Gray;
                            // Converts a cell to the screen: column x starts at 5 + 12x and row y
                            // starts at 2 + 6y.
                            int posX = left + moveList[i].m_targetX * (Shapes._5x5grideWidth + gap * 2);
                            int posY = top + moveList[i].m_targetY * (Shapes._5x5grideHeight + gap);
                            if (moveList[i].moveTo(posX, posY, 0.3f))
                            {
                                moveList[i].draw();
                                moveList.RemoveAt(i);
                                continue;
                            }
                        }
                    }
                    showScore(windowWidth / 2 - 8, windowHeight - bottomLineHeight / 2 - 1);
                    // A tile is added only when the move changed the board, and the game ends only
                    // if the board is stuck after that tile.
                    if (movesuccess)
                    {
                        addRandomGride(1, gridearr, top, left, gap);
                        if (!canMove(gridearr)){
                            gameOver(windowWidth / 2 - 8, windowHeight - bottomLineHeight / 2 - 1);
                            Console.ReadKey(true);
                            // clear wipes the screen and the grid, so leaving the inner loop lets
                            // the outer loop draw a fresh game.
                            clear(gridearr);
                            break;
                        }
                    }
                }
            }
        }
        static void showScore(int x,int y) {
            Console.SetCursorPosition(x, y);
            Console.BackgroundColor = ConsoleColor.Gray;
            Console.ForegroundColor = ConsoleColor.Red;
            Console.Write("你的分数:"+score);
        }
        static void gameOver(int x, int y){
            Console.SetCursorPosition(x, y);
            Console.BackgroundColor = ConsoleColor.Gray;
            Console.ForegroundColor = ConsoleColor.Red;
            Console.Write("你失败了,按任意键从新开始");
        }
        static void clear(Gride[,] array) {
            for (int i = 0; i < array.GetLength(1); i++)
            {
                for (int j = 0; j < array.GetLength(0); j++)
                {
                    array[j, i] = null;
                }
            }
            score = 0;
            Console.Clear();
        }
        /// <summary>
        /// Returns true as soon as any cell is empty or any two neighbours match. i serves as the
        /// row for horizontal pairs and as the column for vertical pairs, which covers every pair
        /// because the board is square. The null checks short-circuit before value is read.
        /// </summary>
        static bool canMove(Gride[,] array) {
            for (int i = 0; i < array.GetLength(1); i++)
            {
                for (int j = 0; j < array.GetLength(0) - 1; j++)
                {
                    bool isStackHorizontal = array[j, i] == null || array[j+1, i] == null || array[j,i].value == array[ j+1,i].value;
                    bool isStackVertical = array[i,j ]==null || array[i,j+1]==null || array[i,j].value==array[i,j+ 1].value;
                    if(isStackHorizontal||isStackVertical)return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Packs each column toward row 0. targeY marks the nearest cell that can still take a
        /// tile, and the rows are visited from 1 outward. The column index goes in as targetX by
        /// ref, and with a zero x direction move leaves it unchanged.
        /// </summary>
        static bool moveUp(Gride[,] array) {
            int targeY;
            bool moved = false;
            for (int i = 0; i < array.GetLength(0); i++)
            {
                targeY = 0;
                for (int j = 1; j < array.GetLength(1); j++)
                {
                    move(array, i, j,ref i,ref targeY , 0, -1,ref moved);
                }
            }
            return moved;
        }
        static bool moveDown(Gride[,] array)
        {
            int targeY;
            bool moved = false;
            for (int i = 0; i < array.GetLength(0); i++)
            {
                // This mirrors moveUp: the target starts at the last row, and the rows are visited
                // upward from the one before it.
                targeY = array.GetLength(1) - 1;
                for (int j = array.GetLength(1) - 2; j >= 0; j--)
                {
                    move(array, i, j,ref i,ref targeY ,0, 1,ref moved);
                }
            }
            return moved;
        }
        static bool moveLeft(Gride[,] array)
        {
            int targeX;
            bool moved = false;
            for (int i = 0; i < array.GetLength(1); i++)
            {
                // Packs rows toward column 0 in the same way, with the row index passed as
                // targetY.
                targeX = 0;
                for (int j = 1; j < array.GetLength(0); j++)
                {
                    move(array, j, i,ref targeX,ref i , -1, 0, ref moved);
                }
            }
            return moved;
        }
        static bool moveRight(Gride[,] array)
        {
            int targeX;
            bool moved = false;
            for (int i = 0; i < array.GetLength(1); i++)
            {
                // Packs rows toward the last column, visiting columns from the one before it
                // leftward.
                targeX = array.GetLength(0) - 1;
                for (int j = array.GetLength(0) - 2; j >= 0; j--)
                {
                    move(array, j, i, ref targeX,ref i , 1, 0, ref moved);
                }
            }
            return moved;
        }

        /// <summary>
        /// Moves the tile at (x, y) toward the edge. The target is the frontier cell. An empty
        /// target takes the tile and stays the frontier. An equal tile merges with it, and the
        /// frontier steps back one cell so the merged tile cannot merge again in this move. A
        /// different tile stops this one just behind it. Example: the row 2, 2, 4, empty moved left
        /// merges the second 2 into cell 0 as 4 (score +4, frontier now 1), then the 4 slides to
        /// cell 1, giving 4, 4.
        /// </summary>
        static void move(Gride[,] array, int x, int y,ref int targetX,ref int targetY, int directionX, int direcionY,ref bool moved)
        {
            if (array[x, y] != null) {
                if (array[targetX, targetY] == null)
                {
                    array[targetX, targetY] = array[x, y];
                    array[x, y].setTargetGridePos(targetX, targetY);
                    moveList.Insert(0,array[x, y]);
                    array[x, y] = null;
                    moved = true;
                }
                else
                {
                    if (array[x, y].value == array[targetX, targetY].value)
                    {
                        // The moving tile keeps its object and doubles its value. The tile it
                        // lands on leaves the grid and is painted over when this one arrives.
                        array[x, y].value += array[x, y].value;
                        score += array[x, y].value;
                        array[targetX, targetY] = array[x, y];
                        array[x, y].setTargetGridePos(targetX, targetY);
                        moveList.Insert(0,array[x, y]);
                        array[x, y] = null;
                        moved = true;
                    }
                    else
                    {
                        // If the cell behind the target is the tile's own cell, the tile is
                        // already packed and nothing is queued.
                        if (targetY - direcionY != y || targetX - directionX != x)
                        {
                            array[targetX - directionX, targetY - direcionY] = array[x, y];
                            array[x, y].setTargetGridePos(targetX - directionX, targetY - direcionY);
                            moveList.Insert(0, array[x, y]);
                            array[x, y] = null;
                            moved = true;
                        }
                    }
                    targetY = targetY - direcionY;
                    targetX = targetX - directionX;
                }
            }

        }
        /// <summary>
        /// Places numCount tiles in empty cells. Each pass scans the rows top to bottom and picks
        /// each empty cell with a chance of the original count out of 16 (array.Length). Passes
        /// repeat until every tile is placed, so at least numCount cells must be empty. A
        /// successful move always leaves at least one empty cell.
        /// </summary>
        static void addRandomGride(int numCount, Gride[,] array, int top, int left, int space)
        {
            Random r = new Random();
            int num = numCount;
            int horizontalGridNum = array.GetLength(0);
            int vecticalgridNum = array.GetLength(1);
            while (numCount != 0)
            {
                for (int y = 0; y < vecticalgridNum; y++)
                {
                    for (int x = 0; x < horizontalGridNum; x++)
                    {
                        if (array[x, y] != null)
                        {
                            continue;
                        }
                        if (r.Next(1, array.Length + 1) <= num)
                        {
                            // r.Next(0, 1) returns 0, so every new tile is worth 2.
                            int value = 2 << r.Next(0, 1);
                            // The Gride constructor animates the tile onto the screen at once, at
                            // 5 + 12x, 2 + 6y.
                            array[x, y] = new Gride(left + x * (Shapes._5x5grideWidth + space * 2), top + y * (Shapes._5x5grideHeight + space), Shapes._5x5grideWidth, Shapes._5x5grideHeight, Shapes._5x5gride, ConsoleColor.Red, ConsoleColor.Red, value, ConsoleColor.White);
                            numCount--;
                            if (numCount == 0)
                            {
                                break;
                            }
                        }
                    }
                    if (numCount == 0)
                    {
                        break;
                    }
                }
            }
        }
    }
}
