namespace data
{
    public class EventData
    {
        public int id_;

        public object termsScript_;

        public string[] script_;

        public EventData(string[] row)
        {
            this.id_ = int.Parse(row[0]);
            this.termsScript_ = row[1] == "-" ? null : row[1];
            this.script_ = new string[row.Length - 2];
            for (int i = 0; i < this.script_.Length; i++)
            {
                this.script_[i] = row[i + 2];
            }
        }
    }
}
