namespace main
{
    public class DelayEvent
    {
        public int wait_;

        public int rideChara_;

        public int delayId_;

        public string args_;

        public int[] argi_;

        public int line_;
    }
}
