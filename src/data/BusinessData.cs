namespace data
{
    public class BusinessData
    {
        public int id_;

        public string name_;

        public int haveMode_;

        public int haveNum_;

        public int state_;

        public BusinessData(string[] row)
        {
            this.id_ = int.Parse(row[0]);
            this.name_ = row[1];
            this.haveMode_ = int.Parse(row[2]);
        }

        public void AddData(int num)
        {
            this.haveNum_ += num;
        }

        public void ChangeState(int state)
        {
            this.state_ = state;
        }
    }
}
