using System;
using kairo.unity.ui;
using kairo.unity.util;
using data;
using main;

namespace game
{
    public class Tenant
    {
        public static int TP_USERATE_MAX = 100;

        public static int[][] EF_CS_DATA = new int[][]{new int[]{0, 4}, new int[]{4, 4}, new int[]{8, 8}};

        public static string[] EF_CS_TEXT = new string[]{"・", "＊", "☆"};

        public static int SALE_TIME = 10800 / AppData.FRAME_TIME1;

        public const int EF_CS_TIME = 24;

        public const int CAPSTONE_BONUS = 10;

        public const int RENEWAL_PARAM = 5;

        public int[] baseAddress_;

        public int state_;

        public int flag_;

        public int saleState_;

        public int saleCnt_;

        public int saleNum_;

        public int stone_stockNum_;

        public int buildStoneNum_;

        public int stoneIn_;

        public bool temp_capStoneBonusEffect;

        public int efCsCnt_;

        public bool outTriangle_;

        public data.ItemData equipItem_;

        public data.ClerkData userClerk_;

        public int inversion_;

        public int param_;

        public int addParam_;

        public int capStoneBonus_;

        public int income_;

        private TenantData tenantData_;

        public Tenant(TenantData tenantData, int[] address, int inversion)
        {
            this.tenantData_ = tenantData;
            this.baseAddress_ = new int[]{address[0], address[1]};
            this.inversion_ = inversion;
        }

        public static void DrawTenant(Graphics g, TenantData tenantData, int x, int y, int inversion)
        {
            g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
            g.DrawString(tenantData.name_, x + 2, y + 2);
        }

        public void Draw(Graphics g, int[] cpos)
        {
            int top = cpos[1] - Camera.TR_H * this.tenantData_.sizeH_;
            Tenant.DrawTenant(g, this.tenantData_, cpos[0], top, this.inversion_);
            int efCnt = this.efCsCnt_ - UserData.DEBUG_EFCS_WAIT_TENANT_ADD;
            if (this.temp_capStoneBonusEffect && efCnt >= 0)
            {
                Tenant.Draw_efSetCapStone_tenant(g, new int[]{cpos[0], top}, efCnt * EF_CS_DATA.Length / EF_CS_TIME, this.tenantData_);
            }
            if (this.state_ == 0)
            {
                g.DrawString("工事中" + this.stoneIn_ + "/" + this.buildStoneNum_, cpos[0] + 2, top + 14);
            }
            else if (this.saleState_ == 1)
            {
                g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
                g.DrawString("SALE", cpos[0] + 2, top + 14);
            }
        }

        public static bool ChExistUpSpace(int ax, int ay)
        {
            return !Mapchip.IsExistObj(Mapchip.GetMapchip(ax, ay + 1));
        }

        public static bool ChExistUpAroundObj(int ax, int ay)
        {
            return Mapchip.IsExistObj(Mapchip.GetMapchip(ax - 1, ay + 1)) || Mapchip.IsExistObj(Mapchip.GetMapchip(ax + 1, ay + 1));
        }

        public static bool ChNormalBuild(int[] address, int[] checkBase)
        {
            Mapchip mapchip = Mapchip.GetMapchip(address[0], address[1]);
            if (!Mapchip.IsExistObj(mapchip) || address[1] == 0)
            {
                return true;
            }
            for (int dir = -1; dir <= 1; dir += 2)
            {
                for (int x = address[0]; Mapchip.IsExistObj(Mapchip.GetMapchip(x, address[1])) && !(x == checkBase[0] && address[1] == checkBase[1]); x += dir)
                {
                    Mapchip below = Mapchip.GetMapchip(x, address[1] - 1);
                    if (Mapchip.IsExistObj(below) && !(x == checkBase[0] && address[1] - 1 == checkBase[1]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static void Update_outTriangle()
        {
            UserData udat = UserData.GetInstance();
            for (int i = 0; i < udat.tenantList_.Size(); i++)
            {
                Tenant tenant = (Tenant)udat.tenantList_.ElementAt(i);
                tenant.outTriangle_ = true;
                for (int j = 0; j < udat.capStoneList_.Size(); j++)
                {
                    int[] capStone = (int[])udat.capStoneList_.ElementAt(j);
                    int slope = capStone[1] - tenant.baseAddress_[1];
                    if (slope >= 0 && tenant.baseAddress_[0] + tenant.tenantData_.sizeW_ - 1 >= capStone[0] - slope && tenant.baseAddress_[0] <= capStone[0] + capStone[2] + slope)
                    {
                        tenant.outTriangle_ = false;
                    }
                }
            }
        }

        public static void SetCapStoneBonus(bool add, int[] capStone)
        {
            UserData udat = UserData.GetInstance();
            for (int i = 0; i < udat.tenantList_.Size(); i++)
            {
                Tenant tenant = (Tenant)udat.tenantList_.ElementAt(i);
                bool under = tenant.baseAddress_[1] <= capStone[1] && tenant.baseAddress_[0] + tenant.tenantData_.sizeW_ - 1 >= capStone[0] && tenant.baseAddress_[0] <= capStone[0] + capStone[2];
                tenant.temp_capStoneBonusEffect = add && under;
                tenant.efCsCnt_ = 0;
                if (under)
                {
                    tenant.capStoneBonus_ += add ? CAPSTONE_BONUS : -CAPSTONE_BONUS;
                    tenant.UpdateTenantParam();
                }
            }
        }

        public static int GetUserRateTenant(int value)
        {
            return Math.Max(1, Math.Min(value, TP_USERATE_MAX));
        }

        public static void Draw_efSetCapStone(Graphics g, int[] pos, int type, int animeIndex)
        {
            g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
            g.DrawString(EF_CS_TEXT[animeIndex % EF_CS_TEXT.Length], pos[0], pos[1] - 20 - EF_CS_DATA[animeIndex][0]);
        }

        public static void Draw_efSetCapStone_tenant(Graphics g, int[] pos, int animeIndex, TenantData tenantData)
        {
            for (int i = 0; i < tenantData.sizeW_; i++)
            {
                Tenant.Draw_efSetCapStone(g, new int[]{pos[0] + i * Camera.T_W, pos[1]}, 0, animeIndex);
            }
        }

        public TenantData GetTenantData()
        {
            return this.tenantData_;
        }

        public int GetRecordIncome()
        {
            return this.income_;
        }

        public void RecordReset()
        {
            this.income_ = 0;
        }

        public void AddIncome(int money)
        {
            this.income_ += money;
        }

        public void AddStone(int num)
        {
            this.stoneIn_ += num;
            UserData.GetInstance().stoneDeliveredNum_ += num;
        }

        public void SetAddTenantParam(int addParam, object arg)
        {
            this.addParam_ = addParam;
        }

        public void UpdateTenantParam()
        {
            this.param_ = this.tenantData_.param_ + this.addParam_ + this.capStoneBonus_;
        }

        public ClerkData GetUserClerk()
        {
            return this.userClerk_;
        }

        public void Open()
        {
            this.state_ = 1;
            this.UpdateTenantParam();
            this.RegistFreeClerk();
        }

        // an open clerk room without a clerk goes to the first hired clerk who has none
        public void RegistFreeClerk()
        {
            ClerkData[] clerks = AppData.GetInstance().clerkData_;
            for (int i = 0; this.tenantData_.storeType_ == 2 && this.userClerk_ == null && i < clerks.Length; i++)
            {
                if (!BitUtil.Check(clerks[i].flag_, 2) && clerks[i].state_ == 2 && clerks[i].GetClerkRoom() == null)
                {
                    ClerkData.RegistClerkRoom(clerks[i], this);
                }
            }
        }

        public void CopyData(Tenant tenant)
        {
            this.income_ = tenant.income_;
            this.addParam_ = tenant.addParam_;
            this.saleNum_ = tenant.saleNum_;
            this.stone_stockNum_ = tenant.stone_stockNum_;
            this.equipItem_ = tenant.equipItem_;
            this.UpdateTenantParam();
        }

        public void Update()
        {
            if (this.state_ == 0 && (this.stoneIn_ >= this.buildStoneNum_ || UserData.DEBUG_TENANTBUILD_CUT == 1))
            {
                this.Open();
                UserData.GetInstance().Update_calNeedData();
                UserData.GetInstance().Update_nodeEdge();
                PowerSpotData.SetPowerSpotData(true);
                AppData.GetInstance().frmGame_.SetAllDraw();
            }
            if (this.temp_capStoneBonusEffect && ++this.efCsCnt_ >= UserData.DEBUG_EFCS_WAIT_TENANT_ADD + EF_CS_TIME)
            {
                this.temp_capStoneBonusEffect = false;
            }
            if (this.saleState_ == 1 && ++this.saleCnt_ >= SALE_TIME)
            {
                this.saleState_ = 0;
            }
        }
    }
}
