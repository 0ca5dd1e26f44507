namespace Al_Fanoos
{
    public static class AppConstants
    {
        // The ad service's published test banner unit id.
        public const string BannerId = "ca-app-pub-3940256099942544/6300978111";
    }
}
