namespace ObsaDex.DependencyInjection
{
    public static class Dependency
    {
        public static IDependencyContainer DependencyContainer { get; set; }
    }
}
