/// <summary>
/// How a level was chosen: from the preset lists, split by size, or built on the custom panel.
/// </summary>
public enum Mode
{
    Intermediate,
    Advanced,
    Custom
}
