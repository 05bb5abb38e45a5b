using System;
using main;
using game;

namespace data
{
    public class ClerkData
    {
        public static string[] POLICY_NAME = new string[]{"接客", "運搬", "発掘", "休憩"};

        public static string[] SKILL_NAME = new string[]{"建築", "接客", "発掘", "工芸"};

        public static int[] SKILLVALUE_MAX = new int[]{100, 100, 100, 100};

        public static int[] WORK_RATE = new int[]{10, 30, 5};

        public static int[] DIG_HAMMER_IMG = new int[]{0, 1, 2};

        public const int WORK_SERVE = 0;

        public const int WORK_CARRY = 1;

        public const int WORK_DIG = 2;

        public const int WORK_SHOPPING = 4;

        public const int SKILL_CRAFT = 3;

        public const int CRAFT_POINT = 10;

        public int id_;

        public string name_;

        public int flag_;

        public int state_;

        public int work_;

        public int policy_;

        public int imgId_;

        public int hammerId_;

        public int salary_;

        public int craftCnt_;

        public int appearYear_;

        public int[] baseParam_;

        public int[] skill_;

        private game.Tenant room_;

        public ClerkData(string[] row)
        {
            this.id_ = int.Parse(row[0]);
            this.name_ = row[1];
            this.flag_ = int.Parse(row[2]);
            this.state_ = int.Parse(row[3]);
            this.policy_ = int.Parse(row[4]);
            this.work_ = this.policy_;
            this.imgId_ = int.Parse(row[5]);
            this.salary_ = int.Parse(row[6]);
            this.appearYear_ = int.Parse(row[7]);
            this.baseParam_ = ClerkData.ParseInts(row[8]);
            this.skill_ = ClerkData.ParseInts(row[9]);
        }

        private static int[] ParseInts(string text)
        {
            string[] parts = text.Split(',');
            int[] values = new int[parts.Length];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = int.Parse(parts[i]);
            }
            return values;
        }

        public static void RegistClerkRoom(ClerkData clerkData, game.Tenant tenant)
        {
            clerkData.room_ = tenant;
            tenant.userClerk_ = clerkData;
        }

        public game.Tenant GetClerkRoom()
        {
            if (this.room_ != null && !UserData.GetInstance().tenantList_.Contains(this.room_))
            {
                this.room_ = null;
            }
            return this.room_;
        }

        public void ChooseWork()
        {
            int[] rates = new int[WORK_SHOPPING + 1];
            int sum = 0;
            for (int i = 0; i < rates.Length; i++)
            {
                rates[i] = i == WORK_SHOPPING ? WORK_RATE[2] : (i == this.policy_ ? WORK_RATE[0] + WORK_RATE[1] : WORK_RATE[0]);
                sum += rates[i];
            }
            int r = GameUtil.Random(Math.Max(sum, 1));
            for (this.work_ = 0; this.work_ < WORK_SHOPPING && r >= rates[this.work_]; this.work_++)
            {
                r -= rates[this.work_];
            }
        }

        public void Update_business()
        {
            AppData apdat = AppData.GetInstance();
            apdat.SubMoney(this.salary_, UserData.RECORD_SALARY);
            if (this.skill_[SKILL_CRAFT] > 0 && ((this.craftCnt_ += this.skill_[SKILL_CRAFT]) >= CRAFT_POINT || UserData.DEBUG_CRAFTCREATE_CUT == 1))
            {
                java.util.Vector crafts = new java.util.Vector();
                for (int i = 0; i < apdat.itemData_.Length; i++)
                {
                    if (apdat.itemData_[i].craft_)
                    {
                        crafts.AddElement(apdat.itemData_[i]);
                    }
                }
                ItemData craft = (ItemData)crafts.ElementAt(GameUtil.Random(crafts.Size()));
                this.craftCnt_ = 0;
                craft.AddItem();
                UserData.GetInstance().RegistRBWindow(new int[]{0, 1, 0, 0, craft.id_});
            }
        }

        public void AddSkill(int skillIndex)
        {
            this.skill_[skillIndex] = AppData.ClampMax(this.skill_[skillIndex] + 1, SKILLVALUE_MAX[skillIndex]);
        }

        public void ChangeState(int state)
        {
            bool hired = this.state_ != 2 && state == 2;
            this.state_ = state;
            if (hired)
            {
                this.SpawnHuman();
                for (int i = 0; i < UserData.GetInstance().tenantList_.Size(); i++)
                {
                    Tenant tenant = (Tenant)UserData.GetInstance().tenantList_.ElementAt(i);
                    if (tenant.state_ != 0)
                    {
                        tenant.RegistFreeClerk();
                    }
                }
            }
        }

        public void SpawnHuman()
        {
            UserData udat = UserData.GetInstance();
            Tenant entrance = udat.GetEntrance();
            int[] address = entrance != null ? entrance.baseAddress_ : udat.truckAddress_;
            udat.humans_.AddElement(new Human(Human.OBJTYPE_CLERK, this.id_, address));
        }
    }
}
