
/// <summary>
/// A gallery mode panel (CG, scene, BGM); Init runs when the gallery opens on it.
/// </summary>
public interface IExtraHandler
{
	void Init();
}
