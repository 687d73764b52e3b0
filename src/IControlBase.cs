
/// <summary>
/// Marks a screen controller.
/// </summary>
public interface IControlBase
{
}
