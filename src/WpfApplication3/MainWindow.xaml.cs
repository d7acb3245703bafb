/*
 * Runs a 4×4 sliding-tile merge game in a WPF window: an int grid holds the tile values and a
 * matching grid of labels shows them. Each arrow key or long mouse drag rotates the grid so the
 * chosen direction points to column 3. calculate then pushes and merges every row to the right,
 * and the grid is rotated back. test then either ends the game on a full board or drops in a new
 * tile, and drawMatrix repaints. The score, high score and bonus live in fields; the high score
 * and bonus are read from and written to a text file.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.IO;
using System.Timers;
using System.Media;

namespace WpfApplication3
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// sc adds up the value of each tile made by a merge, and hs is the high score loaded by
        /// readFile. bonus is the balance spent to continue after a loss. pay is the current price:
        /// LoadMatrix resets it to 8 and each continue doubles it.
        /// </summary>
        int sc, hs, bonus,pay;

        /// <summary>
        /// Pointer position at mouse-down; the mouse-up position is compared with it to detect a
        /// swipe.
        /// </summary>
        double xStart, yStart;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, so a
        /// handler that touches controls must go through the Dispatcher.
        /// </summary>
        static System.Timers.Timer aTimer;

        static SoundPlayer addSound;

        /// <summary>
        /// Labels for the cells, indexed [row, column] like matrix. LoadMatrix fills them in row
        /// order from L1 to L16.
        /// </summary>
        Label[,] LMatrix = new Label[4,4];

        /// <summary>
        /// Tile values by [row, column]; 0 marks an empty cell.
        /// </summary>
        int[,] matrix = new int[4,4];

        /// <summary>
        /// 1 while a loss is shown, 0 otherwise; key and swipe moves run only at 0.
        /// </summary>
        int lost;

        public MainWindow()
        {
            // The controls must exist before LoadMatrix runs, because it hides the overlays and
            // writes to the labels.
            InitializeComponent();
               
            LoadMatrix();
           
            SetTimer();

            // Played by calculate for each merge of nonzero tiles.
            addSound = new System.Media.SoundPlayer(WpfApplication3.Properties.Resources.Bling);

            _continue.Foreground = (Brush)new BrushConverter().ConvertFromString("White");
            _continue.FontSize = 16;
            _continue.HorizontalContentAlignment = HorizontalAlignment.Center;
            _continue.Height /= 2;
            _continue.Width += 80;
            _continue.Background = (Brush)new BrushConverter().ConvertFromString("#FF292929");
            _continue.Margin = new Thickness(120, 276, 0, 0);

            // The higher z-index draws the continue button above the result overlay (10000), and
            // both above the grid.
            Panel.SetZIndex(_continue, 10001);

            result.Width = 334;
            result.Height = 312;
            result.FontSize = 20;
            result.Foreground = (Brush)new BrushConverter().ConvertFromString("White");
            result.Background = (Brush)new BrushConverter().ConvertFromString("#f55050");
            result.HorizontalContentAlignment = HorizontalAlignment.Center;
            Panel.SetZIndex(result, 10000);
        }

        /// <summary>
        /// Removes every 2 tile after a paid continue, so a full board gets empty cells. Sort then
        /// slides the rest right and drawMatrix shows the result; for example [2,4,2,8] becomes
        /// [0,0,4,8].
        /// </summary>
        public void clear2()
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (matrix[i, j] == 2)
                        matrix[i, j] = 0;
                }
            }
            Sort();
            drawMatrix();
        }

        private static void SetTimer()
        {
            // The interval is 1000 ms, and AutoReset makes the timer fire repeatedly until it is
            // disabled.
            aTimer = new System.Timers.Timer(1000);
           
            aTimer.Elapsed += OnTimedEvent;
          
            aTimer.AutoReset = true;
           
            aTimer.Enabled = true;
        }

        private static void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
        }

        /// <summary>
        /// Pushes every row's tiles toward column 3, keeping their order, and leaves the zeros on
        /// the left. For example, [2,0,4,0] becomes [0,0,2,4]. Each of the four passes runs over the
        /// whole row and carries a tile right through the empty cells after it.
        /// </summary>
        public void Sort()
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        if (matrix[i, k + 1] == 0)
                        {
                            matrix[i, k + 1] = matrix[i, k];
                            matrix[i, k] = 0;
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Moves every row to the right. Sort first closes the gaps, then equal pairs are merged
        /// from column 3 leftward, and a second Sort closes the gaps the merges leave. Other
        /// directions reuse this by rotating the grid first; the callers here pass 1, which takes
        /// the first branch.
        /// </summary>
        public void calculate(int direction)
        {
            Sort();

            if (direction == 1)
            {
                // Scanning from the right merges the rightmost pair first, so [0,2,2,2] becomes
                // [0,0,2,4], not [0,0,4,2]. At j=3, columns 2 and 3 merge into a 4 at column 2; j
                // then jumps to 1 and compares 2 with 0.
                for (int i = 3; i >= 0; i--)
                {
                    for (int j = 3; j > 0; j--)
                    {
                        // After the first Sort the zeros sit on the left, so two zeros can match
                        // here. They double to 0, add nothing to the score, and play no sound.
                        if (matrix[i, j] == matrix[i, j - 1])
                        {
                            if (matrix[i, j] != 0)
                                addSound.Play();
                            matrix[i, j - 1] *= 2;
 
                            // The score gains the merged value, so two 8s add 16.
                            sc += matrix[i, j - 1];
                            Score.Content = "Score : " + sc;

                            // Clearing the right cell leaves a gap that the Sort below closes. The
                            // tile that was just merged sits at j-1 and is skipped, so it merges
                            // only once in this move.
                            matrix[i, j] = 0;
                            j--;

                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (matrix[i, j] == matrix[i, j + 1])
                        {

                            matrix[i, j + 1] *= 2;
                            matrix[i, j] = 0;

                        }
                    }
                }
            }
            // Example: [2,2,2,2] merges at j=3 and j=1 into [4,0,4,0], and this Sort makes it
            // [0,0,4,4].
            Sort();
        }
        /// <summary>
        /// Turns the grid a quarter turn clockwise: old cell (r, c) moves to (c, 3-r), so the top
        /// row becomes column 3. The temporary array is needed because copying in place would
        /// overwrite cells that have not been read yet.
        /// </summary>
        public void RotateLeft()
        {
            int[,] mt = new int[4, 4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    mt[i, j] = matrix[3-j, i];
                }

            }
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    matrix[i, j] = mt[i, j];
                }

            }
        }
        /// <summary>
        /// Turns the grid a quarter turn counterclockwise: old cell (r, c) moves to (3-c, r), so
        /// the bottom row becomes column 3. It undoes RotateLeft, which is why each move pairs one
        /// with the other.
        /// </summary>
        public void RotateRight()
        {
            int[,] mt = new int[4, 4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    mt[i, j] = matrix[j, 3 - i];
                }

            }
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    matrix[i, j] = mt[i, j];
                }

            }
        }

        /// <summary>
        /// Copies every value to its label and picks colors by value. Text is dark, turns white
        /// from 64 and gold from 2048. A value with no case, such as 8192, keeps the label's last
        /// background.
        /// </summary>
        public void drawMatrix()
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    LMatrix[i, j].Foreground = (Brush)new BrushConverter().ConvertFromString("#c17200");
                    LMatrix[i, j].Content = "" + matrix[i, j];

                    switch (matrix[i, j])
                    {
                        case 0:
                            LMatrix[i, j].Content = "";
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#ecce46");
                            break;
                        case 2:
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#ecce46");
                            break;
                        case 4:
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#eca846");
                            break;
                        case 8:
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#eca046");
                            break;
                        case 16:
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#ec8846");
                            break;
                        case 32:
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#ec8146");
                            break;
                        case 64:
                            LMatrix[i, j].Foreground = (Brush)new BrushConverter().ConvertFromString("white");
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#ec5d46");
                            break;
                        case 128:
                            LMatrix[i, j].Foreground = (Brush)new BrushConverter().ConvertFromString("white");
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#ec4646");
                            break;
                        case 256:
                            LMatrix[i, j].Foreground = (Brush)new BrushConverter().ConvertFromString("white");
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#ec4141");
                            break;
                        case 512:
                            LMatrix[i, j].Foreground = (Brush)new BrushConverter().ConvertFromString("white");
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#ec3232");
                            break;
                        case 1024:
                            LMatrix[i, j].Foreground = (Brush)new BrushConverter().ConvertFromString("white");
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#e03636");
                            break;
                        case 2048:
                            LMatrix[i, j].Foreground = (Brush)new BrushConverter().ConvertFromString("gold");
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#ed3434");
                            break;
                        case 4096:
                            LMatrix[i, j].Foreground = (Brush)new BrushConverter().ConvertFromString("gold");
                            LMatrix[i, j].Background = (Brush)new BrushConverter().ConvertFromString("#fd34f4");
                            break;
                    }
                    // Four-digit values get a smaller font so they fit the label.
                    if (matrix[i, j] >= 1024)
                        LMatrix[i, j].FontSize = 26;
                    else
                        LMatrix[i, j].FontSize = 36;
                }
            }
        }

        /// <summary>
        /// Starts a new game: hides the overlays, resets the flag, score and price, links the
        /// labels, clears the grid and places three starting tiles. readFile runs after the resets,
        /// so a readable file replaces the zeroed high score and bonus.
        /// </summary>
        public void LoadMatrix()
        {
            _continue.Visibility = Visibility.Hidden;
            result.Visibility = Visibility.Hidden;
            lost = 0;
            pay = 8;
            L1.Width = 78;
            L1.Height = 74;
            L2.Width = 78;
            L2.Height = 74;
            L2.Margin = new Thickness(117.5, 30.398, 0, 0);

            sc = 0;
            hs = 0;
            bonus = 0;

            LMatrix[0, 0] = L1;
            LMatrix[0, 1] = L2;
            LMatrix[0, 2] = L3;
            LMatrix[0, 3] = L4;

            LMatrix[1, 0] = L5;
            LMatrix[1, 1] = L6;
            LMatrix[1, 2] = L7;
            LMatrix[1, 3] = L8;

            LMatrix[2, 0] = L9;
            LMatrix[2, 1] = L10;
            LMatrix[2, 2] = L11;
            LMatrix[2, 3] = L12;

            LMatrix[3, 0] = L13;
            LMatrix[3, 1] = L14;
            LMatrix[3, 2] = L15;
            LMatrix[3, 3] = L16;

            //matrix initialization
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    matrix[i, j] = 0;
                }
            }

            Random rnd = new Random();
           
             int k = 0, x, y, randValue;

            for (int i = 0; i < 3; i++)
            {

                // One draw from 0 to 99 decides each tile: the values divisible by 3 (34 of 100)
                // give a 4, the rest give a 2.
                randValue = rnd.Next(100);

                k = 0;

                // Retries random cells until it hits an empty one. At most two of the 16 cells are
                // filled at this point, so it always finds one.
                while (k == 0)
                {
                    x = rnd.Next(4);
                    y = rnd.Next(4);

                    if (matrix[x, y] == 0)
                    {
                        k = 1;
                        if (randValue % 3 == 0)
                            matrix[x, y] = 4;
                        else
                            matrix[x, y] = 2;
                    }
                }

            }

            Score.Content = "Score : 0";

            readFile();
            drawMatrix();
        }

        /// <summary>
        /// Called after every move. The loss check looks only for a zero cell. If one exists, a new
        /// tile is added. Otherwise lost is set, the result overlay is shown, and the larger of
        /// score and high score is written to the file.
        /// </summary>
        public void test()
        {
            int emptyFound = 0;

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (matrix[i, j] == 0)
                    {
                        emptyFound = 1;
                    }
                }
            }

            if (emptyFound == 0)
            {
                lost = 1;
                // Continue is offered only when the bonus covers the current price.
                if (bonus >= pay)
                {
                    _continue.Content = "Continue (-" + pay + ")";
                    _continue.Visibility = Visibility.Visible;
                }
                result.Visibility = Visibility.Visible;

                // Example: hs 500 and sc 320 show "You need 180". A score equal to the high score
                // takes the else branch.
                if (sc < hs)
                    result.Content = "   You need " + (hs - sc) + "\n   To hit a new high \n           score";
                else
                    result.Content = "You Hit a new High \n     Score :" + sc;
                if (sc > hs)
                    writeFile(sc);
                else
                    writeFile(hs);

                return;
            }
            GenerateNewNumber();
        }

        /// <summary>
        /// Places one tile in a random empty cell, a 4 with chance 34/100 as in LoadMatrix. It
        /// loops until it finds a zero, so it depends on test having found an empty cell first.
        /// </summary>
        public void GenerateNewNumber()
        {
            int i = -1, j = -1, k, randValue;

            k = 0;

            Random rnd = new Random();

            randValue = rnd.Next(100);

            while (k == 0)
            {
                i = rnd.Next(4);
                j = rnd.Next(4);

                if (matrix[i, j] == 0)
                {
                    k = 1;
                    if (randValue % 3 == 0)
                        matrix[i, j] = 4;
                    else
                        matrix[i, j] = 2;
                }
            }
        }

        /// <summary>
        /// Up uses one clockwise turn before the right merge, Down one counterclockwise turn, Left
        /// two turns, and Right none; each is rotated back afterward. The lost check wraps the
        /// whole switch, so R restarts only while no loss is shown.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (lost == 0)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            RotateLeft();
                            calculate(1);
                            RotateRight();
                            test();
                            drawMatrix();
                        }
                        break;
                    case Key.Down:
                        {
                            RotateRight();
                            calculate(1);
                            RotateLeft();
                            test();
                            drawMatrix();
                        }
                        break;
                    case Key.Left:
                        {
                            RotateLeft();
                            RotateLeft();
                            calculate(1);
                            RotateRight();
                            RotateRight();
                            test();

                            drawMatrix();
                        }
                        break;
                    case Key.Right:
                        {
                            calculate(1);
                            test();
                            drawMatrix();
                        }
                        break;
                    case Key.R:
                        LoadMatrix();
                        break;
                }
            }
        }


        /// <summary>
        /// Overwrites the file with a single line "score bonus", the format readFile parses. Any
        /// failure, such as a missing folder, is signalled only by a beep.
        /// </summary>
        public void writeFile(int score)
        {
            try
            {
                TextWriter fout = new StreamWriter("C:\\Games\\hs.txt");

                fout.WriteLine(score + " " + bonus);

                fout.Close();
            }
            catch (Exception ex)
            {
                Console.Beep();
            }
        }

        /// <summary>
        /// Parses the first line as two space-separated integers. On a missing file or a bad line
        /// it beeps, and hs and bonus keep their earlier values. If only the second number fails to
        /// parse, hs is updated but the labels are not.
        /// </summary>
        public void readFile()
        {
            try
            {
                // The file is closed even when a read or a parse fails.
                using (TextReader fin = new StreamReader(@"C:\Games\hs.txt"))
                {
                    var line = fin.ReadLine();

                    string[] score = line.Split(' ');

                    hs = int.Parse(score[0]);
                    bonus = int.Parse(score[1]);
                    highScore.Content = " High Score : " + hs;
                    Bonus.Content = " Bonus : " + bonus;
                    fin.Close();
                }
            }
            catch (Exception ex)
            {
                Console.Beep();
            }
        }


        private void Restart_MouseDown(object sender, MouseButtonEventArgs e)
        {
            LoadMatrix();
        }

        private void Restart_MouseEnter(object sender, MouseEventArgs e)
        {
            Restart.Background = (Brush)new BrushConverter().ConvertFromString("#FFEECD3A");
        }

        private void Restart_MouseLeave(object sender, MouseEventArgs e)
        {
            Restart.Background = (Brush)new BrushConverter().ConvertFromString("#ecce46");
        }

        /// <summary>
        /// After a loss, takes the current price from the bonus and doubles the price (8, 16, 32,
        /// and so on). It then hides the overlays and calls clear2 so the full board has room
        /// again. At other times a click does nothing.
        /// </summary>
        private void L2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (lost == 1)
            {

                bonus -= pay;
                Bonus.Content = "Bonus : " + bonus;
                lost = 0;
                pay *= 2;
                _continue.Visibility = Visibility.Hidden;
                result.Visibility = Visibility.Hidden;
                clear2();
            }
        }

        /// <summary>
        /// Records where a drag starts; the coordinates are also shown on the Restart control.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            xStart = e.GetPosition(this).X;
            yStart = e.GetPosition(this).Y;
            Restart.Content = xStart + " " + yStart;
        }

        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {

        }

        private void Window_MouseUp(object sender, MouseButtonEventArgs e)
        {
            double xEnd, yEnd;
            xEnd = e.GetPosition(this).X;
            yEnd = e.GetPosition(this).Y;
            Restart.Content = xEnd + " " + yEnd;
            // As with the keys, a swipe moves nothing while a loss is shown.
            if (lost == 1) return;

            // Drag distance, in device-independent units, that counts as a swipe.
            int limit = 300;

            // The four checks are independent, so a diagonal drag past the limit on both axes
            // makes two moves, horizontal first. A drag from (100,100) to (500,500) moves right,
            // then down.
            if (xEnd - xStart < -limit)
            {
                RotateLeft();
                RotateLeft();
                calculate(1);
                RotateRight();
                RotateRight();
                test();
                drawMatrix();
            }
            if (xEnd - xStart > limit)
            {
                calculate(1);
                test();
                drawMatrix();
            }
            if (yEnd - yStart < -limit)
            {
                RotateLeft();
                calculate(1);
                RotateRight();
                test();
                drawMatrix();
            }
            if (yEnd - yStart > limit)
            {
               RotateRight();
                calculate(1);
                RotateLeft();
                test();
                drawMatrix();
            }
        }

    }

}
