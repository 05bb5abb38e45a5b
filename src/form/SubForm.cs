using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using data;
using game;
using main;

namespace form
{
    public class SubForm : MyFormBase
    {
        public static int[] INFORM_SPACE_ANIME = new int[]{0, 12, 24};

        public static int[] ITEMGETTYPE_VALUE = new int[]{100, 1, 1, 1, 10, 1, 1, 1, 1};

        public static string[] ITEMGETTYPE_NAME = new string[]{"お金", "アイテム", "施設", "従業員", "ハート", "付加要素", "国", "乗り物", "タブレット"};

        public static string[] FULLMOON_MODE_NAME = new string[]{"満月", "月食", "流れ星"};

        public const int FORM_ID = 0;

        public const int TYPE_TALK = 0;

        public const int TYPE_WAIT = -1;

        public const int TYPE_NEWS = -2;

        public const int TYPE_MENU = 2;

        public const int INPUT_WAIT = 5;

        public const int LINE_W = 204;

        public const int CHOICE_NUM = 10;

        public static string[] MENU_NAME = new string[]{"建設", "撤去", "移動", "セール", "リニューアル"};

        public int formType_;

        public int dialogId_;

        public int result_;

        public int value1_;

        public int value2_;

        public int charaInfoChase;

        public bool isFromMainWindow_;

        public int humanCharaType_;

        public int humanCharaIndex_;

        public int getObjType_;

        public int getObjFromDataId_;

        public int getObjValue_;

        public game.Human human_;

        public game.Tenant tenant_;

        public game.Mapchip mapchip_;

        public game.Request request_;

        public data.TenantData tenantData_;

        public data.ClerkData clerkData_;

        public data.CustomerData customerData_;

        public data.CountryData countryData_;

        public data.ItemData itemData_;

        public data.BusinessData businessData_;

        public data.StampRequestData stampRequestData_;

        public string text_;

        private int cnt_;

        private int cursor_;

        private int page_;

        private java.util.Vector buildList_ = new java.util.Vector();

        public SubForm(int formType) : base(FORM_ID)
        {
            this.formType_ = formType;
        }

        public SubForm(int formType, int arg1, int arg2) : this(formType)
        {
            this.value1_ = arg1;
            this.value2_ = arg2;
        }

        public static SubForm MakeWait(int wait)
        {
            SubForm subForm = new SubForm(TYPE_WAIT);
            subForm.value1_ = wait;
            return subForm;
        }

        public static SubForm MakeTalkForm(int charaId, string message, string name)
        {
            SubForm subForm = new SubForm(TYPE_TALK);
            subForm.text_ = message;
            subForm.value1_ = charaId;
            return subForm;
        }

        public static SubForm MakeNews(int newsId, object arg)
        {
            SubForm subForm = new SubForm(TYPE_NEWS);
            subForm.value1_ = newsId;
            subForm.text_ = AppData.GetInstance().newsTitles_[newsId];
            return subForm;
        }

        public static bool QueueTalk(FormBase form)
        {
            SubForm top = FormManager.GetInstance().GetTopForm() as SubForm;
            if (form is SubForm subForm && subForm.formType_ == TYPE_TALK && top != null && top.formType_ == TYPE_TALK)
            {
                AppData.GetInstance().talkQueue_.AddElement(form);
                return true;
            }
            return false;
        }

        public static int GetBuildInfoEva2(int mode, bool b1, bool b2, bool b3, object arg, data.TenantData tenantData)
        {
            return tenantData.buildStoneNumMin_;
        }

        public static void Draw_icon(Graphics g, int x, int y, int iconType, int iconId)
        {
            AppData.GetInstance().resCom_.DrawSeb(g, x, y, iconType, iconId);
        }

        public static void Draw_charaBackRect(Graphics g, int x, int y, int w, int h, int type)
        {
            g.DrawRect(x, y, w, h);
        }

        public override bool Init()
        {
            this.cnt_ = 0;
            this.cursor_ = 0;
            this.page_ = 0;
            this.result_ = -1;
            this.SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[FormCommon.LABEL_CANCEL], null, null);
            if (this.formType_ == 13)
            {
                UserData.GetInstance().SetPyramidCharmAndPPower();
            }
            return true;
        }

        private string[] GetChoices()
        {
            switch (this.formType_)
            {
                case TYPE_MENU:
                    string[] names = this.page_ == 0 ? MENU_NAME : new string[this.buildList_.Size()];
                    for (int i = 0; this.page_ != 0 && i < names.Length; i++)
                    {
                        int[] item = (int[])this.buildList_.ElementAt(i);
                        names[i] = this.apdat_.tenantData_[item[0]].name_ + (item[1] == 13 ? " 幅" + (UserData.CAPSTONE_DATA[item[2]][0] + 1) + " x" + UserData.GetInstance().capstoneHaveNum_[item[2]] : "");
                    }
                    return names;
                case 22:
                    return new string[]{"施設", "階段"};
                case 24:
                case 25:
                    return this.charaInfoChase == 1 ? new string[]{"追いかける"} : null;
                case 23:
                case 68:
                    return new string[]{"はい", "いいえ"};
            }
            return null;
        }

        public override bool Update()
        {
            this.cnt_++;
            if (this.formType_ == TYPE_WAIT)
            {
                return this.cnt_ < this.value1_ || this.Close();
            }
            if (this.cnt_ < INPUT_WAIT)
            {
                return true;
            }
            string[] choices = this.GetChoices();
            if (choices != null && choices.Length > 0)
            {
                if (this.canvas_.CheckKeyRepeat(MyCanvas.VK_UP))
                {
                    this.cursor_ = (this.cursor_ - 1 + choices.Length) % choices.Length;
                }
                if (this.canvas_.CheckKeyRepeat(MyCanvas.VK_DOWN))
                {
                    this.cursor_ = (this.cursor_ + 1) % choices.Length;
                }
            }
            if (this.apdat_.IsPushSoftLabel(FormCommon.LABEL_CANCEL))
            {
                this.result_ = -1;
                return this.Close();
            }
            if (this.canvas_.CheckKeyPulse(MyCanvas.VK_CENTER))
            {
                this.result_ = this.cursor_;
                if (this.formType_ == TYPE_MENU)
                {
                    return this.SelectMenu();
                }
                if (this.formType_ == 68 && this.cursor_ == 0)
                {
                    this.Renew();
                }
                else if (this.formType_ == 23 && this.cursor_ == 0)
                {
                    this.DestructCapStone();
                }
                else if (this.charaInfoChase == 1)
                {
                    this.Close();
                    this.apdat_.frmGame_.ChangeState(GameForm.STATE_CHASE_CHARA);
                    return true;
                }
                return this.Close();
            }
            return true;
        }

        private bool Close()
        {
            this.Pop();
            java.util.Vector queue = this.apdat_.talkQueue_;
            if (this.formType_ == TYPE_TALK && queue.Size() > 0)
            {
                FormBase next = (FormBase)queue.FirstElement();
                queue.RemoveElementAt(0);
                this.formMan_.Push(next);
            }
            return true;
        }

        private bool SelectMenu()
        {
            GameForm game = this.apdat_.frmGame_;
            if (this.page_ == 0 && this.cursor_ == 0)
            {
                this.buildList_.RemoveAllElements();
                for (int j = 0; j < this.apdat_.tenantData_.Length; j++)
                {
                    TenantData tenantData = this.apdat_.tenantData_[j];
                    if (tenantData.state_ != 2)
                    {
                        continue;
                    }
                    if (tenantData == TenantData.tenantData_capStone)
                    {
                        for (int i = 0; i < UserData.CAPSTONE_DATA.Length; i++)
                        {
                            if (UserData.GetInstance().capstoneHaveNum_[i] > 0)
                            {
                                this.buildList_.AddElement(new int[]{tenantData.id_, 13, i});
                            }
                        }
                    }
                    else
                    {
                        this.buildList_.AddElement(new int[]{tenantData.id_, tenantData == TenantData.tenantData_route ? 1 : (BitUtil.Check(tenantData.flag_, 64) ? 3 : 0), 0});
                    }
                }
                this.page_ = 1;
                this.cursor_ = 0;
                return true;
            }
            this.Close();
            if (this.page_ == 1)
            {
                int[] item = (int[])this.buildList_.ElementAt(this.cursor_);
                TenantData.tenantBuildId = item[0];
                TenantData.tenantBuildInversion = 0;
                UserData.GetInstance().capStoneSelectId_ = item[2];
                TenantData.ChangeTBMode(item[1]);
                game.ChangeState(GameForm.STATE_BUILD);
                game.SetBuildTenantRect(this.apdat_.tenantData_[item[0]]);
            }
            else if (this.cursor_ <= 2)
            {
                TenantData.tenantBuildId = TenantData.tenantData_route.id_;
                TenantData.ChangeTBMode(this.cursor_ == 1 ? 5 : 9);
                game.ChangeState(GameForm.STATE_BUILD);
            }
            else
            {
                int state = this.cursor_ == 3 ? GameForm.STATE_SALE : GameForm.STATE_RENEWAL;
                TenantData.ChangeTBMode(state);
                game.ChangeState(state);
            }
            return true;
        }

        private void Renew()
        {
            int cost = TenantData.GetBuildCost(this.tenantData_);
            if (!this.apdat_.ChPayMoney(cost))
            {
                this.result_ = 1;
                this.apdat_.ExecEvent(11, null, null);
                return;
            }
            this.apdat_.SubMoney(cost, UserData.RECORD_BUILD);
            this.tenant_.SetAddTenantParam(this.tenant_.addParam_ + Tenant.RENEWAL_PARAM, null);
            this.tenant_.UpdateTenantParam();
        }

        private void DestructCapStone()
        {
            UserData udat = UserData.GetInstance();
            if (this.value1_ >= udat.capStoneList_.Size())
            {
                return;
            }
            int[] capStone = (int[])udat.capStoneList_.ElementAt(this.value1_);
            udat.capStoneList_.RemoveElementAt(this.value1_);
            udat.capstoneHaveNum_[capStone[3]]++;
            Tenant.SetCapStoneBonus(false, capStone);
            Tenant.Update_outTriangle();
            this.apdat_.frmGame_.SetAllDraw();
        }

        private string GetTitle()
        {
            switch (this.formType_)
            {
                case TYPE_MENU: return "メニュー";
                case 13: return "ピラミッド情報";
                case 16: return "エンディング";
                case 22: return "どちらを撤去しますか";
                case 23: return "キャップストーンを撤去しますか";
                case 24: return "お客情報";
                case 25: return "従業員情報";
                case 34: return "従業員トレーニング " + ClerkData.SKILL_NAME[this.value1_];
                case 35: return "スタンプ";
                case 37: return "カード";
                case 39: return "スタンプ確認";
                case 40: return "スタンプ";
                case 43: return "依頼書";
                case 48: return this.value1_ == 0 ? "経営ツアー 行き" : "経営ツアー 帰り";
                case 53: return "らくだ";
                case 54: return "貿易から帰ってきました";
                case 56: return "貿易 国パラメータUP";
                case 57: return "貿易 " + CountryData.TSS_NAME[this.value1_] + "景品";
                case 58: return "貿易 従業員能力UP";
                case 63: return "施設情報";
                case 64: return "案内所";
                case 67: return "施設建設";
                case 68: return "リニューアルしますか";
                case 69: return "建築スタート";
                case 70: return "施設完成";
                case 71: return "専門フロア辞典";
                case 76: return "お客一覧";
                case 80: return "ピラミッド協会";
                case 82: return "新しい従業員";
                case 83: return "獲得";
                case 84: return "発明";
                case 85: return "タブレット";
                case 87: return VehicleManager.VEHICLE_NAME[this.value1_] + "を手に入れた";
                case 90: return FULLMOON_MODE_NAME[this.value1_];
                case 91: return "ピラミッドコンテスト";
                case 93: return "ピラミッド協会加盟";
                case 94: return "お客出現";
                case 95: return "お客初来店";
                case 96: return "国交成立";
                case 97: return "ハート累積";
                case 99: return "ミイラが従業員に";
                case 101: return "UFO";
                case 102: return "UFO墜落";
            }
            return null;
        }

        private java.util.Vector GetLines()
        {
            java.util.Vector lines = new java.util.Vector();
            if (this.humanCharaType_ == 1)
            {
                lines.AddElement(this.apdat_.clerkData_[this.humanCharaIndex_].name_ + "：");
            }
            if (this.text_ != null)
            {
                string[] texts = this.text_.Replace("<br>", "\n").Split('\n');
                for (int i = 0; i < texts.Length; i++)
                {
                    lines.AddElement(texts[i]);
                }
            }
            if (this.formType_ == 13)
            {
                UserData udat = UserData.GetInstance();
                lines.AddElement("魅力 " + udat.dispPyramidParam_[0] + "  パワー " + udat.dispPyramidParam_[1]);
                lines.AddElement("ハート " + udat.heartPoint_ + "  " + UserData.PRANK_NAME[udat.pyramidRank_]);
            }
            if (this.clerkData_ != null)
            {
                lines.AddElement(this.clerkData_.name_ + "  方針 " + ClerkData.POLICY_NAME[this.clerkData_.policy_]);
            }
            if (this.customerData_ != null)
            {
                lines.AddElement(this.customerData_.name_ + "  ハート " + this.customerData_.heart_);
            }
            if (this.countryData_ != null)
            {
                lines.AddElement(this.countryData_.name_);
            }
            if (this.tenantData_ != null)
            {
                lines.AddElement(this.tenantData_.name_ + (this.formType_ == 68 ? "  費用 " + AppData.CommaSeparate(TenantData.GetBuildCost(this.tenantData_)) : ""));
            }
            if (this.tenant_ != null && this.formType_ != 68)
            {
                lines.AddElement("年間利益 " + AppData.CommaSeparate(this.tenant_.GetRecordIncome()) + "  魅力 " + this.tenant_.param_);
            }
            if (this.itemData_ != null)
            {
                lines.AddElement(this.itemData_.name_);
            }
            if (this.businessData_ != null)
            {
                lines.AddElement(this.businessData_.name_);
            }
            if (this.stampRequestData_ != null)
            {
                lines.AddElement(this.stampRequestData_.name_ + (this.request_ != null ? "  スタンプ " + this.request_.stampNum_ : ""));
            }
            if (this.formType_ == 54)
            {
                UserData udat = UserData.GetInstance();
                lines.AddElement(this.apdat_.countryData_[udat.tradeData_[2]].name_ + "  " + this.apdat_.clerkData_[udat.tradeData_[5]].name_);
                for (int i = 0; i < udat.tradeItemData_.Size(); i++)
                {
                    lines.AddElement(this.apdat_.itemData_[((java.lang.JInteger)udat.tradeItemData_.ElementAt(i)).IntValue()].name_ + "  " + ((int[])udat.tradeResultData_.ElementAt(i))[2]);
                }
            }
            if (this.formType_ == 101)
            {
                lines.AddElement(this.apdat_.itemData_[this.value1_].name_);
            }
            if (this.formType_ == 83 || this.formType_ == 84 || this.formType_ == 85)
            {
                lines.AddElement(ITEMGETTYPE_NAME[this.getObjType_] + " x" + this.getObjValue_);
            }
            return lines;
        }

        public override void Draw(Graphics g)
        {
            if (this.formType_ == TYPE_WAIT)
            {
                return;
            }
            Font font = g.GetFont(null);
            int y = this.formType_ == TYPE_TALK ? 150 : (this.value2_ > 0 ? this.value2_ : 40);
            g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
            g.FillRect(10f, y, 220f, 224 - y);
            g.SetColor(Graphics.GetColorOfRGB(255, 215, 0));
            g.DrawString(this.GetTitle(), 16f, y + 4);
            g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
            int lineY = y + (this.GetTitle() != null ? 20 : 4);
            java.util.Vector lines = this.GetLines();
            for (int i = 0; i < lines.Size(); i++)
            {
                string rest = (string)lines.ElementAt(i);
                while (rest.Length > 0)
                {
                    int n = rest.Length;
                    while (n > 1 && font.StringWidth(rest.Substring(0, n)) > LINE_W)
                    {
                        n--;
                    }
                    g.DrawString(rest.Substring(0, n), 16f, lineY);
                    rest = rest.Substring(n);
                    lineY += 14;
                }
            }
            string[] choices = this.GetChoices();
            int first = System.Math.Max(0, this.cursor_ - CHOICE_NUM + 1);
            for (int i = first; choices != null && i < choices.Length && i < first + CHOICE_NUM; i++)
            {
                g.DrawString((i == this.cursor_ ? "▶" : "  ") + choices[i], 16f, lineY + (i - first) * 14);
            }
        }
    }
}
