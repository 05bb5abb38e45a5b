using kairo.unity.ui;

namespace game
{
    public class VehicleManager
    {
        public static string[] VEHICLE_NAME = new string[]{"トラック", "らくだ", "気球"};

        public const int TRUCK_STONE_NUM = 20;

        public const int VEHICLE_STONE_NUM = 10;

        public const int STONE_SHOP_NUM = 5;

        private static VehicleManager instance_;

        private java.util.Vector vehicles_ = new java.util.Vector();

        public VehicleManager()
        {
            VehicleManager.instance_ = this;
        }

        public static VehicleManager GetInstance()
        {
            return VehicleManager.instance_;
        }

        public void Start_vehicle()
        {
            UserData udat = UserData.GetInstance();
            udat.truckStoneNum_ += TRUCK_STONE_NUM + VEHICLE_STONE_NUM * this.vehicles_.Size();
            for (int i = 0; i < udat.tenantList_.Size(); i++)
            {
                Tenant tenant = (Tenant)udat.tenantList_.ElementAt(i);
                if (tenant.GetTenantData().storeType_ == 5 && tenant.state_ != 0)
                {
                    tenant.stone_stockNum_ += STONE_SHOP_NUM;
                }
            }
        }

        public void RegistVehicle(int vehicleId, int[] address)
        {
            this.vehicles_.AddElement(new int[]{vehicleId, address[0], address[1]});
        }

        public void Draw(Graphics g)
        {
            int[] cpos = new int[2];
            UserData udat = UserData.GetInstance();
            Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[udat.truckAddress_[1]][udat.truckAddress_[0]], cpos);
            g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
            g.DrawString(VEHICLE_NAME[0], cpos[0] + 2, cpos[1] - 38);
            g.DrawString("石" + udat.truckStoneNum_, cpos[0] + 2, cpos[1] - 24);
            for (int i = 0; i < this.vehicles_.Size(); i++)
            {
                int[] vehicle = (int[])this.vehicles_.ElementAt(i);
                Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[vehicle[2]][vehicle[1]], cpos);
                g.DrawString(VEHICLE_NAME[vehicle[0]], cpos[0] + 2, cpos[1] - 38);
            }
        }
    }
}
