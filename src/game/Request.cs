using data;

namespace game
{
    public class Request
    {
        public const int LIMIT_MONTH = 3;

        public int stampNum_;

        public int month_;

        private StampRequestData requestData_;

        public static void SetRequestBusinessAct(int type, int tenantDataId)
        {
            UserData udat = UserData.GetInstance();
            for (int i = udat.stampRequestList_.Size() - 1; i >= 0; i--)
            {
                Request request = (Request)udat.stampRequestList_.ElementAt(i);
                StampRequestData requestData = request.GetRequestData();
                if (requestData.actType_ == type && (requestData.tenantId_ < 0 || requestData.tenantId_ == tenantDataId) && (++request.stampNum_ >= requestData.needNum_ || UserData.DEBUG_REQUEST_OK == 1))
                {
                    udat.stamp_endCardNum_++;
                    udat.stampRequestList_.RemoveElementAt(i);
                }
            }
        }

        public static Request CreateStampRequest(StampRequestData requestData)
        {
            Request request = new Request();
            request.requestData_ = requestData;
            request.month_ = UserData.GetInstance().GetElapsedMonth();
            return request;
        }

        public StampRequestData GetRequestData()
        {
            return this.requestData_;
        }
    }
}
