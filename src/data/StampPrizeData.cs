namespace data
{
    public class StampPrizeData
    {
        public string name_;

        public StampPrizeData(string[] row)
        {
            this.name_ = row[1];
        }
    }
}
