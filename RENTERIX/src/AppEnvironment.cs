namespace RENTERIX
{
    /// <summary>
    /// The add-in's environment; view models import it statically.
    /// </summary>
    public static class AppEnvironment
    {
    }
}
