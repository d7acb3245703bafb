using System;
using System.Drawing;
using System.Windows.Forms;
using Prinelin;

namespace CubeExample
{
    /// <summary>
    /// Shows one Cube for each tile value from 2 to 4096, plus an empty one.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            int[] values = { 0, 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024, 2048, 4096 };
            Form form = new Form { Text = "Cube", ClientSize = new Size(4 * 100 + 10, 4 * 100 + 10) };
            Cube[] cubes = new Cube[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                cubes[i] = new Cube { Location = new Point(10 + i % 4 * 100, 10 + i / 4 * 100) };
                form.Controls.Add(cubes[i]);
            }
            // Value paints through CreateGraphics, so it is set once the window handles exist.
            form.Shown += (sender, e) =>
            {
                for (int i = 0; i < values.Length; i++)
                    cubes[i].Value = values[i];
            };
            Application.Run(form);
        }
    }
}
