namespace main
{
    public class SaveData
    {
        public int[] ints;

        public long[] lngs;

        public string[] strs;

        public SaveData(int intNum, int lngNum, int strNum)
        {
            this.ints = new int[intNum];
            this.lngs = new long[lngNum];
            this.strs = new string[strNum];
        }

        public string Serialize(string name)
        {
            return name + ".ints\t" + string.Join("\t", this.ints) + "\n" + name + ".lngs\t" + string.Join("\t", this.lngs) + "\n" + name + ".strs\t" + string.Join("\t", this.strs) + "\n";
        }
    }
}
