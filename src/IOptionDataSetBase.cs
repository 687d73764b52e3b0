
/// <summary>
/// An option group that can restore its defaults.
/// </summary>
public interface IOptionDataSetBase
{
	void ResetValue();
}
