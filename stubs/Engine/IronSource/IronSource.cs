// Stand-in for the IronSource SDK's entry point.
public class IronSource
{
    public static IronSourceAgent Agent { get; } = new IronSourceAgent();
}
