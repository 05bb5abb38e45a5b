namespace form
{
    public class FormCommon
    {
        public const int SINT_SELECT_YEAR = 1;

        public const int SINT_SELECT_MONTH = 2;

        public const int SINT_SELECT_WEEK = 3;

        public const int SLNG_MONEY_0 = 0;

        public const int SSINT_BGM_VOLUME = 3;

        public const int SSINT_SE_VOLUME = 4;

        public const int LABEL_CANCEL = 3;
    }
}
