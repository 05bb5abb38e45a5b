using System;
using kairo.unity.m3d4.util3d;
using kairo.unity.ui;
using kairo.unity.util;
using data;
using main;

namespace game
{
    public class Human
    {
        public const int OBJTYPE_CLERK = 0;

        public const int OBJTYPE_CUSTOMER = 1;

        public static string[] OBJTYPE_NAME = new string[]{"従業員", "お客"};

        public static string[] SEB_NAME = new string[]{"立つ", "歩く", "運ぶ", "喜ぶ", "休む", "積む", "買う", "悲しむ", "働く", "買い物"};

        public static int[][] HUMAN_ANIME = new int[][]{new int[]{0}, new int[]{0, 1, 2, 1}, new int[]{0, 1, 2, 1}, new int[]{0, 1}, new int[]{0}, new int[]{0, 1}, new int[]{0, 1}, new int[]{0}, new int[]{0, 1, 2}, new int[]{0, 1, 2}};

        public const int SEB_WALK = 1;

        public const int SEB_CARRY = 2;

        public const int SEB_ROOM = 4;

        public const int SEB_LOAD = 5;

        public const int SEB_BUY = 6;

        public const int SEB_SAD = 7;

        public const int SEB_WORK = 8;

        public const int SEB_SHOPPING = 9;

        public const int FLAG_LEAVE = 1;

        public const int FLAG_STOP_STONE = 32;

        public const int WALK_SPEED = 2;

        public const int FUKIDASHI_TIME = 90;

        public Vector3D pos_ = new Vector3D();

        public int[] screen_pos_ = new int[2];

        public int[] address_ = new int[2];

        public int objType_;

        public int dataId_;

        public int seb_;

        public int flag_;

        public int haveStone_;

        public Tenant target_;

        private java.util.Vector path_ = new java.util.Vector();

        private int wait_;

        private int phase_;

        private int fukidashiId_ = -1;

        private int fukidashiCnt_;

        public Human(int objType, int dataId, int[] address)
        {
            this.objType_ = objType;
            this.dataId_ = dataId;
            this.SetAddress(address);
        }

        public static int GetAnimeIndex(int seb, int frame)
        {
            return HUMAN_ANIME[seb][frame / 8 % HUMAN_ANIME[seb].Length];
        }

        public static string GetFukidashiText(int fukidashiId)
        {
            switch (fukidashiId)
            {
                case 14:
                    return "いらっしゃいませ";
                case 15:
                    return "石を運んでます";
                case 16:
                    return "石を集めてます";
                case 17:
                    return "ひと休み";
                case 18:
                    return "お買い物中";
                case 19:
                    return "お仕事中";
                case 22:
                    return "運ぶ場所がない";
                case 35:
                    return "ふしぎな気配";
            }
            return fukidashiId >= 28 && fukidashiId <= 31 ? "♪".PadRight(fukidashiId - 27, '♪') : "…";
        }

        public ClerkData GetClerkData()
        {
            return this.objType_ == OBJTYPE_CLERK ? AppData.GetInstance().clerkData_[this.dataId_] : null;
        }

        public CustomerData GetCustomerData()
        {
            return this.objType_ == OBJTYPE_CUSTOMER ? AppData.GetInstance().customerData_[this.dataId_] : null;
        }

        public int GetHaveStoneNum()
        {
            return this.haveStone_;
        }

        public void AddCommandFukidashi2(int fukidashiId)
        {
            this.fukidashiId_ = fukidashiId;
            this.fukidashiCnt_ = FUKIDASHI_TIME;
        }

        private void SetAddress(int[] address)
        {
            this.address_[0] = address[0];
            this.address_[1] = address[1];
            this.pos_.Set(address[0] * Camera.T_W + Camera.T_W / 2, address[1] * Camera.TR_H, 0f);
            Camera.ConvertGlobalToScreen(this.pos_, this.screen_pos_);
        }

        public void Update()
        {
            if (this.fukidashiCnt_ > 0)
            {
                this.fukidashiCnt_--;
            }
            if (this.path_.Size() > 0)
            {
                this.Walk();
            }
            else if (this.wait_ > 0)
            {
                this.wait_--;
            }
            else if (this.objType_ == OBJTYPE_CLERK)
            {
                this.ThinkClerk();
            }
            else
            {
                this.ThinkCustomer();
            }
            Camera.ConvertGlobalToScreen(this.pos_, this.screen_pos_);
        }

        private void Walk()
        {
            int[] next = (int[])this.path_.FirstElement();
            float goalX = next[0] * Camera.T_W + Camera.T_W / 2;
            float goalY = next[1] * Camera.TR_H;
            this.seb_ = this.haveStone_ > 0 ? SEB_CARRY : SEB_WALK;
            this.pos_.x_ += Math.Max(-WALK_SPEED, Math.Min(WALK_SPEED, goalX - this.pos_.x_));
            this.pos_.y_ += Math.Max(-WALK_SPEED, Math.Min(WALK_SPEED, goalY - this.pos_.y_));
            if (this.pos_.x_ == goalX && this.pos_.y_ == goalY)
            {
                this.address_[0] = next[0];
                this.address_[1] = next[1];
                this.path_.RemoveElementAt(0);
            }
        }

        public bool GoTo(int[] address)
        {
            java.util.Vector path = UserData.GetInstance().FindPath(this.address_, address);
            if (path == null)
            {
                return false;
            }
            this.path_ = path;
            return true;
        }

        private void ThinkClerk()
        {
            UserData udat = UserData.GetInstance();
            ClerkData clerkData = this.GetClerkData();
            Tenant room = clerkData.GetClerkRoom();
            if (this.phase_ == 1 && this.target_ != null)
            {
                this.phase_ = 0;
                if (this.haveStone_ > 0 && this.target_.stoneIn_ < this.target_.buildStoneNum_ && udat.tenantList_.Contains(this.target_) && this.SameAddress(this.target_.baseAddress_))
                {
                    this.target_.AddStone(this.haveStone_);
                    this.haveStone_ = 0;
                }
                else if (this.haveStone_ == 0 && this.TakeStone())
                {
                    this.seb_ = SEB_LOAD;
                    this.wait_ = 20;
                    return;
                }
                this.target_ = null;
            }
            this.flag_ &= ~FLAG_STOP_STONE;
            if (this.haveStone_ > 0 || clerkData.work_ == ClerkData.WORK_CARRY)
            {
                Tenant site = udat.FindSiteNeedStone(this);
                int[] source = this.haveStone_ > 0 ? null : udat.FindStoneSource();
                if (site != null && (this.haveStone_ > 0 || source != null))
                {
                    this.target_ = site;
                    this.phase_ = 1;
                    if (this.GoTo(this.haveStone_ > 0 ? site.baseAddress_ : source))
                    {
                        return;
                    }
                }
                if (this.haveStone_ > 0)
                {
                    this.flag_ |= FLAG_STOP_STONE;
                }
            }
            clerkData.ChooseWork();
            Tenant shop = udat.ChooseShop(false);
            if ((clerkData.work_ == ClerkData.WORK_SERVE || clerkData.work_ == ClerkData.WORK_SHOPPING) && shop != null && this.GoTo(shop.baseAddress_))
            {
                this.seb_ = clerkData.work_ == ClerkData.WORK_SERVE ? SEB_WORK : SEB_SHOPPING;
            }
            else if (room != null && this.GoTo(room.baseAddress_))
            {
                this.seb_ = SEB_ROOM;
            }
            this.wait_ = 120;
        }

        private bool SameAddress(int[] address)
        {
            return this.address_[0] == address[0] && this.address_[1] == address[1];
        }

        private bool TakeStone()
        {
            UserData udat = UserData.GetInstance();
            if (this.SameAddress(udat.truckAddress_) && udat.truckStoneNum_ > 0)
            {
                udat.truckStoneNum_--;
                this.haveStone_ = 1;
                return true;
            }
            Tenant shop = AppData.GetInstance().mapchip_[this.address_[1]][this.address_[0]].GetTenant();
            if (shop != null && shop.GetTenantData().storeType_ == 5 && shop.stone_stockNum_ > 0)
            {
                shop.stone_stockNum_--;
                this.haveStone_ = 1;
                return true;
            }
            return false;
        }

        public void DropStone()
        {
            UserData.GetInstance().truckStoneNum_ += this.haveStone_;
            this.haveStone_ = 0;
            this.flag_ &= ~FLAG_STOP_STONE;
        }

        private void ThinkCustomer()
        {
            UserData udat = UserData.GetInstance();
            CustomerData customerData = this.GetCustomerData();
            if (this.phase_ == 0)
            {
                this.phase_ = 1;
                this.target_ = udat.ChooseShop(true);
                if (this.target_ != null && this.GoTo(this.target_.baseAddress_))
                {
                    return;
                }
                udat.heartPoint_ = AppData.ClampMin(udat.heartPoint_ - 1, 0);
                this.seb_ = SEB_SAD;
                this.wait_ = 30;
                this.phase_ = 2;
            }
            else if (this.phase_ == 1)
            {
                this.phase_ = 2;
                if (udat.tenantList_.Contains(this.target_) && this.target_.state_ != 0)
                {
                    TenantData tenantData = this.target_.GetTenantData();
                    this.target_.AddIncome(tenantData.price_);
                    AppData.GetInstance().AddMoney(tenantData.price_, UserData.RECORD_SALES);
                    customerData.heart_++;
                    if (BitUtil.Check(customerData.flag_, 8))
                    {
                        customerData.mummyFavorTenantUseNum_++;
                    }
                    udat.heartPoint_ = AppData.ClampMax(udat.heartPoint_ + 1, 1000);
                    this.seb_ = SEB_BUY;
                    this.wait_ = 60;
                }
            }
            else
            {
                Tenant entrance = udat.GetEntrance();
                this.phase_ = 3;
                if (entrance == null || this.SameAddress(entrance.baseAddress_) || !this.GoTo(entrance.baseAddress_))
                {
                    this.flag_ |= FLAG_LEAVE;
                }
            }
            if (this.phase_ == 3 && this.path_.Size() == 0)
            {
                this.flag_ |= FLAG_LEAVE;
            }
        }

        public void Draw(Graphics g)
        {
            int[] cpos = new int[2];
            Camera.ConvertGlobalToCamera(this.pos_, cpos);
            string name = this.objType_ == OBJTYPE_CLERK ? this.GetClerkData().name_ : this.GetCustomerData().name_;
            g.SetColor(this.objType_ == OBJTYPE_CLERK ? Graphics.GetColorOfRGB(0, 255, 255) : Graphics.GetColorOfRGB(255, 255, 255));
            g.DrawString(name, cpos[0] - 12, cpos[1] - 28);
        }

        public void DrawFukidashi(Graphics g)
        {
            if (this.fukidashiCnt_ > 0 && this.fukidashiId_ >= 0)
            {
                int[] cpos = new int[2];
                Camera.ConvertGlobalToCamera(this.pos_, cpos);
                AppData.GetInstance().DrawFukidashi(g, cpos[0] - 12, cpos[1] - 42, this.fukidashiId_);
            }
        }
    }
}
