namespace main
{
    public class GameDefines
    {
        public static bool ADMOB_ENABLE = false;
    }
}
