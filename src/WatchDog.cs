/// <summary>
/// How the last level ended: won, lost or over; set by the menus and by game over.
/// </summary>
public static class WatchDog
{
    public static bool _iswin, _islose, _isLevelOver;
}
