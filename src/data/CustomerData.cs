namespace data
{
    public class CustomerData
    {
        public int id_;

        public string name_;

        public int flag_;

        public int spType_;

        public int imgId_;

        public int heart_;

        public int fromCountry_;

        public int appearYear_;

        public int state_;

        public int mummyFavorTenantUseNum_;

        public CustomerData(string[] row)
        {
            this.id_ = int.Parse(row[0]);
            this.name_ = row[1];
            this.flag_ = int.Parse(row[2]);
            this.spType_ = int.Parse(row[3]);
            this.imgId_ = int.Parse(row[4]);
            this.fromCountry_ = int.Parse(row[5]);
            this.appearYear_ = int.Parse(row[6]);
            this.state_ = int.Parse(row[7]);
        }

        public void ChangeState(int state)
        {
            this.state_ = state;
        }
    }
}
