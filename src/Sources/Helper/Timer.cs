namespace Assets.Sources.Helper
{
    public static class Timer
    {
    }
}
