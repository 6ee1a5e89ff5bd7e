/// <summary>
/// Defines two tags, Controller valued 0 and Target 1, by declaration order.
/// </summary>
public enum Tags
{
    Controller,
    Target
}
