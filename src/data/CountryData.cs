namespace data
{
    public class CountryData
    {
        public static string[] TSS_NAME = new string[]{"アイテム", "経営"};

        public const int VALUE_MAX = 99999;

        public int id_;

        public string name_;

        public int moveTime_;

        public int appearYear_;

        public int state_;

        public int countryValue_;

        public int heartValue_;

        public CountryData(string[] row)
        {
            this.id_ = int.Parse(row[0]);
            this.name_ = row[1];
            this.moveTime_ = int.Parse(row[2]);
            this.appearYear_ = int.Parse(row[3]);
            this.state_ = int.Parse(row[4]);
        }

        public void AddCountryValue(int value)
        {
            this.countryValue_ = main.AppData.Clamp(this.countryValue_ + value, 0, VALUE_MAX);
        }

        public void AddHeartValue(int value)
        {
            this.heartValue_ = main.AppData.Clamp(this.heartValue_ + value, 0, VALUE_MAX);
        }

        public void ChangeState(int state)
        {
            this.state_ = state;
        }
    }
}
