/// <summary>
/// Selectable player tools. Enemy.Update dispatches the interaction callbacks by the current value.
/// </summary>
public enum ToolType
{
    HAND,
    BASEBALL,
    TONGS,
    DEFUSE,
    KNIFE
}
