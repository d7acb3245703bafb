using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests
{
    public class WinForms2048Tests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static void Press(_2048.Form1 form, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", Any).Invoke(form, new object[] { new KeyEventArgs(key) });
        }

        [Fact]
        public void KeysMoveAndMergeTilesCountMovesAndToggleAutoPlay()
        {
            var form = new _2048.Form1();
            // updateBoard raises a modal message box for each new highest tile: none is higher.
            typeof(_2048.Form1).GetField("maxValue", Any).SetValue(form, int.MaxValue);
            form.buildBoard();
            var board = (_2048.Cell[,])typeof(_2048.Form1).GetField("board", Any).GetValue(form);
            var moveLabel = (Label)typeof(_2048.Form1).GetField("moveLabel", Any).GetValue(form);
            int Tiles() => board.Cast<_2048.Cell>().Count(cell => cell != null && cell.value != 0);

            // Column 0 holds 0, 4, 4, 2 from the top: A moves nothing.
            Press(form, Keys.A);
            Assert.Equal("Moves: 0", moveLabel.Text);
            Assert.Equal(3, Tiles());

            Press(form, Keys.S);
            Assert.Equal(8, board[0, 2].value);
            Assert.Equal(2, board[0, 3].value);
            Assert.Equal(3, Tiles());
            Assert.Equal("Moves: 1", moveLabel.Text);

            // A merged tile merges once per move, and the pair nearest the edge merges first.
            foreach (var cell in board) if (cell != null) cell.value = 0;
            board[1, 1].value = 4; board[1, 2].value = 2; board[1, 3].value = 2;
            Press(form, Keys.W);
            Assert.Equal(new[] { 4, 4 }, new[] { board[1, 0].value, board[1, 1].value });
            foreach (var cell in board) if (cell != null) cell.value = 0;
            board[1, 0].value = 2; board[1, 1].value = 2; board[1, 2].value = 4;
            board[2, 1].value = 2; board[2, 2].value = 2; board[2, 3].value = 2;
            Press(form, Keys.S);
            Assert.Equal(new[] { 4, 4, 2, 4 }, new[] { board[1, 2].value, board[1, 3].value, board[2, 2].value, board[2, 3].value });

            var timer = (Timer)typeof(_2048.Form1).GetProperty("Timer1", Any).GetValue(form);
            Press(form, Keys.P);
            Assert.True(timer.Enabled);
            Press(form, Keys.P);
            Assert.False(timer.Enabled);
        }
    }
}
