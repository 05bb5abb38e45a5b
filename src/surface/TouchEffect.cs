namespace surface
{
    public class TouchEffect
    {
        public int type_;

        public int time_;

        public object arg_;
    }
}
