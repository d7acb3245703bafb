/*
 * Runs a 2048 game on a 4×4 grid of drawn squares. Main initializes the modules, ResetState sets
 * the colours and the field, and StartGame sizes the window, builds the squares, starts the
 * animation timer and places two tiles. Each arrow key goes through KeyDown to move, which clears
 * merge flags, slides and merges tiles in one direction and updates the score in the title. It
 * then calls putRandomSquare only when something moved or canMove finds no move. A value of 0
 * marks an empty cell, and the field is indexed by row, then column, each from 1 to GridSize.
 */
namespace Game2048
{
    /// Программа для игры 2048
    public class Game
    {
        // высота и ширина поля
        public const int GridSize = 4;
        // размер ячейки
        public const int tile = 100;
        // расстояние между ячейками поля
        public const int BorderWidth = 5;
        // расположение левого верхнего угла поля относительно графического окна
        public const int OriginX = 5;
        /// <summary>
        /// Together with tile and BorderWidth, this puts row r at top 5 + (r − 1) × 105, so the
        /// fourth row ends at 420 and the 425-pixel window keeps a 5-pixel margin.
        /// </summary>
        public const int OriginY = 5;
        // округление углов ячеек
        public const int roundRate = 5;
        // заголовок окна
        public const string windowTitle = "2048 Game!";

        // цвет фона
        public static System.Drawing.Color backgroundColor;
        // цвет пустой клетки
        public static System.Drawing.Color emptySquareColor;

        // интервал анимации
        public const int animTimerInterval = 1;
        // расстояние анимации
        public const int animDelta = 6;

        // сдвиг поля плиток вверх
        public const TDirection tdUp = TDirection.tdUp;
        // сдвиг поля плиток вниз
        public const TDirection tdDown = TDirection.tdDown;
        // сдвиг поля плиток влево
        public const TDirection tdLeft = TDirection.tdLeft;
        // сдвиг поля плиток вправо
        public const TDirection tdRight = TDirection.tdRight;

        /// <summary>
        /// Set during a move by replaceSquares and addScore; move reads it to decide whether a new
        /// tile appears.
        /// </summary>
        public static bool moved;
        // таймер для анимации
        public static Timers.Timer animationTimer;
        // для отображения сообщений
        public static controlUtils.TDialogs dialogs;
        // для хранения данных игрового поля
        public static TSquareField gField;
        // счёт
        public static int score;
        public static controlUtils.TControlUtils ControlUtils;
        /// <summary>
        /// Guards InitializeModules so that a second call does nothing.
        /// </summary>
        public static bool Initialized;

        public static void addScore(int add_score)
        {
            score += add_score;
            // A merge clears the source cell instead of calling replaceSquares, so the move is
            // recorded here.
            moved = true;
        }

        public static void clearScore()
        {
            score = 0;
        }

        public static void updateScore()
        {
            // For a score of 12 the title reads "2048 Game!; Score: 12".
            GraphABC.GraphABC.Window().Title = windowTitle + "; Score: " + PABCSystem.PABCSystem.IntToStr(score);
        }

        public static int getRandomNumber()
        {
            // Random(100) returns 0..99, so 86 of 100 draws give 2 and 14 give 4.
            return PABCSystem.PABCSystem.Random(100) <= 85 ? 2 : 4;
        }

        public static TSquareColor createColor(System.Drawing.Color bColor, System.Drawing.Color FontColor)
        {
            TSquareColor result = default(TSquareColor);
            result.bColor = bColor;
            result.FontColor = FontColor;
            return result;
        }

        public static void clearSquare(ref TSquare square)
        {
            // Resets colour, text and value to the empty look; the merged and changed flags are
            // left as they are.
            square.Color = emptySquareColor;
            square.Text = "";
            square.value = 0;
        }

        public static TSquare getSquareByPos(int x, int y)
        {
            // Arguments are row, then column, both from 1; only the column is shifted to fit the
            // zero-based NullBasedArray.
            return gField[x].NullBasedArray[y - 1];
        }

        public static TSquareColor getSquareColorByNumber(int num)
        {
            // Gives the background and text colour for each tile value. Values not listed,
            // including 0 and anything above 4096, fall to the default, which uses the same
            // colours as 2.
            TSquareColor result;
            switch (num)
            {
                case 2:
                    result = createColor(GraphABC.GraphABC.RGB(238, 228, 218), GraphABC.GraphABC.RGB(119, 110, 101));
                    break;
                case 4:
                    result = createColor(GraphABC.GraphABC.RGB(237, 224, 200), GraphABC.GraphABC.RGB(119, 110, 101));
                    break;
                case 8:
                    result = createColor(GraphABC.GraphABC.RGB(242, 177, 121), GraphABC.GraphABC.RGB(249, 246, 242));
                    break;
                case 16:
                    result = createColor(GraphABC.GraphABC.RGB(245, 149, 99), GraphABC.GraphABC.RGB(249, 246, 242));
                    break;
                case 32:
                    result = createColor(GraphABC.GraphABC.RGB(246, 124, 95), GraphABC.GraphABC.RGB(249, 246, 242));
                    break;
                case 64:
                    result = createColor(GraphABC.GraphABC.RGB(246, 94, 59), GraphABC.GraphABC.RGB(249, 246, 242));
                    break;
                case 128:
                    result = createColor(GraphABC.GraphABC.RGB(237, 207, 114), GraphABC.GraphABC.RGB(249, 246, 242));
                    break;
                case 256:
                    result = createColor(GraphABC.GraphABC.RGB(237, 204, 97), GraphABC.GraphABC.RGB(249, 246, 242));
                    break;
                case 512:
                    result = createColor(GraphABC.GraphABC.RGB(237, 200, 80), GraphABC.GraphABC.RGB(249, 246, 242));
                    break;
                case 1024:
                    result = createColor(GraphABC.GraphABC.RGB(237, 197, 63), GraphABC.GraphABC.RGB(249, 246, 242));
                    break;
                case 2048:
                    result = createColor(GraphABC.GraphABC.RGB(237, 194, 46), GraphABC.GraphABC.RGB(249, 246, 242));
                    break;
                case 4096:
                    result = createColor(GraphABC.GraphABC.RGB(60, 58, 50), GraphABC.GraphABC.RGB(249, 246, 242));
                    break;
                default:
                    result = createColor(GraphABC.GraphABC.RGB(238, 228, 218), GraphABC.GraphABC.RGB(119, 110, 101));
                    break;
            }
            return result;
        }

        public static void animateSquare(TSquare sq, bool bigger)
        {
            // changed hands the square to animTimerProc, which steps it back to tile size one
            // pixel per tick. For example, bigger turns width 100 into 106 and six ticks shrink it
            // back; the right and bottom edges never move.
            sq.changed = true;
            if (bigger)
            {
                sq.Left = sq.Left - animDelta;
                sq.Top = sq.Top - animDelta;
                sq.Width = sq.Width + animDelta;
                sq.Height = sq.Height + animDelta;
            }
            else
            {
                sq.Left = sq.Left + animDelta;
                sq.Top = sq.Top + animDelta;
                sq.Width = sq.Width - animDelta;
                sq.Height = sq.Height - animDelta;
            }
        }

        public static void createSquare(ref TSquare square)
        {
            // Value 0 marks the new square as empty for every board scan.
            square.Bordered = false;
            square.TextScale = 0.7;
            square.value = 0;
        }

        public static void CreateFields()
        {
            // The outer a is the column and sets the horizontal position, and the inner x is the
            // row. Row 2, column 3 gets Left 5 + 2 × 105 = 215 and Top 5 + 105 = 110 and is stored
            // at gField[2].NullBasedArray[2]. gField must already exist, which ResetState ensures.
            for (int a = 1; a <= GridSize; a++)
                for (int x = 1; x <= GridSize; x++)
                {
                    TSquare square = new TSquare(OriginX + (a - 1) * (tile + BorderWidth), OriginY + (x - 1) * (tile + BorderWidth), tile, tile, roundRate, emptySquareColor);
                    createSquare(ref square);
                    gField[x].NullBasedArray[a - 1] = square;
                }
        }

        public static void clearAllFields()
        {
            for (int a = 1; a <= GridSize; a++)
                for (int x = 1; x <= GridSize; x++)
                {
                    clearSquare(ref gField[a].NullBasedArray[x - 1]);
                }
        }

        public static bool canMove()
        {
            // The first pass compares each cell from the second column on with its left neighbour,
            // and the second pass compares each cell from the second row on with the one above. A
            // zero in any visited cell, or an equal pair, means a move is still possible.
            for (int a = 1; a <= GridSize; a++)
                for (int i = 2; i <= GridSize; i++)
                {
                    TSquare cell = gField[a].NullBasedArray[i - 1];
                    if (cell.value == 0) return true;
                    if (cell.value == gField[a].NullBasedArray[i - 2].value) return true;
                }
            for (int i = 1; i <= GridSize; i++)
                for (int a = 2; a <= GridSize; a++)
                {
                    TSquare cell = gField[a].NullBasedArray[i - 1];
                    if (cell.value == 0) return true;
                    if (cell.value == gField[a - 1].NullBasedArray[i - 1].value) return true;
                }
            return false;
        }

        public static TSquare getRandomEmptyField()
        {
            // Collects the row and column of each empty cell into slots 0 to i − 1; the 4×4 board
            // needs at most 16 of the 17 slots.
            PointArray randomSquares = new PointArray();
            int i = 0;
            TSquare result = null;
            for (int a = 1; a <= GridSize; a++)
                for (int x = 1; x <= GridSize; x++)
                {
                    if (gField[a].NullBasedArray[x - 1].value == 0)
                    {
                        randomSquares.NullBasedArray[i].X = a;
                        randomSquares.NullBasedArray[i].Y = x;
                        i++;
                    }
                }
            // Random(i) picks one of the i collected cells; with no empty cell the result stays
            // null.
            if (i > 0)
            {
                System.Drawing.Point pp = randomSquares.NullBasedArray[PABCSystem.PABCSystem.Random(i)];
                result = gField[pp.X].NullBasedArray[pp.Y - 1];
            }
            return result;
        }

        public static bool emptyFieldsExists()
        {
            bool result = false;
            // break leaves only the inner loop, so the outer loop keeps going, but result can only
            // stay true.
            for (int a = 1; a <= GridSize; a++)
                for (int x = 1; x <= GridSize; x++)
                    if (gField[a].NullBasedArray[x - 1].value == 0)
                    {
                        result = true;
                        break;
                    }
            return result;
        }

        public static void putRandomSquare()
        {
            TSquare emptyField = getRandomEmptyField();
            // With no empty cell and a merge still possible, nothing happens; with no move left,
            // the game-over message shows the score.
            if (emptyField == null)
            {
                if (canMove()) return;
                dialogs.showInfo("Игра окончена! Счёт: " + PABCSystem.PABCSystem.IntToStr(score));
            }
            else
                emptyField.setNumber(getRandomNumber());
        }

        public static void replaceSquares(TSquare square1, TSquare square2)
        {
            // Swaps the contents (colour, text, value and font colour), not the square objects,
            // which stay at their screen positions. A tile already in place is not a move.
            if (object.ReferenceEquals(square1, square2)) return;
            System.Drawing.Color col = square1.Color;
            System.Drawing.Color fcol = square1.FontColor;
            string s = square1.Text;
            int val = square1.value;
            square1.Color = square2.Color;
            square1.Text = square2.Text;
            square1.value = square2.value;
            square1.FontColor = square2.FontColor;
            square2.value = val;
            square2.Text = s;
            square2.Color = col;
            square2.FontColor = fcol;
            moved = true;
        }

        public static void moveUp()
        {
            TSquare square1, square2;
            // Rows are visited from the second one downward, so tiles nearer the top settle before
            // the tiles behind them slide into them. Example for one column, top to bottom
            // [2,2,4,4]: the second 2 merges into the first, giving a merged 4. The first 4 passes
            // the empty cell and stops below the merged 4. The last 4 then merges with it, giving
            // [4,8,0,0] and 12 points.
            for (int a = 1; a <= GridSize; a++)
                for (int i = 2; i <= GridSize; i++)
                {
                    square1 = gField[i].NullBasedArray[a - 1];
                    if (square1.value != 0)
                    {
                        // Walks toward the edge. A different tile, or one merged in this move,
                        // stops the slide one cell short of it, an equal one merges, and a path of
                        // empty cells leads all the way to the edge.
                        for (int x = i - 1; x >= 1; x--)
                        {
                            square2 = gField[x].NullBasedArray[a - 1];
                            if (square2.value != 0)
                            {
                                if (square2.value != square1.value || square2.merged)
                                {
                                    // Targets the cell just short of the blocker; when that is
                                    // square1's own cell, replaceSquares returns without a move.
                                    replaceSquares(square1, getSquareByPos(x + 1, a));
                                    break;
                                }
                                // Two 8s, for example, become 16 in square2, and 16 points are
                                // added.
                                square2.setNumber(2 * square2.value);
                                square2.merged = true;
                                addScore(square2.value);
                                clearSquare(ref square1);
                                break;
                            }
                            // Reached the edge over empty cells only.
                            if (x == 1) replaceSquares(square1, square2);
                        }
                    }
                }
        }

        public static void moveDown()
        {
            TSquare square1, square2;
            // Mirror of moveUp: rows run from GridSize − 1 upward, and each tile walks down toward
            // the bottom edge. It stops above a blocker (x − 1) or merges with an equal tile that
            // has not merged yet.
            for (int a = 1; a <= GridSize; a++)
                for (int i = GridSize - 1; i >= 1; i--)
                {
                    square1 = gField[i].NullBasedArray[a - 1];
                    if (square1.value != 0)
                    {
                        for (int x = i + 1; x <= GridSize; x++)
                        {
                            square2 = gField[x].NullBasedArray[a - 1];
                            if (square2.value != 0)
                            {
                                if (square2.value != square1.value || square2.merged)
                                {
                                    replaceSquares(square1, getSquareByPos(x - 1, a));
                                    break;
                                }
                                square2.setNumber(2 * square2.value);
                                square2.merged = true;
                                addScore(square2.value);
                                clearSquare(ref square1);
                                break;
                            }
                            if (x == GridSize) replaceSquares(square1, square2);
                        }
                    }
                }
        }

        public static void moveLeft()
        {
            TSquare square1, square2;
            // Mirror of moveUp along rows. Columns run from the second one rightward in the outer
            // loop, so every row's second column settles before any third column, and a blocker
            // stops a tile in column x + 1.
            for (int a = 2; a <= GridSize; a++)
                for (int i = 1; i <= GridSize; i++)
                {
                    square1 = gField[i].NullBasedArray[a - 1];
                    if (square1.value != 0)
                    {
                        for (int x = a - 1; x >= 1; x--)
                        {
                            square2 = gField[i].NullBasedArray[x - 1];
                            if (square2.value != 0)
                            {
                                if (square2.value != square1.value || square2.merged)
                                {
                                    replaceSquares(square1, getSquareByPos(i, x + 1));
                                    break;
                                }
                                square2.setNumber(2 * square2.value);
                                square2.merged = true;
                                addScore(square2.value);
                                clearSquare(ref square1);
                                break;
                            }
                            if (x == 1) replaceSquares(square1, square2);
                        }
                    }
                }
        }

        public static void moveRight()
        {
            TSquare square1, square2;
            // Columns run from GridSize − 1 leftward, and each tile walks right; a blocker leaves
            // it in column x − 1.
            for (int a = GridSize - 1; a >= 1; a--)
                for (int i = 1; i <= GridSize; i++)
                {
                    square1 = gField[i].NullBasedArray[a - 1];
                    if (square1.value != 0)
                    {
                        for (int x = a + 1; x <= GridSize; x++)
                        {
                            square2 = gField[i].NullBasedArray[x - 1];
                            if (square2.value != 0)
                            {
                                if (square2.value != square1.value || square2.merged)
                                {
                                    replaceSquares(square1, getSquareByPos(i, x - 1));
                                    break;
                                }
                                square2.setNumber(2 * square2.value);
                                square2.merged = true;
                                addScore(square2.value);
                                clearSquare(ref square1);
                                break;
                            }
                            if (x == GridSize) replaceSquares(square1, square2);
                        }
                    }
                }
        }

        public static void move(TDirection direction)
        {
            // Must be reset before the move, since only its later setting tells a real change from
            // a key that did nothing.
            moved = false;
            // A tile merged in this move takes no second merge until the next one.
            foreach (SquareArray row in gField.NullBasedArray)
                foreach (TSquare square in row) square.merged = false;
            // Any other TDirection value moves nothing.
            switch (direction)
            {
                case TDirection.tdUp:
                    moveUp();
                    break;
                case TDirection.tdDown:
                    moveDown();
                    break;
                case TDirection.tdLeft:
                    moveLeft();
                    break;
                case TDirection.tdRight:
                    moveRight();
                    break;
            }
            // Refreshes the title with the new score before any game-over message appears.
            updateScore();
            // No tile is added when the key changed nothing. On a full board with no merge left,
            // putRandomSquare shows the end of the game.
            if (moved || !canMove()) putRandomSquare();
        }

        public static void newGame()
        {
            // Empties every cell and zeroes the score, then places two random tiles as at start;
            // merged flags stay until the next move resets them.
            clearAllFields();
            clearScore();
            putRandomSquare();
            putRandomSquare();
        }

        public static void KeyDown(int Key)
        {
            // While a modal dialog is up, only Enter confirms and Esc closes it. Every other key,
            // arrows included, is ignored, so the board cannot move behind the dialog.
            if (dialogs.modalVisible())
            {
                switch (Key)
                {
                    //enter
                    case 13:
                        dialogs.pressOK();
                        break;
                    //esc
                    case 27:
                        dialogs.closeLastDialog();
                        break;
                }
                return;
            }

            // Windows key codes: 37 is left, 38 up, 39 right and 40 down. Esc passes newGame to
            // showConfirm as the action for the dialog.
            switch (Key)
            {
                //вверх
                case 38:
                    move(TDirection.tdUp);
                    return;
                //вниз
                case 40:
                    move(TDirection.tdDown);
                    return;
                //влево
                case 37:
                    move(TDirection.tdLeft);
                    return;
                //вправо
                case 39:
                    move(TDirection.tdRight);
                    return;
                //esc
                case 27:
                    dialogs.showConfirm("Вы действительно хотите начать заново?", newGame);
                    return;
            }
        }

        public static void animTimerProc()
        {
            TSquare square;
            // Called on each timer tick. Each changed square moves one pixel toward tile size,
            // keeping its right and bottom edges, and its flag clears when the width reaches tile.
            // A square of width 103 needs three ticks.
            for (int x = 1; x <= GridSize; x++)
                for (int i = 1; i <= GridSize; i++)
                {
                    square = gField[x].NullBasedArray[i - 1];
                    if (square.changed)
                    {
                        if (square.Width > tile)
                        {
                            square.Left = square.Left + 1;
                            square.Top = square.Top + 1;
                            square.Width = square.Width - 1;
                            square.Height = square.Height - 1;
                        }
                        else
                        {
                            square.Left = square.Left - 1;
                            square.Top = square.Top - 1;
                            square.Width = square.Width + 1;
                            square.Height = square.Height + 1;
                        }
                    }

                    // Evaluated after the step, so a square that has just reached tile size stops
                    // at once.
                    if (square.Width == tile)
                    {
                        square.changed = false;
                    }
                }
        }

        /// <summary>
        /// Starts a new game at once, without the confirmation that Esc asks for.
        /// </summary>
        public static void onNewGameClick()
        {
            newGame();
        }

        public static void StartGame()
        {
            PABCSystem.PABCSystem.Randomize();
            GraphABC.GraphABC.Window().Title = windowTitle;
            GraphABC.GraphABC.OnKeyDown = KeyDown;
            // 425 = 4 × 100 for the tiles + 3 gaps of 5 + a 5-pixel margin on each side, set as
            // the client area.
            GraphABC.GraphABC.SetWindowSize(425, 425);
            GraphABC.GraphABC.Window().IsFixedSize = true;
            // Clear paints the buffer and, through ABCObjects' RedrawProc, redraws the objects;
            // backgroundColor must already be set by ResetState.
            GraphABC.GraphABC.Window().Clear(backgroundColor);
            GraphABC.GraphABC.Window().CenterOnScreen();
            CreateFields();
            animationTimer = new Timers.Timer(animTimerInterval, animTimerProc);
            animationTimer.Start();

            // putRandomSquare can show a message through dialogs, so dialogs is created before the
            // first tiles are placed.
            dialogs = new controlUtils.TDialogs();

            // показ двух ячеек в начале игры
            putRandomSquare();
            putRandomSquare();
        }

        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment.
        /// </summary>
        [System.STAThread]
        public static void Main()
        {
            InitializeModules();
            // Must come before StartGame, which paints with these colours and fills gField.
            ResetState();
            StartGame();
            // Modules finish in reverse order: the buttons take over the mouse handlers, then the
            // window runs its message loop until it is closed.
            ABCButtons_implementation______.ABCButtons_implementation______.Shutdown();
            GraphABC_implementation______.GraphABC_implementation______.Shutdown();
        }

        public static void InitializeModules()
        {
            if (Initialized) return;
            Initialized = true;
            PABCSystem.PABCSystem.IsConsoleApplication = false;
            PABCSystem.PABCSystem.__CONFIG__.Add("locale", "ru");
            PABCSystem.PABCSystem.__CONFIG__.Add("full_locale", "ru-RU");
            // Order matters, since each module initializes after the ones it uses. ABCObjects sets
            // GraphABC's window title and RedrawProc, and ABCButtons comes last.
            PABCSystem_implementation______.PABCSystem_implementation______.Initialize();
            PABCExtensions_implementation______.PABCExtensions_implementation______.Initialize();
            __RedirectIOMode_implementation______.__RedirectIOMode_implementation______.Initialize();
            GraphABCHelper_implementation______.GraphABCHelper_implementation______.Initialize();
            GraphABC_implementation______.GraphABC_implementation______.Initialize();
            ABCObjects_implementation______.ABCObjects_implementation______.Initialize();
            ABCButtons_implementation______.ABCButtons_implementation______.Initialize();
        }

        public static void ResetState()
        {
            backgroundColor = GraphABC.GraphABC.RGB(187, 173, 160);
            emptySquareColor = GraphABC.GraphABC.RGB(205, 193, 180);
            moved = false;
            // The field is created only once; a later call keeps the existing squares and resets
            // only the colours, the moved flag and the score.
            if (object.ReferenceEquals(gField, null)) gField = new TSquareField();
            score = 0;
        }
    }
}
