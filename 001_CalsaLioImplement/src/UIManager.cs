/*
 * An empty implementation of IUIManager that adds no members.
 */
namespace CalsaLio.Implement
{
    internal class UIManager : IUIManager
    {
    }
}
