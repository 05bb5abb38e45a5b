// Stand-in for the maker's kairo.common.cfg build switches.
namespace kairo.common.cfg
{
    public class Config
    {
        // the Lite build; stays true
        public const bool TRIAL_VERSION = true;

        // false = release build
        public static bool DEBUG;
        public static bool DEBUG_CMD;
        public static bool DEBUG_FAST;
        public static bool PTW;
    }
}
