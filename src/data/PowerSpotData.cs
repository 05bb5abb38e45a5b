using main;
using game;

namespace data
{
    public class PowerSpotData
    {
        public int id_;

        public string name_;

        public int[] tenantIds_;

        public int state_;

        public bool active_;

        public PowerSpotData(string[] row)
        {
            this.id_ = int.Parse(row[0]);
            this.name_ = row[1];
            this.tenantIds_ = new int[]{int.Parse(row[2]), int.Parse(row[3])};
            this.state_ = int.Parse(row[4]);
        }

        public static void SetPowerSpotData(bool announce)
        {
            AppData apdat = AppData.GetInstance();
            for (int j = 0; j < apdat.powerSpotData_.Length; j++)
            {
                PowerSpotData spot = apdat.powerSpotData_[j];
                bool active = false;
                for (int i = 0; i < UserData.GetInstance().tenantList_.Size() && !active; i++)
                {
                    Tenant tenant = (Tenant)UserData.GetInstance().tenantList_.ElementAt(i);
                    Mapchip right = Mapchip.GetMapchip(tenant.baseAddress_[0] + tenant.GetTenantData().sizeW_, tenant.baseAddress_[1]);
                    active = tenant.GetTenantData().id_ == spot.tenantIds_[0] && right != null && right.GetTenant() != null && right.GetTenant().GetTenantData().id_ == spot.tenantIds_[1];
                }
                if (announce && active && !spot.active_)
                {
                    apdat.AddPopupMessage(0, spot.name_ + "が生まれました");
                }
                spot.active_ = active;
            }
        }

        public void ChangeState(int state)
        {
            this.state_ = state;
        }
    }
}
