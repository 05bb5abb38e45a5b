namespace data
{
    public class StampRequestData
    {
        public int id_;

        public string name_;

        public int actType_;

        public int tenantId_;

        public int needNum_;

        public int state_;

        public int appearMonth_;

        public StampRequestData(string[] row)
        {
            this.id_ = int.Parse(row[0]);
            this.name_ = row[1];
            this.actType_ = int.Parse(row[2]);
            this.tenantId_ = int.Parse(row[3]);
            this.needNum_ = int.Parse(row[4]);
            this.state_ = int.Parse(row[5]);
            this.appearMonth_ = int.Parse(row[6]);
        }

        public void ChangeState(int state)
        {
            this.state_ = state;
        }
    }
}
