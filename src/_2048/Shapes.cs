/*
 * Holds the glyph rows that sprites print. These are square blocks of ■ in sizes 1, 3, 5 and 7,
 * the screen size of the 5-row block, and a 3-by-9 table of text rows, all as static fields.
 */
namespace _2048
{
    public class Shapes
    {
        public static string[] _5x5gride = new string[5] { "■■■■■", "■■■■■","■■■■■","■■■■■","■■■■■" };
        /// <summary>
        /// The layout counts each ■ as two console columns, so five glyphs make 10 columns.
        /// </summary>
        public static int _5x5grideWidth = 10;
        public static int _5x5grideHeight = 5;
        public static string[] _1x1gride = new string[1] { "■" };
        public static string[] _3x3gride = new string[3] { "■■■", "■■■","■■■" };
        public static string[] _7x7gride = new string[7] { "■■■■■■■", "■■■■■■■", "■■■■■■■", "■■■■■■■", "■■■■■■■", "■■■■■■■", "■■■■■■■" };
        public static string[,] stage=new string[3,9]{
{"■■■■■        ","■☆  □■        ","■  □□■  ■■■","■      ■  ■○■","■■■  ■■■○■","  ■■        ○■","  ■      ■    ■","  ■      ■■■■","  ■■■■■      "},
{"■■■■■        ","■☆  □■        ","■  □□■  ■■■","■      ■  ■○■","■■■  ■■■○■","  ■■        ○■","  ■      ■    ■","  ■      ■■■■","  ■■■■■      "},
{"■■■■■        ","■☆  □■        ","■  □□■  ■■■","■      ■  ■○■","■■■  ■■■○■","  ■■        ○■","  ■      ■    ■","  ■      ■■■■","  ■■■■■      "}};
    }
}
