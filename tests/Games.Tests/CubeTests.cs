using System.Drawing;
using System.Windows.Forms;
using Prinelin;
using Xunit;

namespace Games.Tests
{
    public class CubeTests
    {
        [Fact]
        public void ShownCubePaintsTheColourOfItsValue()
        {
            using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) })
            {
                var cube = new Cube();
                form.Controls.Add(cube);
                form.Show();
                Application.DoEvents();
                cube.Value = 8;
                using (var shot = new Bitmap(1, 1))
                {
                    using (var g = Graphics.FromImage(shot))
                        g.CopyFromScreen(cube.PointToScreen(new Point(2, 78)), Point.Empty, new Size(1, 1));
                    Assert.Equal(Color.FromArgb(0xF2, 0xB1, 0x79).ToArgb(), shot.GetPixel(0, 0).ToArgb());
                }
            }
        }
    }
}
