using System;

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
            this.script_ = row[2..];
        }
    }
}
