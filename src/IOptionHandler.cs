
/// <summary>
/// An options page; ResetOptionValue restores its defaults and redraws it.
/// </summary>
public interface IOptionHandler
{
	void ResetOptionValue();
}
