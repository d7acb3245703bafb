namespace PABCSystem
{
    /// Основные процедуры и функции системы
    public class PABCSystem
    {
        public static bool IsConsoleApplication;
        /// Настройки, которые программа передаёт модулям до их инициализации
        public static System.Collections.Generic.Dictionary<string, string> __CONFIG__ = new System.Collections.Generic.Dictionary<string, string>();
        public static System.Random __random = new System.Random();

        public static string IntToStr(int a)
        {
            return a.ToString();
        }

        /// Возвращает случайное целое в диапазоне от 0 до n-1
        public static int Random(int n)
        {
            return __random.Next(n);
        }

        /// Инициализирует датчик случайных чисел текущим временем
        public static void Randomize()
        {
            __random = new System.Random();
        }
    }
}
