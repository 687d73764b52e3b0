
/// <summary>
/// Marks a screen controller that is not a ControlBase.
/// </summary>
public interface IControlBase
{
}
