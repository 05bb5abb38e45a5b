using System;
using kairo.unity.util;
using main;
using game;

namespace data
{
    public class TenantData
    {
        public static int tenantBuildId;

        public static int tenantBuildMode;

        public static int tenantBuildInversion;

        public static int tenantDestructId;

        public static int[] firstSelectAddress;

        public static string tbmode_helpMsg;

        public static game.Tenant moveBaseTenant_;

        public static TenantData tenantData_route;

        public static TenantData tenantData_empty;

        public static TenantData tenantData_elevator;

        public static TenantData tenantData_capStone;

        public static TenantData tenantData_stair;

        public static int[] TB_VALUEMAX = new int[]{100, 100, 100};

        public const int HELPMSG_TIME = 60;

        private static int helpMsgCnt_;

        public int id_;

        public string name_;

        public int flag_;

        public int storeType_;

        public int buildType_;

        public int useType_;

        public int sizeW_;

        public int sizeH_;

        public int icon_;

        public int img_;

        public int haveNum_;

        public int buildStoneNumMin_;

        public int cost_;

        public int param_;

        public int price_;

        public int state_;

        public TenantData(string[] row)
        {
            int[] values = new int[row.Length - 2];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = int.Parse(row[i + 2]);
            }
            this.id_ = int.Parse(row[0]);
            this.name_ = row[1];
            this.flag_ = values[0];
            this.storeType_ = values[1];
            this.buildType_ = values[2];
            this.useType_ = values[3];
            this.sizeW_ = values[4];
            this.sizeH_ = values[5];
            this.icon_ = values[6];
            this.img_ = values[7];
            this.buildStoneNumMin_ = values[8];
            this.cost_ = values[9];
            this.param_ = values[10];
            this.price_ = values[11];
            this.state_ = values[12];
            this.haveNum_ = values[13];
        }

        public static void SetBaseData(TenantData[] tenantData)
        {
            tenantData_route = tenantData[0];
            tenantData_empty = tenantData[1];
            tenantData_stair = GetDataByFlag(8);
            tenantData_elevator = GetDataByFlag(64);
            tenantData_capStone = GetDataByFlag(131072);
            tenantBuildId = 0;
            tenantBuildMode = 0;
            tenantBuildInversion = 0;
            tenantDestructId = 0;
            firstSelectAddress = new int[2];
            moveBaseTenant_ = null;
            ChangeTBMode(0);
        }

        public static TenantData GetDataByFlag(int flag)
        {
            for (int i = 0; i < AppData.GetInstance().tenantData_.Length; i++)
            {
                if (BitUtil.Check(AppData.GetInstance().tenantData_[i].flag_, flag))
                {
                    return AppData.GetInstance().tenantData_[i];
                }
            }
            return null;
        }

        public static void UpdateHelpMsg()
        {
            if (helpMsgCnt_ > 0 && --helpMsgCnt_ == 0)
            {
                tbmode_helpMsg = GetModeHelpMsg(tenantBuildMode);
            }
        }

        public static void SetHelpMsg(string message)
        {
            tbmode_helpMsg = message;
            helpMsgCnt_ = HELPMSG_TIME;
        }

        public static void ChangeTBMode(int mode)
        {
            tenantBuildMode = mode;
            tbmode_helpMsg = GetModeHelpMsg(mode);
            helpMsgCnt_ = 0;
        }

        private static string GetModeHelpMsg(int mode)
        {
            switch (mode)
            {
                case 0:
                    return "どこに建てますか";
                case 1:
                case 2:
                    return "道を作る場所を選んでください";
                case 3:
                    return "エレベーターの始点を選んでください";
                case 4:
                    return "エレベーターの終点を選んでください";
                case 5:
                case 8:
                    return "撤去する場所を選んでください";
                case 6:
                    return "セールをする施設を選んでください";
                case 7:
                    return "リニューアルする施設を選んでください";
                case 9:
                    return "移動する施設を選んでください";
                case 10:
                    return "移動先を選んでください";
                case 13:
                    return "キャップストーンを置く場所を選んでください";
            }
            return null;
        }

        public static bool IsDispInfoTenant(TenantData tenantData)
        {
            return tenantData.storeType_ == 1 || tenantData.storeType_ == 3 || tenantData.storeType_ == 4 || tenantData.storeType_ == 5 || BitUtil.Check(tenantData.flag_, 64);
        }

        private static void UpdateMapData()
        {
            game.Tenant.Update_outTriangle();
            UserData.GetInstance().Update_nodeEdge();
            UserData.GetInstance().Update_calNeedData();
        }

        public static game.Tenant Build(int[] address, int tenantDataId, int inversion, bool site, bool update)
        {
            TenantData tenantData = AppData.GetInstance().tenantData_[tenantDataId];
            game.Tenant tenant = new game.Tenant(tenantData, address, inversion);
            for (int i = 0; i < tenantData.sizeH_; i++)
            {
                for (int j = 0; j < tenantData.sizeW_; j++)
                {
                    Mapchip mapchip = Mapchip.GetMapchip(address[0] + j, address[1] + i);
                    mapchip.SetTenant(tenant);
                    if (i == 0)
                    {
                        mapchip.SetRoad(true);
                    }
                }
            }
            if (!site)
            {
                tenant.Open();
            }
            UserData.GetInstance().tenantList_.AddElement(tenant);
            if (update)
            {
                UpdateMapData();
            }
            return tenant;
        }

        public static void BuildStair(int[] address, int tenantDataId, int inversion, bool site, bool update)
        {
            Mapchip.GetMapchip(address[0], address[1]).stair_ = new Stair(address, inversion);
            if (update)
            {
                UpdateMapData();
            }
        }

        public static void BuildRoadFirstSelect(int[] address)
        {
            firstSelectAddress = new int[]{address[0], address[1]};
        }

        public static void BuildRoad(int[] address, int tenantDataId, bool update)
        {
            bool vertical = Math.Abs(firstSelectAddress[1] - address[1]) >= Math.Abs(firstSelectAddress[0] - address[0]);
            int from = vertical ? Math.Min(firstSelectAddress[1], address[1]) : Math.Min(firstSelectAddress[0], address[0]);
            int to = vertical ? Math.Max(firstSelectAddress[1], address[1]) : Math.Max(firstSelectAddress[0], address[0]);
            for (int i = from; i <= to; i++)
            {
                Mapchip mapchip = vertical ? Mapchip.GetMapchip(firstSelectAddress[0], i) : Mapchip.GetMapchip(i, firstSelectAddress[1]);
                if (mapchip != null && mapchip.GetTenant() == null)
                {
                    mapchip.SetRoad(true);
                }
            }
            if (update)
            {
                UpdateMapData();
            }
        }

        public static void BuildElevator(int[] address, int tenantDataId, bool site, bool update, int buildStoneNum)
        {
            for (int y = Math.Min(firstSelectAddress[1], address[1]); y <= Math.Max(firstSelectAddress[1], address[1]); y++)
            {
                if (Mapchip.GetMapchip(firstSelectAddress[0], y).GetTenant() == null)
                {
                    Build(new int[]{firstSelectAddress[0], y}, tenantDataId, 0, site, false).buildStoneNum_ = buildStoneNum;
                }
            }
            if (update)
            {
                UpdateMapData();
            }
        }

        public static void DestructTenant(int[] address, bool returnItem, bool update)
        {
            game.Tenant tenant = Mapchip.GetMapchip(address[0], address[1]).GetTenant();
            TenantData tenantData = tenant.GetTenantData();
            for (int i = 0; i < tenantData.sizeH_; i++)
            {
                for (int j = 0; j < tenantData.sizeW_; j++)
                {
                    Mapchip.GetMapchip(tenant.baseAddress_[0] + j, tenant.baseAddress_[1] + i).SetTenant(null);
                }
            }
            UserData.GetInstance().tenantList_.RemoveElement(tenant);
            if (returnItem && tenant.equipItem_ != null)
            {
                tenant.equipItem_.AddItem();
            }
            if (update)
            {
                UpdateMapData();
            }
        }

        public static void DestructStair(int[] address, bool update)
        {
            Mapchip.GetMapchip(address[0], address[1]).stair_ = null;
            if (update)
            {
                UpdateMapData();
            }
        }

        public static void DestructRoad(int[] address, bool update)
        {
            Mapchip.GetMapchip(address[0], address[1]).SetRoad(false);
            if (update)
            {
                UpdateMapData();
            }
        }

        public static void DestructRoad(int[] address)
        {
            DestructRoad(address, true);
        }

        public static void DestructRock(int[] address, bool returnItem, bool update)
        {
            DestructTenant(address, returnItem, update);
            UserData.GetInstance().rockBrokenNum_++;
        }

        public static void ProcMoveTenant2(game.Tenant tenant)
        {
            tenant.CopyData(moveBaseTenant_);
        }

        public static int GetBuildCost(TenantData tenantData)
        {
            return tenantData.cost_;
        }

        public static int GetBuildCost(TenantData tenantData, int ay)
        {
            return tenantData.cost_ + tenantData.cost_ * ay / 4;
        }

        public int GetSetNum()
        {
            int num = this.haveNum_;
            for (int i = 0; i < UserData.GetInstance().tenantList_.Size(); i++)
            {
                if (((game.Tenant)UserData.GetInstance().tenantList_.ElementAt(i)).GetTenantData() == this)
                {
                    num--;
                }
            }
            return Math.Max(num, 0);
        }

        public void ChangeState(int state)
        {
            this.state_ = state;
        }
    }
}
