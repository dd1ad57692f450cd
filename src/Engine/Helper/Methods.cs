namespace Engine.Helper
{
    public static class Methods
    {
        /// <summary>
        /// Names the level at which the player's level reaches pLevel: each first clear raises it
        /// by one, so 5 is "A-5" and 26 is "B-5".
        /// </summary>
        public static string GetLevelDesc(int pLevel)
        {
            int stage = System.Math.Min((pLevel - 1) / 21, 4);
            return "ABCDE"[stage] + "-" + (pLevel - 21 * stage);
        }
    }
}
