/*
 * Draws a single 80-by-80 tile whose look depends on an integer value. Each listed power of two
 * gets its own background colour, font size and text offset, and any other value fills the tile
 * with a plain background. The tile repaints in two ways: setting Value calls the paint handler
 * directly, and the same handler is attached to the Paint event so the control also redraws when
 * the window asks. Both paths read only the stored field, so the last Value set decides what is
 * shown.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Prinelin
{
    /// <summary>
    /// 方块类
    /// </summary>
    public class Cube : UserControl
    {
        /// <summary>
        /// Current tile number, 0 by default, which the paint handler treats as an empty tile.
        /// </summary>
        private int _value;
        /// <summary>
        /// Released by Dispose when not null; InitializeComponent does not fill it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 方块类构造方法
        /// </summary>
        public Cube()
        {
            // Sets the size and default back colour and wires the Paint event, so it must run
            // before the tile is shown.
            this.InitializeComponent();
        }

        /// <summary>
        /// 绑定值属性
        /// </summary>
        [Description("设置当前值"), DefaultValue(typeof(int), "0")]
        public int Value
        {
            get { return _value; }
            set
            {
                // Stored before drawing because the paint handler reads the field, not the setter
                // argument.
                this._value = value;
                // Draws at once instead of waiting for a Paint message. Passing null for the event
                // arguments works because the handler never reads them.
                this.Cube_Paint(this, null);
            }
        }

        /// <summary>
        /// 方块重绘方法
        /// </summary>
        private void Cube_Paint(object sender, PaintEventArgs e)
        {
            // Only the exact values in the cases below get text. Anything else, such as 0, 3 or
            // 8192, falls to the default case and shows a blank tile.
            switch (this._value)
            {
                case 2:
                    {
                        // Each case creates its own Graphics for the control and disposes it after
                        // drawing, instead of using the event arguments, which are null when
                        // called from the Value setter.
                        Graphics g = this.CreateGraphics();
                        g.Clear(Color.FromArgb(0xEE, 0xE4, 0xDA)); //背景色 ■
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        // One-digit values use 42-point text at (14, 2). Wider numbers shrink the
                        // font and move the origin so the text stays inside the 80-pixel tile.
                        g.DrawString("2", new Font("Arial Bold", 42, FontStyle.Bold), new SolidBrush(Color.FromArgb(0x79, 0x6F, 0x65)), new PointF(14, 2)); //文字色
                        g.Dispose();
                        break;
                    }
                case 4:
                    {
                        Graphics g = this.CreateGraphics();
                        g.Clear(Color.FromArgb(0xEC, 0xE0, 0xC8)); //背景色 ■
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        g.DrawString("4", new Font("Arial Bold", 42, FontStyle.Bold), new SolidBrush(Color.FromArgb(0x79, 0x6F, 0x65)), new PointF(14, 2)); //文字色
                        g.Dispose();
                        break;
                    }
                case 8:
                    {
                        Graphics g = this.CreateGraphics();
                        g.Clear(Color.FromArgb(0xF2, 0xB1, 0x79)); //背景色 ■
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        g.DrawString("8", new Font("Arial Bold", 42, FontStyle.Bold), new SolidBrush(Color.White), new PointF(14, 2)); //文字色
                        g.Dispose();
                        break;
                    }
                case 16:
                    {
                        Graphics g = this.CreateGraphics();
                        g.Clear(Color.FromArgb(0xF5, 0x95, 0x63)); //背景色 ■
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        // Two digits use 32-point text at (6, 12).
                        g.DrawString("16", new Font("Arial Bold", 32, FontStyle.Bold), new SolidBrush(Color.White), new PointF(6, 12)); //文字色
                        g.Dispose();
                        break;
                    }
                case 32:
                    {
                        Graphics g = this.CreateGraphics();
                        g.Clear(Color.FromArgb(0xF3, 0x7C, 0x5E)); //背景色 ■
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        g.DrawString("32", new Font("Arial Bold", 32, FontStyle.Bold), new SolidBrush(Color.White), new PointF(6, 12)); //文字色
                        g.Dispose();
                        break;
                    }
                case 64:
                    {
                        Graphics g = this.CreateGraphics();
                        g.Clear(Color.FromArgb(0xF6, 0x5D, 0x3B)); //背景色 ■
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        g.DrawString("64", new Font("Arial Bold", 32, FontStyle.Bold), new SolidBrush(Color.White), new PointF(6, 12)); //文字色
                        g.Dispose();
                        break;
                    }
                // 128, 256 and 512 share one colour and layout. The text comes from the value
                // itself, so 256 draws "256" at 26 point from (1, 16).
                case 128:
                case 256:
                case 512:
                    {
                        Graphics g = this.CreateGraphics();
                        g.Clear(Color.FromArgb(0xED, 0xCC, 0x61)); //背景色 ■
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        g.DrawString(this._value.ToString(), new Font("Arial Bold", 26, FontStyle.Bold), new SolidBrush(Color.White), new PointF(1, 16)); //文字
                        g.Dispose();
                        break;
                    }
                // Four-digit values drop to 22 point and start at x 0 to fit the width.
                case 1024:
                case 2048:
                    {
                        Graphics g = this.CreateGraphics();
                        g.Clear(Color.FromArgb(0xED, 0xCC, 0x61)); //背景色 ■
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        g.DrawString(this._value.ToString(), new Font("Arial Bold", 22, FontStyle.Bold), new SolidBrush(Color.White), new PointF(0, 20)); //文字
                        g.Dispose();
                        break;
                    }
                case 4096:
                    {
                        Graphics g = this.CreateGraphics();
                        g.Clear(Color.FromArgb(0xED, 0xCC, 0x61)); //背景色 ■
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        // Keeps the 1024 layout but uses the darker text colour of the small tiles
                        // instead of white.
                        g.DrawString(this._value.ToString(), new Font("Arial Bold", 22, FontStyle.Bold), new SolidBrush(Color.FromArgb(0x79, 0x6F, 0x65)), new PointF(0, 20)); //文字
                        g.Dispose();
                        break;
                    }
                default:
                    {
                        Graphics g = this.CreateGraphics();
                        // Empty tile: background only, no text.
                        g.Clear(Color.FromArgb(0xCD, 0xC1, 0xB5)); //背景色 ■
                        g.Dispose();
                        break;
                    }
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal and only when a container exists.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base call always runs so the control itself is freed.
            base.Dispose(disposing);
        }

        #region 设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Cube
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(192)))), ((int)(((byte)(178)))));
            this.Name = "Cube";
            this.Size = new System.Drawing.Size(80, 80);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Cube_Paint);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
