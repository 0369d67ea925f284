namespace MonitorAware.Models
{
    public struct Dpi
    {
        public Dpi(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }
    }
}
