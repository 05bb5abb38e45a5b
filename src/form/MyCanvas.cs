namespace form
{
    public class MyCanvas : kairo.unity.ui.Canvas
    {
        public const int VK_UP = 131072;

        public const int VK_DOWN = 524288;

        public const int VK_LEFT = 65536;

        public const int VK_RIGHT = 262144;

        public const int VK_CENTER = 1048576;

        public const int VK_SOFT1 = 2097152;

        public const int VK_SOFT2 = 4194304;
    }
}
