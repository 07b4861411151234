/// <summary>
/// Holds the version string as a compile-time constant, readable without any instance.
/// </summary>
public class AMMSettings{
    public const string VERSION_NUMBER = "1.7";
}
