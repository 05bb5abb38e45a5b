namespace game
{
    public class Stair
    {
        public int[] address_;

        public int inversion_;

        public Stair(int[] address, int inversion)
        {
            this.address_ = new int[]{address[0], address[1]};
            this.inversion_ = inversion;
        }
    }
}
