/*
 * An empty implementation of ISocialManager that adds no members.
 */
namespace CalsaLio.Implement
{
    internal class SocialManager : ISocialManager
    {
    }
}
