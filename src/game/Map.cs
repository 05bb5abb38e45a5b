using main;

namespace game
{
    public class Map
    {
        public const int WIDTH = 32;

        public const int HEIGHT = 10;

        public static int[][][] MAPCHIP_SPOS = Map.MakeSpos();

        public static int[] SKYIMG_CNT = new int[]{AppData.DAY_SECOND1 * 20 * 60 / 100, AppData.DAY_SECOND1 * 20 * 75 / 100};

        private int[] sunPos_ = new int[3];

        public int skyIndex_;

        private static int[][][] MakeSpos()
        {
            int[][][] spos = new int[HEIGHT][][];
            for (int y = 0; y < HEIGHT; y++)
            {
                spos[y] = new int[WIDTH][];
                for (int x = 0; x < WIDTH; x++)
                {
                    spos[y][x] = new int[]{x * Camera.T_W, y * Camera.TR_H};
                }
            }
            return spos;
        }

        public static bool IsInMap(int[] address)
        {
            return Map.IsInMap(address[0], address[1]);
        }

        public static bool IsInMap(int x, int y)
        {
            return x >= 0 && x < WIDTH && y >= 0 && y < HEIGHT;
        }

        public int[] GetSunDrawPos()
        {
            int monthCnt = UserData.GetInstance().monthCnt_;
            int skyIndex = 0;
            while (skyIndex < SKYIMG_CNT.Length && monthCnt >= SKYIMG_CNT[skyIndex])
            {
                skyIndex++;
            }
            this.sunPos_[0] = monthCnt * 240 / (AppData.DAY_SECOND1 * 20);
            this.sunPos_[1] = 30;
            this.sunPos_[2] = skyIndex != this.skyIndex_ ? 1 : 0;
            this.skyIndex_ = skyIndex;
            return this.sunPos_;
        }
    }
}
