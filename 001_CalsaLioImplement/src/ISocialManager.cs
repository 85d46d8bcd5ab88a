/// <summary>
/// Declares no members; HF still creates one instance and exposes it as SO.
/// </summary>
public interface ISocialManager
{
}
