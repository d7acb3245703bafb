namespace PABCExtensions_implementation______
{
    /// <summary>
    /// Module start named by Game.InitializeModules; this module keeps no state of its own.
    /// </summary>
    public class PABCExtensions_implementation______
    {
        public static void Initialize()
        {
        }
    }
}
