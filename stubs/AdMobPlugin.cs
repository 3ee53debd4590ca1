// Stand-in for the AdMob banner plug-in: no banner is loaded or shown. It keeps what it was told so
// that a run can read it; see README.md.
public enum AdSize { IAB_MRECT, IAB_LEADERBOARD }

public enum AdVerticalPosition { CENTER_VERTICAL }

public class AdMobPlugin
{
    public static readonly AdMobPlugin Instance = new AdMobPlugin();

    public AdSize size;
    public AdVerticalPosition verticalPosition;
    public bool loaded;
    public bool visible;

    public void Reconfigure() { loaded = false; }

    public void Load() { loaded = true; }

    public void Show() { visible = true; }

    public void Hide() { visible = false; }
}
