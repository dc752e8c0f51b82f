/// <summary>
/// Values that outlive a scene: the chosen character (1 to 3) and level, the two sound levels and
/// the pause flag.
/// </summary>
public static class StaticClass
{
    public static int characterIndex;
    public static int levelIndex;
    public static float volume, music;
    public static bool paused;
}
