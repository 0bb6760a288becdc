// Stand-in for the ad SDK wrapper IronSourceManager: Deliver switches the delivery of videos on or off.
public class IronSourceManager
{
    public static IronSourceManager instance { get; } = new IronSourceManager();

    public bool Deliver { get; set; } = true;
}
