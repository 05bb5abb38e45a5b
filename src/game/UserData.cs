using System;
using kairo.unity.ui;
using kairo.unity.util;
using java.lang;
using data;
using form;
using main;

namespace game
{
    public class UserData
    {
        public static int DRAWMODE_OFFSCREEN_ALL = 0;

        public static int DRAWMODE_OFFSCREEN_COPYAREA = 1;

        public static int DRAWMODE_NOT_OFFSCREEN = 2;

        public static int CLERK_TIME_STOP_GREETING = AppData.DAY_SECOND1 * 20 * 95 / 100;

        public static int[][] CAPSTONE_DATA = new int[][]{new int[]{1, 8, 16}, new int[]{2, 8, 17}, new int[]{3, 8, 18}};

        public const int RECORD_SALES = 0;

        public const int RECORD_SALARY = 1;

        public const int RECORD_BUILD = 4;

        public static int[] RECORD_MONTH_ID = new int[]{0, 1, 2, 3, 4};

        public static string[] RBWIN_TYPE_NAME = new string[]{"キャップストーン", "アイテム", "パワー", "貿易", "貿易大成功"};

        public static string[] PRANK_NAME = new string[]{"砂の山", "石塚", "小ピラミッド", "中ピラミッド", "大ピラミッド", "王のピラミッド", "伝説のピラミッド"};

        public static int[] RANK_POWER = new int[]{0, 50, 150, 400, 1000, 2500, 6000};

        public static Human dispHuman_ = new Human(Human.OBJTYPE_CLERK, 0, new int[2]);

        public static int DEBUG_DISP_ADDRESSLINE;

        public static int DEBUG_DISP_CAMERAADDRESS;

        public static int DEBUG_TRADEFINISH;

        public static int DEBUG_EFCS_WAIT_CAPSTONE;

        public static int DEBUG_EFCS_WAIT_TENANT_ADD;

        public static int DEBUG_TENANTBUILD_CUT;

        public static int DEBUG_REQUEST_OK;

        public static int DEBUG_CHECK_LOAD;

        public static int DEBUG_CRAFTCREATE_CUT;

        public static int DEBUG_RANKUP_OK;

        public static int DEBUG_CALNEED_MAX;

        public static int DEBUG_NOT_STAMP;

        public static int HUMAN_APPEAR = 1;

        public const int SNAKE_SHOP_ID = 19;

        public const int HUMAN_MAX = 20;

        public const int RBWIN_END = 100;

        public const int BTMBAR_SLIDE = 6;

        private static UserData instance_;

        private static int dispDirect_;

        public int[] dispPyramidParam_ = new int[2];

        public int cntDispBtmBar;

        public int heartPoint_ = 10;

        public int[] truckAddress_ = new int[2];

        public int truckStoneNum_;

        public int capStoneSelectId_;

        public int monthCnt_;

        public int[] tradeData_ = new int[9];

        public int[][][] records_ = JTool.MakeArray<int[][][]>(new int[]{12, 5, 2});

        public int chClerkRoomMonth_ = 3;

        public int[] businessClerkPupTimeWeek_ = new int[4];

        public int[] stamp_data_ = new int[4];

        public int[] capstoneHaveNum_ = new int[]{1, 0, 0};

        public int pyramidRank_;

        public int stamp_endCardNum_;

        public int[] tbNeedData_ = new int[TenantData.TB_VALUEMAX.Length];

        public int eventFlg_;

        public int eventFlg2_;

        public int spCharm_;

        public int spPower_;

        public int snakeShopNum_;

        public int rockBrokenNum_;

        public int stoneDeliveredNum_;

        public int[] rankUpMonth_ = new int[5];

        public bool dispBtmBar_;

        private int appearCnt_;

        private int[][] nodeEdge_;

        public java.util.Vector rbWindowList = new java.util.Vector();

        public java.util.Vector capStoneList_ = new java.util.Vector();

        public java.util.Vector tenantList_ = new java.util.Vector();

        public java.util.Vector humans_ = new java.util.Vector();

        public java.util.Vector dList_ = new java.util.Vector();

        public java.util.Vector stampRequestList_ = new java.util.Vector();

        public java.util.Vector tradeItemData_ = new java.util.Vector();

        public java.util.Vector tradeResultData_ = new java.util.Vector();

        public java.util.Vector tp_trade_ = new java.util.Vector();

        public UserData()
        {
            UserData.instance_ = this;
        }

        public static UserData GetInstance()
        {
            return UserData.instance_;
        }

        public static void SetDispPlayerData(int seb, int imgId, int animeIndex, int direct, int frame, int humanType)
        {
            dispHuman_.seb_ = seb;
            dispHuman_.objType_ = humanType;
            dispDirect_ = direct;
        }

        public static void DrawDispPlayer(Graphics g, int x, int y, int animeIndex)
        {
            string name = dispHuman_.objType_ == Human.OBJTYPE_CLERK ? dispHuman_.GetClerkData().name_ : dispHuman_.GetCustomerData().name_;
            g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
            g.DrawString(name + " " + "↑→↓←"[dispDirect_], x - 12, y - 28);
            g.DrawString(Human.SEB_NAME[dispHuman_.seb_] + animeIndex, x - 12, y - 14);
        }

        public int GetElapsedMonth()
        {
            SaveData save = AppData.GetInstance().save_;
            return save.ints[FormCommon.SINT_SELECT_YEAR] * 12 + save.ints[FormCommon.SINT_SELECT_MONTH] - 3;
        }

        public Tenant GetEntrance()
        {
            for (int i = 0; i < this.tenantList_.Size(); i++)
            {
                Tenant tenant = (Tenant)this.tenantList_.ElementAt(i);
                if (BitUtil.Check(tenant.GetTenantData().flag_, 1024) && tenant.state_ != 0)
                {
                    return tenant;
                }
            }
            return null;
        }

        public Tenant FindSiteNeedStone(Human carrier)
        {
            for (int i = 0; i < this.tenantList_.Size(); i++)
            {
                Tenant tenant = (Tenant)this.tenantList_.ElementAt(i);
                int coming = 0;
                for (int j = 0; j < this.humans_.Size(); j++)
                {
                    coming += this.humans_.ElementAt(j) != carrier && ((Human)this.humans_.ElementAt(j)).target_ == tenant ? 1 : 0;
                }
                if (tenant.state_ == 0 && tenant.stoneIn_ + coming < tenant.buildStoneNum_ && this.FindPath(carrier.address_, tenant.baseAddress_) != null)
                {
                    return tenant;
                }
            }
            return null;
        }

        public int[] FindStoneSource()
        {
            if (this.truckStoneNum_ > 0)
            {
                return this.truckAddress_;
            }
            for (int i = 0; i < this.tenantList_.Size(); i++)
            {
                Tenant tenant = (Tenant)this.tenantList_.ElementAt(i);
                if (tenant.GetTenantData().storeType_ == 5 && tenant.stone_stockNum_ > 0)
                {
                    return tenant.baseAddress_;
                }
            }
            return null;
        }

        public Tenant ChooseShop(bool customer)
        {
            int[] weights = new int[this.tenantList_.Size()];
            int sum = 0;
            for (int i = 0; i < this.tenantList_.Size(); i++)
            {
                Tenant tenant = (Tenant)this.tenantList_.ElementAt(i);
                if (tenant.GetTenantData().storeType_ == 1 && tenant.state_ != 0)
                {
                    weights[i] = customer ? Tenant.GetUserRateTenant(tenant.param_) * (tenant.saleState_ == 1 ? 2 : 1) : 1;
                    sum += weights[i];
                }
            }
            int r = sum > 0 ? GameUtil.Random(sum) : 0;
            for (int i = 0; i < weights.Length; i++)
            {
                if ((r -= weights[i]) < 0)
                {
                    return (Tenant)this.tenantList_.ElementAt(i);
                }
            }
            return null;
        }

        public int GetAppearInterval()
        {
            int need = 0;
            for (int i = 0; i < this.tbNeedData_.Length; i++)
            {
                need += this.tbNeedData_[i];
            }
            return Math.Max(60, 300 - need);
        }

        public void Update()
        {
            AppData apdat = AppData.GetInstance();
            Tenant entrance = this.GetEntrance();
            if (HUMAN_APPEAR == 1 && entrance != null && this.humans_.Size() < HUMAN_MAX && (++this.appearCnt_ >= this.GetAppearInterval() || DEBUG_CHECK_LOAD == 1))
            {
                this.appearCnt_ = 0;
                java.util.Vector appeared = new java.util.Vector();
                for (int i = 0; i < apdat.customerData_.Length; i++)
                {
                    if (apdat.customerData_[i].state_ == 2)
                    {
                        appeared.AddElement(apdat.customerData_[i]);
                    }
                }
                if (appeared.Size() > 0)
                {
                    this.humans_.AddElement(new Human(Human.OBJTYPE_CUSTOMER, ((CustomerData)appeared.ElementAt(GameUtil.Random(appeared.Size()))).id_, entrance.baseAddress_));
                }
            }
            for (int i = this.humans_.Size() - 1; i >= 0; i--)
            {
                Human human = (Human)this.humans_.ElementAt(i);
                human.Update();
                if (BitUtil.Check(human.flag_, Human.FLAG_LEAVE))
                {
                    this.humans_.RemoveElementAt(i);
                    Camera camera = Camera.GetInstance();
                    camera.subHuman_ = camera.subHuman_ == human ? null : camera.subHuman_;
                    camera.lastHuman_ = camera.lastHuman_ == human ? null : camera.lastHuman_;
                }
            }
            for (int i = this.tenantList_.Size() - 1; i >= 0; i--)
            {
                ((Tenant)this.tenantList_.ElementAt(i)).Update();
            }
        }

        public void UpdateRBWindow()
        {
            if (this.rbWindowList.Size() > 0 && ++((int[])this.rbWindowList.FirstElement())[0] > RBWIN_END)
            {
                this.rbWindowList.RemoveElementAt(0);
            }
        }

        public void RegistRBWindow(int[] windowParam)
        {
            this.rbWindowList.AddElement(windowParam);
        }

        public void SetPyramidCharmAndPPower()
        {
            int charm = this.spCharm_;
            int power = this.spPower_;
            for (int i = 0; i < this.tenantList_.Size(); i++)
            {
                Tenant tenant = (Tenant)this.tenantList_.ElementAt(i);
                if (tenant.state_ != 0 && !tenant.outTriangle_)
                {
                    charm += tenant.param_;
                }
            }
            for (int i = 0; i < this.capStoneList_.Size(); i++)
            {
                int[] capStone = (int[])this.capStoneList_.ElementAt(i);
                power += (capStone[2] + 1) * 10 * (capStone[1] + 1);
            }
            for (int i = 0; i < AppData.GetInstance().powerSpotData_.Length; i++)
            {
                power += AppData.GetInstance().powerSpotData_[i].active_ ? 50 : 0;
            }
            this.dispPyramidParam_[0] = charm;
            this.dispPyramidParam_[1] = power;
            if (this.pyramidRank_ < PRANK_NAME.Length - 1 && (power >= RANK_POWER[this.pyramidRank_ + 1] || DEBUG_RANKUP_OK == 1))
            {
                if (++this.pyramidRank_ <= this.rankUpMonth_.Length)
                {
                    this.rankUpMonth_[this.pyramidRank_ - 1] = this.GetElapsedMonth();
                }
            }
        }

        public bool ChHitCapstone(int x, int y, int[] capStone)
        {
            return x >= capStone[0] * Camera.T_W && x < (capStone[0] + capStone[2] + 1) * Camera.T_W && y >= (capStone[1] + 1) * Camera.TR_H && y < (capStone[1] + 2) * Camera.TR_H;
        }

        public int GetPyramidTopY()
        {
            AppData apdat = AppData.GetInstance();
            for (int y = apdat.mapchip_.Length - 1; y > 0; y--)
            {
                for (int x = 0; x < apdat.mapchip_[y].Length; x++)
                {
                    if (apdat.mapchip_[y][x].isExistObj_)
                    {
                        return y;
                    }
                }
            }
            return 0;
        }

        public void AddStampParam(int type, int value, object arg)
        {
            if (DEBUG_NOT_STAMP == 0)
            {
                this.stamp_data_[type] += value;
            }
        }

        public void Draw(Graphics g, int drawMode)
        {
            AppData apdat = AppData.GetInstance();
            if (drawMode == DRAWMODE_NOT_OFFSCREEN)
            {
                for (int i = 0; i < this.humans_.Size(); i++)
                {
                    apdat.AddZSortObject(1, (Human)this.humans_.ElementAt(i));
                }
                return;
            }
            int[] sun = new int[]{apdat.map_.skyIndex_ == 0 ? 120 : 200, 28};
            g.SetColor(Graphics.GetColorOfRGB(255, 200, 0));
            g.DrawString(new string[]{"☀", "夕日", "☾"}[apdat.map_.skyIndex_], sun[0], sun[1]);
            int[] cpos = new int[2];
            for (int y = 0; y < game.Map.HEIGHT; y++)
            {
                for (int x = 0; x < game.Map.WIDTH; x++)
                {
                    Mapchip mapchip = apdat.mapchip_[y][x];
                    Camera.ConvertScreenToCamera(game.Map.MAPCHIP_SPOS[y][x], cpos);
                    if (mapchip.road_ && mapchip.GetTenant() == null)
                    {
                        Tenant.DrawTenant(g, TenantData.tenantData_route, cpos[0], cpos[1] - Camera.R_H - 4, 0);
                    }
                    if (mapchip.GetStair() != null)
                    {
                        Tenant.DrawTenant(g, TenantData.tenantData_stair, cpos[0], cpos[1] - 26, mapchip.GetStair().inversion_);
                    }
                    if (mapchip.flg_build_)
                    {
                        Mapchip.Draw_buildRect(g, cpos[0], cpos[1]);
                    }
                }
            }
            for (int i = 0; i < this.tenantList_.Size(); i++)
            {
                Tenant tenant = (Tenant)this.tenantList_.ElementAt(i);
                Camera.ConvertScreenToCamera(game.Map.MAPCHIP_SPOS[tenant.baseAddress_[1]][tenant.baseAddress_[0]], cpos);
                tenant.Draw(g, cpos);
            }
            for (int i = 0; i < this.capStoneList_.Size(); i++)
            {
                int[] capStone = (int[])this.capStoneList_.ElementAt(i);
                for (int x = capStone[0]; x <= capStone[0] + capStone[2] && game.Map.IsInMap(x, capStone[1] + 1); x++)
                {
                    Camera.ConvertScreenToCamera(game.Map.MAPCHIP_SPOS[capStone[1] + 1][x], cpos);
                    g.SetColor(Graphics.GetColorOfRGB(255, 215, 0));
                    g.DrawString("△", cpos[0] + 14, cpos[1] - 20);
                }
            }
            VehicleManager.GetInstance().Draw(g);
        }

        public void TestDrawAfterZSort(Graphics g)
        {
            for (int i = 0; i < this.humans_.Size(); i++)
            {
                ((Human)this.humans_.ElementAt(i)).DrawFukidashi(g);
            }
        }

        public void DrawAfterZSort(Graphics g)
        {
            if (this.rbWindowList.Size() == 0 || ((int[])this.rbWindowList.FirstElement())[0] < 0)
            {
                return;
            }
            int[] window = (int[])this.rbWindowList.FirstElement();
            AppData apdat = AppData.GetInstance();
            string text = RBWIN_TYPE_NAME[window[1]];
            if (window[1] == 0)
            {
                text += "を手に入れた";
            }
            else if (window[1] == 1)
            {
                text += " " + apdat.itemData_[window[4]].name_;
            }
            else if (window[1] == 2)
            {
                text += " +" + window[3];
            }
            else
            {
                text += "から帰還";
            }
            g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
            g.DrawString(text, 236 - new Font().StringWidth(text), 180f);
        }

        public void Draw1SizeRect(Graphics g, int x, int y)
        {
            Mapchip.Draw_buildRect(g, x, y);
        }

        public int GetOyBtmBar(int type)
        {
            GameForm form = AppData.GetInstance().frmGame_;
            int slide = form.state_ == GameForm.STATE_MAIN || TenantData.tenantBuildMode == 5 || form.state_ == GameForm.STATE_RENEWAL ? Math.Min(this.cntDispBtmBar, BTMBAR_SLIDE) : BTMBAR_SLIDE;
            int y = 240 - (this.dispBtmBar_ ? slide * 22 / BTMBAR_SLIDE : 0);
            return type == 0 ? y : y - 22;
        }

        public void SetDispBtmBar(bool disp)
        {
            if (disp != this.dispBtmBar_)
            {
                this.dispBtmBar_ = disp;
                this.cntDispBtmBar = 0;
            }
        }

        public void CleanStopStoneClerk()
        {
            for (int i = 0; i < this.humans_.Size(); i++)
            {
                Human human = (Human)this.humans_.ElementAt(i);
                if (BitUtil.Check(human.flag_, Human.FLAG_STOP_STONE))
                {
                    human.DropStone();
                }
            }
        }

        public void RegistDParam()
        {
            AppData apdat = AppData.GetInstance();
            object[] data = new object[17];
            int clerkNum = 0;
            int digNum = 0;
            int[] skillTop = new int[ClerkData.SKILL_NAME.Length];
            for (int j = 0; j < apdat.clerkData_.Length; j++)
            {
                ClerkData clerk = apdat.clerkData_[j];
                if (clerk.state_ == 2)
                {
                    clerkNum++;
                    digNum += clerk.work_ == ClerkData.WORK_DIG ? 1 : 0;
                    for (int i = 0; i < skillTop.Length; i++)
                    {
                        skillTop[i] = Math.Max(skillTop[i], clerk.skill_[i]);
                    }
                }
            }
            int stoneNum = this.truckStoneNum_;
            for (int i = 0; i < this.tenantList_.Size(); i++)
            {
                stoneNum += ((Tenant)this.tenantList_.ElementAt(i)).stone_stockNum_;
            }
            int[] countryValues = new int[apdat.countryData_.Length];
            for (int i = 0; i < countryValues.Length; i++)
            {
                countryValues[i] = apdat.countryData_[i].countryValue_;
            }
            this.SetPyramidCharmAndPPower();
            data[0] = new JInteger(apdat.save_.ints[FormCommon.SINT_SELECT_YEAR]);
            data[1] = new JInteger((int)Math.Min(apdat.save_.lngs[FormCommon.SLNG_MONEY_0], int.MaxValue));
            data[2] = new JInteger(this.heartPoint_);
            data[3] = new JInteger(this.dispPyramidParam_[0]);
            data[4] = new JInteger(this.dispPyramidParam_[1]);
            data[5] = new JInteger(clerkNum);
            data[6] = new JInteger(this.tenantList_.Size());
            data[7] = new JInteger(this.stamp_endCardNum_);
            data[8] = new JInteger(this.stamp_data_[1] + this.stamp_data_[2]);
            data[9] = countryValues;
            data[10] = skillTop;
            data[11] = new JInteger(this.stamp_data_[3]);
            data[12] = new JInteger(this.pyramidRank_);
            data[13] = this.rankUpMonth_.Clone();
            data[14] = new JInteger(this.GetPyramidTopY() + 1);
            data[15] = new JInteger(stoneNum);
            data[16] = new int[]{digNum, this.stoneDeliveredNum_, this.rockBrokenNum_};
            this.dList_.AddElement(data);
        }

        public void RecordReset()
        {
            this.records_ = JTool.MakeArray<int[][][]>(new int[]{12, 5, 2});
        }

        public void UpdateSnakeShopNum()
        {
            this.snakeShopNum_ = 0;
            for (int i = 0; i < this.tenantList_.Size(); i++)
            {
                Tenant tenant = (Tenant)this.tenantList_.ElementAt(i);
                this.snakeShopNum_ += tenant.GetTenantData().id_ == SNAKE_SHOP_ID && tenant.state_ != 0 ? 1 : 0;
            }
            if (this.snakeShopNum_ > 0)
            {
                this.OnEventFlg(8192);
            }
        }

        public void SetContinueGameData()
        {
            AppData.GetInstance().SaveGame(false);
        }

        public string GetUserName()
        {
            return AppData.GetInstance().save_.strs[1];
        }

        public bool ChEventFlg(int flag)
        {
            return BitUtil.Check(this.eventFlg_, flag);
        }

        public void OnEventFlg(int flag)
        {
            this.eventFlg_ |= flag;
        }

        public void OnEventFlg2(int flag)
        {
            this.eventFlg2_ |= flag;
        }

        public void ChDeleteStampRequest()
        {
            for (int i = this.stampRequestList_.Size() - 1; i >= 0; i--)
            {
                if (this.GetElapsedMonth() - ((Request)this.stampRequestList_.ElementAt(i)).month_ >= Request.LIMIT_MONTH)
                {
                    this.stampRequestList_.RemoveElementAt(i);
                }
            }
        }

        public void ChCreateStampRequest(bool onlyOne)
        {
            for (int j = 0; j < AppData.GetInstance().stampRequestData_.Length; j++)
            {
                StampRequestData requestData = AppData.GetInstance().stampRequestData_[j];
                bool requested = false;
                for (int i = 0; i < this.stampRequestList_.Size(); i++)
                {
                    requested |= ((Request)this.stampRequestList_.ElementAt(i)).GetRequestData() == requestData;
                }
                if (requestData.state_ == 1 && requestData.appearMonth_ <= this.GetElapsedMonth() && !requested)
                {
                    this.stampRequestList_.AddElement(Request.CreateStampRequest(requestData));
                    if (onlyOne)
                    {
                        return;
                    }
                }
            }
        }

        public void ChCountryAppear()
        {
            AppData apdat = AppData.GetInstance();
            for (int i = 0; i < apdat.countryData_.Length; i++)
            {
                CountryData countryData = apdat.countryData_[i];
                if (countryData.state_ == 0 && countryData.appearYear_ <= apdat.save_.ints[FormCommon.SINT_SELECT_YEAR])
                {
                    countryData.ChangeState(1);
                    SubForm subForm = new SubForm(96);
                    subForm.countryData_ = countryData;
                    apdat.Push(subForm);
                    return;
                }
            }
        }

        public void ChCustomerAppear()
        {
            AppData apdat = AppData.GetInstance();
            for (int i = 0; i < apdat.customerData_.Length; i++)
            {
                CustomerData customerData = apdat.customerData_[i];
                if (customerData.state_ == 0 && !BitUtil.Check(customerData.flag_, 2) && customerData.appearYear_ <= apdat.save_.ints[FormCommon.SINT_SELECT_YEAR])
                {
                    customerData.ChangeState(2);
                    SubForm subForm = new SubForm(95);
                    subForm.customerData_ = customerData;
                    apdat.Push(subForm);
                    return;
                }
            }
        }

        public void ChCharaAppear()
        {
            AppData apdat = AppData.GetInstance();
            for (int i = 0; i < apdat.clerkData_.Length; i++)
            {
                ClerkData clerkData = apdat.clerkData_[i];
                if (clerkData.state_ == 0 && !BitUtil.Check(clerkData.flag_, 2) && clerkData.appearYear_ <= apdat.save_.ints[FormCommon.SINT_SELECT_YEAR])
                {
                    clerkData.ChangeState(2);
                    SubForm subForm = new SubForm(82);
                    subForm.value1_ = 2;
                    subForm.clerkData_ = clerkData;
                    apdat.Push(subForm);
                    return;
                }
            }
        }

        public void Update_nodeEdge()
        {
            AppData apdat = AppData.GetInstance();
            this.nodeEdge_ = new int[game.Map.HEIGHT][];
            for (int y = 0; y < game.Map.HEIGHT; y++)
            {
                this.nodeEdge_[y] = new int[game.Map.WIDTH];
                for (int x = 0; x < game.Map.WIDTH; x++)
                {
                    Mapchip mapchip = apdat.mapchip_[y][x];
                    if (!mapchip.isExistObj_)
                    {
                        continue;
                    }
                    Mapchip up = Mapchip.GetMapchip(x, y + 1);
                    Mapchip down = Mapchip.GetMapchip(x, y - 1);
                    int edge = 0;
                    edge |= Mapchip.IsExistObj(Mapchip.GetMapchip(x - 1, y)) ? 1 : 0;
                    edge |= Mapchip.IsExistObj(Mapchip.GetMapchip(x + 1, y)) ? 2 : 0;
                    edge |= Mapchip.IsExistObj(up) && (up.GetStair() != null || (UserData.IsElevator(mapchip, true) && UserData.IsElevator(up, false))) ? 4 : 0;
                    edge |= Mapchip.IsExistObj(down) && (mapchip.GetStair() != null || (UserData.IsElevator(mapchip, false) && UserData.IsElevator(down, true))) ? 8 : 0;
                    this.nodeEdge_[y][x] = edge;
                }
            }
        }

        // an open elevator chip also reaches the one above it under construction, so that a line is built from below
        private static bool IsElevator(Mapchip mapchip, bool open)
        {
            return mapchip.GetTenant() != null && (!open || mapchip.GetTenant().state_ != 0) && BitUtil.Check(mapchip.GetTenant().GetTenantData().flag_, 64);
        }

        public java.util.Vector FindPath(int[] from, int[] to)
        {
            int[][] prev = new int[game.Map.HEIGHT * game.Map.WIDTH][];
            java.util.Vector queue = new java.util.Vector();
            queue.AddElement(new int[]{from[0], from[1]});
            prev[from[1] * game.Map.WIDTH + from[0]] = from;
            int[][] steps = new int[][]{new int[]{-1, 0}, new int[]{1, 0}, new int[]{0, 1}, new int[]{0, -1}};
            for (int head = 0; head < queue.Size(); head++)
            {
                int[] node = (int[])queue.ElementAt(head);
                if (node[0] == to[0] && node[1] == to[1])
                {
                    java.util.Vector path = new java.util.Vector();
                    for (int[] p = node; p[0] != from[0] || p[1] != from[1]; p = prev[p[1] * game.Map.WIDTH + p[0]])
                    {
                        path.InsertElementAt(p, 0);
                    }
                    return path;
                }
                for (int i = 0; i < steps.Length; i++)
                {
                    int[] next = new int[]{node[0] + steps[i][0], node[1] + steps[i][1]};
                    if (BitUtil.Check(this.nodeEdge_[node[1]][node[0]], 1 << i) && prev[next[1] * game.Map.WIDTH + next[0]] == null)
                    {
                        prev[next[1] * game.Map.WIDTH + next[0]] = node;
                        queue.AddElement(next);
                    }
                }
            }
            return null;
        }

        public void Update_calNeedData()
        {
            Array.Clear(this.tbNeedData_);
            for (int i = 0; i < this.tenantList_.Size(); i++)
            {
                Tenant tenant = (Tenant)this.tenantList_.ElementAt(i);
                TenantData tenantData = tenant.GetTenantData();
                if (tenantData.storeType_ == 1 && tenant.state_ != 0)
                {
                    this.tbNeedData_[tenantData.useType_] += tenant.param_;
                }
            }
            for (int i = 0; i < this.tbNeedData_.Length; i++)
            {
                this.tbNeedData_[i] = DEBUG_CALNEED_MAX == 1 ? TenantData.TB_VALUEMAX[i] : Math.Min(this.tbNeedData_[i], TenantData.TB_VALUEMAX[i]);
            }
        }

        public void ReleaseCapStone(int[] pos, int width)
        {
            for (int i = this.capStoneList_.Size() - 1; i >= 0; i--)
            {
                int[] capStone = (int[])this.capStoneList_.ElementAt(i);
                if (capStone[1] < pos[1] && capStone[0] <= pos[0] + width && pos[0] <= capStone[0] + capStone[2])
                {
                    this.capStoneList_.RemoveElementAt(i);
                    this.capstoneHaveNum_[capStone[3]]++;
                    Tenant.SetCapStoneBonus(false, capStone);
                }
            }
        }

        public void RegistCapStone(int[] pos, int width, int capStoneId)
        {
            this.capStoneList_.AddElement(new int[]{pos[0], pos[1], width, capStoneId});
            this.capstoneHaveNum_[capStoneId]--;
        }

        public void AddSpPyramidParam(int charm, int pPower)
        {
            this.spCharm_ += charm;
            this.spPower_ += pPower;
            this.SetPyramidCharmAndPPower();
        }
    }
}
