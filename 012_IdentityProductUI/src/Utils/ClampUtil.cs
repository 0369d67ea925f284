namespace Identity.Product.UI.Utils
{
    public static class ClampUtil
    {
        public static int Clamp(int min, ref int value, int max)
        {
            if (value < min)
            {
                value = min;
            }
            else if (value > max)
            {
                value = max;
            }

            return value;
        }
    }
}
