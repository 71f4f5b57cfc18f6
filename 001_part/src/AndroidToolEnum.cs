/// <summary>
/// The ad types AndroidTool keeps a callback for; the integer value goes to the native side and back.
/// </summary>
public enum AndroidToolEnum
{
    None,
    unityAdsMod,
}
