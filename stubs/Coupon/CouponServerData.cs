// Stand-in for the maker's coupon service: CouponServerData, the rewards a coupon gives.
public class CouponServerData
{
    public class Reward
    {
        public int compIdx;
        public int compCnt;
    }
}
