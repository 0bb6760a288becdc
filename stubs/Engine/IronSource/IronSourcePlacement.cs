// Stand-in for the IronSource SDK's IronSourcePlacement.
public class IronSourcePlacement
{
}
