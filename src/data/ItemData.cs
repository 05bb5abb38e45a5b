namespace data
{
    public class ItemData
    {
        public static ItemData[] ORE_DATAS;

        public int id_;

        public string name_;

        public int rank_;

        public int icon_;

        public int price_;

        public int ufoItemIndex_;

        public bool ore_;

        public bool craft_;

        public int num_;

        public int state_;

        public ItemData(string[] row)
        {
            this.id_ = int.Parse(row[0]);
            this.name_ = row[1];
            this.rank_ = int.Parse(row[2]);
            this.icon_ = int.Parse(row[3]);
            this.price_ = int.Parse(row[4]);
            this.ufoItemIndex_ = int.Parse(row[5]);
            this.ore_ = row[6] == "1";
            this.craft_ = row[7] == "1";
        }

        public void AddItem()
        {
            this.AddItem(1);
        }

        public void AddItem(int num)
        {
            this.num_ = main.AppData.ClampMax(this.num_ + num, 99);
        }

        public void ChangeState(int state)
        {
            this.state_ = state;
        }
    }
}
