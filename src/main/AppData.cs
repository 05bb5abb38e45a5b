using System;
using System.IO;
using kairo.unity.form;
using kairo.unity.resource;
using kairo.unity.ui;
using kairo.unity.util;
using data;
using form;
using game;

namespace main
{
    public class AppData
    {
        public static string[] softLabels_ = AppData.MakeSoftLabels();

        public static string[][] SOUND_FILENAME = new string[][]
        {
            new string[]{"bgm_main", "bgm_title", "bgm_event", "bgm_ending", "bgm_fullmoon"},
            new string[]{"se_decide", "se_cancel", "se_cursor", "se_money", "se_stone", "se_truck", "se_door", "se_sale", "se_event", "se_heart", "se_destruct", "se_capstone", "se_open", "se_window", "se_popup", "se_build"}
        };

        public static int FRAME_TIME1 = 30;

        public static int DAY_SECOND1 = 72;

        public const int EVENT_FLAG_SLOT = 32;

        public const int POPUP_TIME = 90;

        private static AppData instance_;

        public SaveData save_;

        public SaveData sysSave_;

        public int offSeason_;

        public int offYear_;

        public int offMonth_;

        public int offWeek_;

        public int offHour_;

        public int offSec_;

        public long offMoney_;

        public game.Camera camera;

        public game.Map map_;

        public game.Mapchip[][] mapchip_;

        public form.GameForm frmGame_;

        public kairo.unity.form.FormBase frmTitle_;

        public java.util.Vector delayEvents_ = new java.util.Vector();

        public java.util.Vector talkQueue_ = new java.util.Vector();

        public data.EventData[] eventData_;

        public data.TenantData[] tenantData_;

        public data.ClerkData[] clerkData_;

        public data.CustomerData[] customerData_;

        public data.CountryData[] countryData_;

        public data.ItemData[] itemData_;

        public data.BusinessData[] businessData_;

        public data.PowerSpotData[] powerSpotData_;

        public data.StampRequestData[] stampRequestData_;

        public data.StampPrizeData[] stampPrizeData_;

        public string[] newsTitles_;

        public Resource resCom_ = new Resource(260, 100, null);

        public Resource resComT_ = new Resource(32, 16, null);

        public Resource resHuman_ = new Resource(40, 40, null);

        public Resource resTest_ = new Resource(300, 0, null);

        public Resource resSound_;

        private java.util.Vector popups_ = new java.util.Vector();

        private java.util.Vector effects_ = new java.util.Vector();

        private java.util.Vector zsort_ = new java.util.Vector();

        public AppData()
        {
            AppData.instance_ = this;
            Sound[] sounds = new Sound[SOUND_FILENAME[0].Length + SOUND_FILENAME[1].Length];
            for (int i = 0, n = 0; i < SOUND_FILENAME.Length; i++)
            {
                for (int j = 0; j < SOUND_FILENAME[i].Length; j++)
                {
                    sounds[n++] = new Sound(SOUND_FILENAME[i][j], i);
                }
            }
            this.resSound_ = new Resource(0, 0, sounds);
            this.save_ = new SaveData(64, 4, 4);
            this.sysSave_ = new SaveData(16, 1, 1);
            this.sysSave_.ints[FormCommon.SSINT_BGM_VOLUME] = 3;
            this.sysSave_.ints[FormCommon.SSINT_SE_VOLUME] = 3;
            this.tenantData_ = (TenantData[])AppData.Load("tenants", typeof(TenantData));
            this.clerkData_ = (ClerkData[])AppData.Load("clerks", typeof(ClerkData));
            this.customerData_ = (CustomerData[])AppData.Load("customers", typeof(CustomerData));
            this.countryData_ = (CountryData[])AppData.Load("countries", typeof(CountryData));
            this.itemData_ = (ItemData[])AppData.Load("items", typeof(ItemData));
            this.businessData_ = (BusinessData[])AppData.Load("business", typeof(BusinessData));
            this.powerSpotData_ = (PowerSpotData[])AppData.Load("powerspots", typeof(PowerSpotData));
            this.stampRequestData_ = (StampRequestData[])AppData.Load("requests", typeof(StampRequestData));
            this.stampPrizeData_ = (StampPrizeData[])AppData.Load("prizes", typeof(StampPrizeData));
            this.newsTitles_ = (string[])AppData.Load("news", typeof(string));
            this.eventData_ = (EventData[])AppData.Load("events", typeof(EventData));
            int oreNum = 0;
            for (int i = 0; i < this.itemData_.Length; i++)
            {
                oreNum += this.itemData_[i].ore_ ? 1 : 0;
            }
            ItemData.ORE_DATAS = new ItemData[oreNum];
            for (int i = 0, j = 0; i < this.itemData_.Length; i++)
            {
                if (this.itemData_[i].ore_)
                {
                    ItemData.ORE_DATAS[j++] = this.itemData_[i];
                }
            }
            TenantData.SetBaseData(this.tenantData_);
            this.camera = new game.Camera();
            this.map_ = new game.Map();
            this.mapchip_ = new game.Mapchip[game.Map.HEIGHT][];
            for (int y = 0; y < game.Map.HEIGHT; y++)
            {
                this.mapchip_[y] = new game.Mapchip[game.Map.WIDTH];
                for (int x = 0; x < game.Map.WIDTH; x++)
                {
                    this.mapchip_[y][x] = new game.Mapchip(x, y);
                }
            }
            new VehicleManager();
            new UserData();
            this.frmGame_ = new form.GameForm();
            this.frmTitle_ = new TitleForm();
            this.NewGame();
        }

        private void NewGame()
        {
            UserData udat = UserData.GetInstance();
            this.save_.ints[1] = 0;
            this.save_.ints[2] = 3;
            this.save_.lngs[FormCommon.SLNG_MONEY_0] = 3000;
            this.save_.strs[0] = "ピラミッド建設団";
            this.save_.strs[1] = "ファラオ";
            for (int x = 6; x < game.Map.WIDTH; x++)
            {
                this.mapchip_[0][x].SetRoad(true);
            }
            TenantData.Build(new int[]{10, 0}, TenantData.GetDataByFlag(1024).id_, 0, false, false);
            TenantData.Build(new int[]{11, 0}, 10, 0, false, false);
            for (int i = 0; i < this.clerkData_.Length; i++)
            {
                if (this.clerkData_[i].state_ == 2)
                {
                    this.clerkData_[i].SpawnHuman();
                }
            }
            udat.truckAddress_ = new int[]{game.Map.WIDTH - 1, 0};
            udat.truckStoneNum_ = VehicleManager.TRUCK_STONE_NUM;
            game.Tenant.Update_outTriangle();
            udat.Update_nodeEdge();
            udat.Update_calNeedData();
            this.frmGame_.SetCameraPosition(12 * game.Camera.T_W + game.Camera.T_W / 2, 80);
            this.frmGame_.SetCursorPosition(12 * game.Camera.T_W + game.Camera.T_W / 2, game.Camera.TR_H / 2);
        }

        public static AppData GetInstance()
        {
            return AppData.instance_;
        }

        private static string[] MakeSoftLabels()
        {
            string[] labels = new string[39];
            labels[0] = string.Empty;
            labels[3] = "戻る";
            labels[7] = "情報";
            labels[8] = "メニュー";
            labels[38] = "反転";
            return labels;
        }

        // Reads res/<name>.tsv: each row that is neither blank nor a comment makes one object of the type from its
        // columns (a string table keeps each row's second column).
        public static Array Load(string name, Type type)
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "res", name + ".tsv"));
            java.util.Vector rows = new java.util.Vector();
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Length > 0 && lines[i][0] != '#')
                {
                    rows.AddElement(lines[i].Split('\t'));
                }
            }
            Array result = Array.CreateInstance(type, rows.Size());
            for (int i = 0; i < rows.Size(); i++)
            {
                result.SetValue(type == typeof(string) ? ((string[])rows.ElementAt(i))[1] : Activator.CreateInstance(type, new object[]{rows.ElementAt(i)}), i);
            }
            return result;
        }

        public static int Clamp(int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        public static int ClampMin(int value, int min)
        {
            return Math.Max(value, min);
        }

        public static long ClampMin(long value, long min)
        {
            return Math.Max(value, min);
        }

        public static int ClampMax(int value, int max)
        {
            return Math.Min(value, max);
        }

        public static long ClampMax(long value, long max)
        {
            return Math.Min(value, max);
        }

        public static string CommaSeparate(long value)
        {
            return value.ToString("#,0");
        }

        public static void DrawRect3(Graphics g, float x, float y, int w, int h)
        {
            g.DrawRect(x, y, w, h);
        }

        public bool Push(FormBase form)
        {
            return SubForm.QueueTalk(form) || FormManager.GetInstance().Push(form);
        }

        public void PlayBgm(int id)
        {
            SoundPlayer.GetInstance().Play(this.resSound_.sound[id]);
        }

        public void PlaySe(int id)
        {
            SoundPlayer.GetInstance().Play(this.resSound_.sound[id]);
        }

        public void SaveGame(bool flag)
        {
            string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
            File.WriteAllText(Path.Combine(string.IsNullOrEmpty(dir) ? "." : dir, "pyramid.sav"), this.save_.Serialize("save") + this.sysSave_.Serialize("sys"));
        }

        public void AddMoney(int money, int type)
        {
            this.save_.lngs[FormCommon.SLNG_MONEY_0] += money;
            UserData.GetInstance().records_[this.save_.ints[FormCommon.SINT_SELECT_MONTH]][type][0] += money;
        }

        public void SubMoney(int money, int type)
        {
            this.save_.lngs[FormCommon.SLNG_MONEY_0] -= money;
            UserData.GetInstance().records_[this.save_.ints[FormCommon.SINT_SELECT_MONTH]][type][1] += money;
        }

        public bool ChPayMoney(int money)
        {
            return money <= this.save_.lngs[FormCommon.SLNG_MONEY_0];
        }

        public EventData GetEventData(int eventId)
        {
            for (int i = 0; i < this.eventData_.Length; i++)
            {
                if (this.eventData_[i] != null && this.eventData_[i].id_ == eventId)
                {
                    return this.eventData_[i];
                }
            }
            return null;
        }

        public SubForm ExecEvent(int eventId, string str, int[] args)
        {
            EventData eventData = this.GetEventData(eventId);
            if (eventData == null)
            {
                Log.Info("event " + eventId + " is not in the table", null);
                return null;
            }
            this.save_.ints[EVENT_FLAG_SLOT + eventId / 32] |= 1 << eventId % 32;
            return this.RunScript(eventData, str, args, 0);
        }

        public bool CheckAlreadyEvent(int eventId)
        {
            return BitUtil.Check(this.save_.ints[EVENT_FLAG_SLOT + eventId / 32], 1 << eventId % 32);
        }

        public bool CheckTermScript(object script)
        {
            if (script == null)
            {
                return false;
            }
            string[] terms = ((string)script).Split('&');
            for (int i = 0; i < terms.Length; i++)
            {
                bool atLeast = terms[i].Contains(">=");
                string[] parts = terms[i].Split(atLeast ? ">=" : "==");
                long value = this.GetTermValue(parts[0]);
                long limit = long.Parse(parts[1]);
                if (atLeast ? value < limit : value != limit)
                {
                    return false;
                }
            }
            return true;
        }

        private long GetTermValue(string name)
        {
            switch (name)
            {
                case "week":
                    return this.save_.ints[FormCommon.SINT_SELECT_WEEK];
                case "money":
                    return this.save_.lngs[FormCommon.SLNG_MONEY_0];
                case "tenants":
                    return UserData.GetInstance().tenantList_.Size();
            }
            throw new ArgumentException("unknown term " + name);
        }

        public object GetDelayScript(int delayId)
        {
            return this.GetEventData(delayId);
        }

        public void ExecuteScript(object script, bool flag, string args, int[] argi, int line)
        {
            this.RunScript((EventData)script, args, argi, line);
        }

        private SubForm RunScript(EventData eventData, string args, int[] argi, int line)
        {
            SubForm first = null;
            string[] values = args == null ? new string[0] : args.Split('\t');
            for (int i = line; i < eventData.script_.Length; i++)
            {
                string text = eventData.script_[i];
                if (text.StartsWith("wait "))
                {
                    DelayEvent delayEvent = new DelayEvent();
                    delayEvent.wait_ = int.Parse(text.Substring(5));
                    delayEvent.rideChara_ = this.save_.ints[9];
                    delayEvent.delayId_ = eventData.id_;
                    delayEvent.args_ = args;
                    delayEvent.argi_ = argi;
                    delayEvent.line_ = i + 1;
                    this.delayEvents_.AddElement(delayEvent);
                    break;
                }
                for (int j = 0; j < values.Length; j++)
                {
                    text = text.Replace("<" + j + ">", values[j]);
                }
                SubForm talk = SubForm.MakeTalkForm(-1, text, null);
                this.Push(talk);
                if (first == null)
                {
                    first = talk;
                }
            }
            return first;
        }

        public bool IsPushSoftLabel(int index)
        {
            MyFormBase top = FormManager.GetInstance().GetTopForm() as MyFormBase;
            if (top == null || string.IsNullOrEmpty(softLabels_[index]))
            {
                return false;
            }
            MyCanvas canvas = top.canvas_;
            bool pushed = (canvas.CheckKeyPulse(MyCanvas.VK_SOFT1) && top.softLabel_[0] == softLabels_[index]) || (canvas.CheckKeyPulse(MyCanvas.VK_SOFT2) && top.softLabel_[1] == softLabels_[index]);
            if (pushed)
            {
                // one press acts once: a label changed by it (cancel -> メニュー) must not take the same press
                canvas.DecideKeyState();
            }
            return pushed;
        }

        public void UpdateEffect()
        {
            for (int i = this.effects_.Size() - 1; i >= 0; i--)
            {
                int[] effect = (int[])this.effects_.ElementAt(i);
                if (++effect[3] >= 40)
                {
                    this.effects_.RemoveElementAt(i);
                }
            }
        }

        public void DrawEffect(Graphics g)
        {
            int[] cpos = new int[2];
            for (int i = 0; i < this.effects_.Size(); i++)
            {
                int[] effect = (int[])this.effects_.ElementAt(i);
                game.Camera.ConvertScreenToCamera(new int[]{effect[1], effect[2]}, cpos);
                int rise = effect[4] == 1 ? Math.Min(effect[3], 10) : 0;
                g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
                g.DrawString(effect[0] == 27 ? "SALE!" : "☆", cpos[0] - 8, cpos[1] - rise);
            }
        }

        public void AddEffectVStop(int effectId, int x, int y, int a, int b)
        {
            this.effects_.AddElement(new int[]{effectId, x, y, 0, 1});
        }

        public void AddEffectAnime(int effectId, int x, int y, int a, int b)
        {
            this.effects_.AddElement(new int[]{effectId, x, y, 0, 0});
        }

        public void UpdatePopupMessage()
        {
            if (this.popups_.Size() > 0)
            {
                object[] popup = (object[])this.popups_.FirstElement();
                popup[1] = (int)popup[1] + 1;
                if ((int)popup[1] >= POPUP_TIME)
                {
                    this.popups_.RemoveElementAt(0);
                }
            }
        }

        public void AddPopupMessage(int type, string str)
        {
            if (str == null)
            {
                str = type == 27 ? "ヘビの季節がやってきました" : "従業員部屋が足りません";
            }
            this.popups_.AddElement(new object[]{str, 0, type == 3 ? Graphics.GetColorOfRGB(255, 0, 0) : Graphics.GetColorOfRGB(255, 255, 255)});
        }

        public void DrawPopupMessage(Graphics g, int y)
        {
            if (this.popups_.Size() > 0)
            {
                object[] popup = (object[])this.popups_.FirstElement();
                g.SetColor((int)popup[2]);
                g.DrawString((string)popup[0], 120 - new Font().StringWidth((string)popup[0]) / 2, y - 14);
            }
        }

        public void Draw_helpMessage(Graphics g, string message, int y)
        {
            g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
            g.DrawString(message, 4f, y - 14);
        }

        public void ClearZSortObjects()
        {
            this.zsort_.RemoveAllElements();
        }

        public void ClearZSortObjects(int layer)
        {
            for (int i = this.zsort_.Size() - 1; i >= 0; i--)
            {
                if (((int)((object[])this.zsort_.ElementAt(i))[0] & layer) != 0)
                {
                    this.zsort_.RemoveElementAt(i);
                }
            }
        }

        public void AddZSortObject(int layer, Human human)
        {
            this.zsort_.AddElement(new object[]{layer, human});
        }

        public void Zsort(int layer)
        {
            for (int i = 1; i < this.zsort_.Size(); i++)
            {
                object[] obj = (object[])this.zsort_.ElementAt(i);
                int j = i;
                while (j > 0 && ((Human)((object[])this.zsort_.ElementAt(j - 1))[1]).pos_.y_ < ((Human)obj[1]).pos_.y_)
                {
                    j--;
                }
                this.zsort_.RemoveElementAt(i);
                this.zsort_.InsertElementAt(obj, j);
            }
        }

        public void DrawZSortObjects(Graphics g, uint layerMask)
        {
            for (int i = 0; i < this.zsort_.Size(); i++)
            {
                object[] obj = (object[])this.zsort_.ElementAt(i);
                if (((int)obj[0] & layerMask) != 0)
                {
                    ((Human)obj[1]).Draw(g);
                }
            }
        }

        public void DrawNumImage(Graphics g, int sebId, string prefix, long value, string suffix, int x, int y, int anchor)
        {
            g.DrawString(prefix + value + suffix, x, y);
        }

        public void DrawNumImage(Graphics g, int sebId, string prefix, long value, string suffix, int x, int y, int anchor, int digits)
        {
            this.DrawNumImage(g, sebId, prefix, value, suffix, x, y, anchor);
        }

        public void DrawNumImage(Graphics g, int sebId, long value, int x, int y, int anchor, int digits)
        {
            this.DrawNumImage(g, sebId, string.Empty, value, string.Empty, x, y, anchor);
        }

        public void DrawSeb(Graphics g, int x, int y, Seb seb, Image image, int frame)
        {
            seb.DrawFrame(g, x, y, new Image[]{image}, frame, 0);
        }

        public void DrawSebScale(Graphics g, int x, int y, Seb seb, int frame, int w, int h, int scaleX, int scaleY)
        {
            seb.DrawFrame(g, x, y, this.resCom_.img, frame, 0);
        }

        public void DrawMoney(Graphics g, int x, int y, int money, int sebId, int digits)
        {
            string text = AppData.CommaSeparate(money);
            g.SetColor(sebId == 36 ? Graphics.GetColorOfRGB(255, 0, 0) : Graphics.GetColorOfRGB(255, 255, 255));
            g.DrawString(text, x - new Font().StringWidth(text), y);
        }

        public void Draw_minusMoney(Graphics g, int x, int y, int money, int sebId)
        {
            this.DrawMoney(g, x, y, -money, 36, 4);
        }

        public void DrawFukidashi(Graphics g, int x, int y, int fukidashiId)
        {
            g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
            g.DrawString(Human.GetFukidashiText(fukidashiId), x, y);
        }
    }
}
