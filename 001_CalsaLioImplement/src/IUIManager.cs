/// <summary>
/// Declares no members; HF still creates one instance and exposes it as UI.
/// </summary>
public interface IUIManager
{
}
