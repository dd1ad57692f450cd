namespace Engine.Helper
{
    public static class MathHelper
    {
        /// <summary>
        /// Rounds a coin amount to the nearest ten, halves upwards: 1234 gives 1230, 1235 gives
        /// 1240.
        /// </summary>
        public static int RoundCurrency(int pCoins)
        {
            return (int)System.Math.Round(pCoins / 10.0, System.MidpointRounding.AwayFromZero) * 10;
        }
    }
}
