/*
 * Runs a 4 by 4 sliding-tile game on a Windows Forms window, where each tile is a Cell control
 * laid out on the form and its value changes as tiles move. W, A, S and D call the four move
 * methods, and a 5 ms timer, switched on and off with P, calls them at random. Each move slides
 * and merges values along one direction, calls spawn only if something changed, then calls
 * updateBoard, which redraws the cells, clears their merge flags and reports each new highest
 * value. The loop counters r, c, row, col and x are fields shared by every method.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace _2048
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class Form1 : Form
    {
        /// <summary>
        /// Side length of the board in cells; every loop runs from 0 to gridSize - 1.
        /// </summary>
        int gridSize;

        int cellSize;

        /// <summary>
        /// Indexed [column, row]; buildBoard fills indices 0 to gridSize - 1 in each dimension.
        /// </summary>
        Cell [,] board;

        /// <summary>
        /// Pass counter for the move methods, which repeat their sweep gridSize times.
        /// </summary>
        int x;

        int y;

        /// <summary>
        /// r and c are used by buildBoard, spawn and updateBoard, so a method called inside one of
        /// those loops that also sets r or c would change where the outer loop continues.
        /// </summary>
        int r;

        int c;

        int row;

        int col;

        int score;

        bool done;

        /// <summary>
        /// Raised only in spawn, so it counts moves that changed the board, not key presses.
        /// </summary>
        int moves;

        Label moveLabel;

        /// <summary>
        /// Highest value reported so far; updateBoard shows a message each time a cell exceeds it.
        /// </summary>
        int maxValue;

        /// <summary>
        /// With gridSize 4, cellSize is 600 / 4 = 150 pixels. InitializeComponent runs last, and
        /// assigning Timer1 there attaches Timer1_Tick through the property setter.
        /// </summary>
        public Form1()
        {
            KeyDown += new KeyEventHandler(Form1_KeyDown);
            Load += new EventHandler(Form1_Load);
            gridSize = 4;
            cellSize = 600 / gridSize;
            board = new Cell[gridSize + 1, gridSize + 1];
            moves = 0;
            maxValue = 2;
            InitializeComponent();
        }

        /// <summary>
        /// The four letter checks are independent ifs, but one key press matches at most one of
        /// them. P reads Timer1.Enabled once per branch, so it toggles automatic play.
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.W)
                moveUp();
            if (e.KeyCode == Keys.A)
                moveLeft();
            if (e.KeyCode == Keys.S)
                moveDown();
            if (e.KeyCode == Keys.D)
                moveRight();
            if (e.KeyCode == Keys.P && Timer1.Enabled)
                Timer1.Stop();
            else if (e.KeyCode == Keys.P && Timer1.Enabled == false)
                Timer1.Start();
        }
        /// <summary>
        /// The Load event fires after the constructor, so gridSize and cellSize are already set: 4
        /// * 150 + 170 = 770 wide and 600 + 190 = 790 tall.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            Size = new System.Drawing.Size(gridSize * cellSize + 170, gridSize * cellSize + 190);
            buildBoard();
        }
        /// <summary>
        /// Cells are placed at a 75 pixel offset, so the grid spans pixels 75 to 675 in each
        /// direction. The font size is 150 / 5.0 = 30. The starting values set only column 0, top
        /// to bottom, as 0, 4, 4, 2.
        /// </summary>
        public void buildBoard()
        {
            moveLabel = new Label();
            moveLabel.Text = "Moves: 0";
            moveLabel.Location = new System.Drawing.Point(20, 20);
            this.Controls.Add(moveLabel);
            for (r = 0; r <= gridSize - 1; r++)
            {
                for (c = 0; c<= gridSize - 1; c++)
                {
                    board[c, r] = new Cell();
                    board[c, r].Size = new System.Drawing.Size(cellSize, cellSize);
                    board[c, r].Location = new System.Drawing.Point(c * cellSize + 75, r * cellSize + 75);
                    board[c, r].Font = new System.Drawing.Font("Times New Roman", (float)(cellSize / 5.0));
                    this.Controls.Add(board[c, r]);
                }
            }
            board[0, 0].value = 0; 
            board[0, 1].value = 4; 
            board[0, 2].value = 4; 
            board[0, 3].value = 2; 
            updateBoard();
        }
        /// <summary>
        /// Each sweep moves a tile at most one cell upward, so repeating it gridSize times lets a
        /// tile cross the whole column. Tracing column 0 from buildBoard (0, 4, 4, 2, top first):
        /// the first sweep slides everything up to 4, 4, 2, 0. The second merges the top pair to 8,
        /// 0, 2, 0 and then slides to 8, 2, 0, 0. The third sweep changes nothing.
        /// </summary>
        public void moveUp()
        {
            bool swap = false;
            for (col = 0; col <= gridSize - 1; col++)
            {
                for (x = 0; x <= gridSize - 1; x++)
                {
                    for (row = 1; row <= gridSize - 1; row++)
                    {
                        if (board[col, row - 1].value == 0 && board[col, row].value != 0)
                        {
                            board[col, row - 1].value = board[col, row].value;
                            board[col, row].value = 0;
                            swap = true;
                        }
                        // Checked after the slide on the same pair, so a tile that just slid into
                        // an equal neighbour can still merge in this pass. The combined flags of
                        // both cells stop a merged tile from merging again, into another tile or
                        // with one, before updateBoard clears the flags.
                        if (board[col, row - 1].value == board[col, row].value && board[col, row].value != 0 && board[col, row - 1].combined == false && board[col, row].combined == false)
                        {
                            board[col, row - 1].value = board[col, row - 1].value * 2;
                            board[col, row - 1].combined = true;
                            board[col, row].value = 0;
                            swap = true;
                        }
                    }
                }
            }
            // A move only slides into an empty cell or merges two tiles, so it never adds tiles.
            // If swap is true, at least one cell is therefore empty, which the random search in
            // spawn needs in order to finish.
            if (swap == true)
                spawn();
            updateBoard();
        }
        /// <summary>
        /// Mirrors moveUp with the target cell at row + 1, and uses the same flags and the same
        /// spawn rule.
        /// </summary>
        public void moveDown()
        {
            bool swap = false;
            for (col = 0; col <= gridSize - 1; col++)
            {
                for (x = 0; x <= gridSize - 1; x++)
                {
                    // Pairs are taken from the bottom edge inward, so the pair nearest the edge
                    // merges first: 2, 2, 2 becomes 2 above 4.
                    for (row = gridSize - 2; row >= 0; row--)
                    {
                        if (board[col, row + 1].value == 0 && board[col, row].value != 0)
                        {
                            board[col, row + 1].value = board[col, row].value;
                            board[col, row].value = 0;
                            swap = true;
                        }
                        if (board[col, row + 1].value == board[col, row].value && board[col, row].value != 0 && board[col, row + 1].combined == false && board[col, row].combined == false)
                        {
                            board[col, row + 1].value = board[col, row + 1].value * 2;
                            board[col, row + 1].combined = true;
                            board[col, row].value = 0;
                            swap = true;
                        }
                    }
                }
            }
            if (swap == true)
                spawn();
            updateBoard();
        }
        /// <summary>
        /// Works like moveUp along each row, comparing each cell with its left neighbour at col -
        /// 1.
        /// </summary>
        public void moveLeft()
        {
            bool swap = false;
            for (row = 0; row <= gridSize - 1; row++)
            {
                for (x = 0; x <= gridSize - 1; x++)
                {
                    for (col = 1; col <= gridSize - 1; col++)
                    {
                        bool mover = false;
                        if (board[col - 1, row].value == 0 && board[col, row].value != 0)
                        {
                            board[col - 1, row].value = board[col, row].value;
                            board[col, row].value = 0;
                            mover = true;
                            swap = true;
                        }
                        if (board[col - 1, row].value == board[col, row].value && board[col, row].value != 0 && mover == false && board[col - 1, row].combined == false && board[col, row].combined == false)
                        {
                            board[col - 1, row].value = board[col - 1, row].value * 2;
                            board[col - 1, row].combined = true;
                            board[col, row].value = 0;
                            swap = true;
                        }
                    }
                }
            }
            if (swap == true)
                spawn();
            updateBoard();
        }
        public void moveRight()
        {
            bool swap = false;
            for (row = 0; row <= gridSize - 1; row++)
            {
                for (x = 0; x <= gridSize - 1; x++)
                {
                    // As in moveDown, pairs are taken from the right edge inward.
                    for (col = gridSize - 2; col >= 0; col--)
                    {
                        bool mover = false;
                        if (board[col + 1, row].value == 0 && board[col, row].value != 0)
                        {
                            board[col + 1, row].value = board[col, row].value;
                            board[col, row].value = 0;
                            mover = true;
                            swap = true;
                        }
                        if (board[col + 1, row].value == board[col, row].value && board[col, row].value != 0 && mover == false && board[col + 1, row].combined == false && board[col, row].combined == false)
                        {
                            board[col + 1, row].value = board[col + 1, row].value * 2;
                            board[col + 1, row].combined = true;
                            board[col, row].value = 0;
                            swap = true;
                        }
                    }
                }
            }
            if (swap == true)
                spawn();
            updateBoard();
        }
        /// <summary>
        /// Increments the move counter and label before placing a new 2. It then calls updateBoard
        /// itself, so the calling move redraws the board a second time.
        /// </summary>
        public void spawn()
        {
            moves++;
            moveLabel.Text = "Moves: " + moves;
            // Rnd returns a value from 0 up to but not including 1, so Int(Rnd() * 4) picks 0 to
            // 3. The loop keeps drawing until it finds an empty cell and has no other exit.
            do
            {
                VBMath.Randomize();
                r = (int)Conversion.Int(VBMath.Rnd() * gridSize);
                c = (int)Conversion.Int(VBMath.Rnd() * gridSize);
            } while (board[c, r].value != 0);
            board[c, r].value = 2;
            updateBoard();
        }
        public void extraCode()
        {
            col = 0;
            do
            {
                Interaction.MsgBox(colDone(col));
                do
                {
                    row = 1;
                    do
                    {
                        if (board[col, row - 1].value == 0 && board[col, row].value != 0)
                        {
                            for (r = row; r <= 3; r++)
                            {
                                board[col, r - 1].value = board[col, r].value;
                            }
                            board[col, 3].value = 0;
                            updateBoard();
                        }
                        if (colDone(col) == true)
                            break;
                        row++;
                    } while (row <= 3);
                } while (colDone(col) == false);
                col++;
            } while (col <= 3);
        }
        public void combineUp()
        {
            for (row = 1; row <= gridSize - 1; row++)
            {
                if (board[col - 1, row].value == board[col, row].value)
                {
                    board[col - 1, row].value = board[col - 1, row].value * 2;
                    board[col, row].value = 0;
                }
            }
        }
        /// <summary>
        /// Returns false as soon as a tile in column c has an empty cell above it or an equal
        /// non-zero value directly above. It returns true when an upward move would change nothing
        /// in that column. It uses the field r as its loop variable.
        /// </summary>
        public bool colDone(int c)
        {
            for (r = 1; r <= gridSize - 1; r++)
            {
                if (board[c, r - 1].value == 0 && board[c, r].value != 0)
                    return false;
                if (board[c, r - 1].value == board[c, r].value && board[c, r].value != 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Clearing combined here ends the merge lock set during a move, so the flags last only for
        /// one move. At startup, the 4s placed by buildBoard exceed the starting maxValue of 2, so
        /// the first call shows a message for 4 after 0 moves.
        /// </summary>
        public void updateBoard()
        {
            for (r = 0; r <= gridSize - 1; r++)
            {
                for (c = 0; c <= gridSize - 1; c++)
                {
                    board[c, r].display();
                    board[c, r].combined = false;
                    if (board[c, r].value > maxValue)
                    {
                        maxValue = board[c, r].value;
                        // Automatic play waits while the box is open, so no move runs inside this
                        // loop and takes over r and c.
                        bool autoPlay = Timer1.Enabled;
                        Timer1.Stop();
                        Interaction.MsgBox(board[c, r].value + " unlocked after " + moves + " moves.");
                        Timer1.Enabled = autoPlay;
                    }
                }
            }
        }

        /// <summary>
        /// Picks 0 to 3 at random and maps it to up, left, down or right. A random move that
        /// changes nothing does not count as a move and does not spawn a tile.
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            VBMath.Randomize();
            int move = (int)Conversion.Int(VBMath.Rnd() * 4);
            if (move == 0)
                moveUp();
            if(move == 1)
                moveLeft();
            if (move == 2)
                moveDown();
            if (move == 3)
                moveRight();
        }
    }
}
