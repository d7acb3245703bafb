/*
 * Cell is a Windows Forms label that shows one numbered tile, storing its number and a combined
 * flag. Setting the number does not change what is shown: display must be called afterwards to
 * refresh the text and the background colour.
 */
using System.Windows.Forms;

namespace _2048
{
    public class Cell : Label
    {
        /// <summary>
        /// Tile number backing the value property; 0 means an empty tile.
        /// </summary>
        private int _value;
        /// <summary>
        /// Backing flag for the combined property; nothing in this class reads it.
        /// </summary>
        private bool _combined;
        /// <summary>
        /// Starts as an empty gray tile with fixed size, a border and centred large text.
        /// </summary>
        public Cell()
        {
            value = 0;
            AutoSize = false;
            Text = "";
            this.BackColor = System.Drawing.Color.Gray;
            BorderStyle = BorderStyle.FixedSingle;
            this.Font = new System.Drawing.Font("Times new Roman", 24F);
            TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }
        public int value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// Shows value as text and picks a colour for 0 and each power of two from 2 to 65536. Any
        /// other number, such as 131072, is shown, but the cell keeps its previous BackColor.
        /// </summary>
        public void display()
        {

            Text = value.ToString();
            // An empty tile shows no text instead of "0".
            if (value == 0)
            {
                Text = "";
                this.BackColor = System.Drawing.Color.Gray;
            }
            if (value == 2)
                this.BackColor = System.Drawing.Color.LightGray;
            if (value == 4)
                this.BackColor = System.Drawing.Color.Cornsilk;
            if (value == 8)
                this.BackColor = System.Drawing.Color.SandyBrown;
            if (value == 16)
                this.BackColor = System.Drawing.Color.LightSalmon;
            if (value == 32)
                this.BackColor = System.Drawing.Color.Salmon;
            if (value == 64)
                this.BackColor = System.Drawing.Color.OrangeRed;
            if (value == 128)
                this.BackColor = System.Drawing.Color.Khaki;
            if (value == 256)
                this.BackColor = System.Drawing.Color.DarkKhaki;
            if (value == 512)
                this.BackColor = System.Drawing.Color.Gold;
            if (value == 1024)
                this.BackColor = System.Drawing.Color.GreenYellow;
            if (value == 2048)
                this.BackColor = System.Drawing.Color.LightSeaGreen;
            if (value == 4096)
                this.BackColor = System.Drawing.Color.MediumPurple;
            if (value == 8192)
                this.BackColor = System.Drawing.Color.Red;
            if (value == 16384)
                this.BackColor = System.Drawing.Color.Magenta;
            if (value == 32768)
                this.BackColor = System.Drawing.Color.Blue;
            if (value == 65536)
                this.BackColor = System.Drawing.Color.Cyan;
        }

        public bool combined
        {
            get
            {
                return _combined;
            }

            set
            {
                _combined = value;
            }
        }
    }
}
