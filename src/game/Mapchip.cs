using kairo.unity.ui;
using main;

namespace game
{
    public class Mapchip
    {
        public int[] address_;

        public bool isExistObj_;

        public bool flg_build_;

        public bool road_;

        public Tenant tenant_;

        public Stair stair_;

        public Mapchip(int x, int y)
        {
            this.address_ = new int[]{x, y};
        }

        public static Mapchip GetMapchip(int x, int y)
        {
            return Map.IsInMap(x, y) ? AppData.GetInstance().mapchip_[y][x] : null;
        }

        public static bool IsExistObj(Mapchip mapchip)
        {
            return mapchip != null && mapchip.isExistObj_;
        }

        public static void Draw_buildRect(Graphics g, int x, int y)
        {
            g.SetColor(Graphics.GetColorOfRGB(126, 215, 250));
            g.DrawString("□", x + 26, y - Camera.TR_H + 2);
        }

        public Tenant GetTenant()
        {
            return this.tenant_;
        }

        public Stair GetStair()
        {
            return this.stair_;
        }

        public void SetRoad(bool road)
        {
            this.road_ = road;
            this.isExistObj_ = this.road_ || this.tenant_ != null;
        }

        public void SetTenant(Tenant tenant)
        {
            this.tenant_ = tenant;
            this.isExistObj_ = this.road_ || this.tenant_ != null;
        }
    }
}
