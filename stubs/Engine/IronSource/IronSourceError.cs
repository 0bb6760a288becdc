// Stand-in for the IronSource SDK's IronSourceError.
public class IronSourceError
{
}
