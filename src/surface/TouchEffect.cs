namespace surface
{
    public class TouchEffect
    {
        public int type_;

        public int x_;

        public int y_;

        public int time_;

        public object arg_;
    }
}
