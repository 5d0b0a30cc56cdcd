/// <summary>
/// A touch made in code rather than by the device; InputHelper keeps the last one.
/// </summary>
public class TouchCreator
{
}
