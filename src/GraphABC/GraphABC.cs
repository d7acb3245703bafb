namespace GraphABC
{
    public enum BrushStyleType
    {
        bsSolid = 0,
        bsClear = 1,
        bsHatch = 2,
        bsGradient = 3,
        bsNone = 4,
    }

    /// <summary>
    /// Bold 1, italic 2 and underline 4 combine by sum, so 3 is bold-italic and 7 is all three.
    /// </summary>
    public enum FontStyleType
    {
        /// Стиль Обычный
        fsNormal = 0,
        /// Стиль Жирный
        fsBold = 1,
        /// Стиль Курсив
        fsItalic = 2,
        /// Стиль Жирный-Курсив
        fsBoldItalic = 3,
        /// Стиль Подчеркнутый
        fsUnderline = 4,
        /// Стиль Жирный-Подчеркнутый
        fsBoldUnderline = 5,
        /// Стиль Курсив-Подчеркнутый
        fsItalicUnderline = 6,
        /// Стиль Жирный-Курсив-Подчеркнутый
        fsBoldItalicUnderline = 7,
    }
}
