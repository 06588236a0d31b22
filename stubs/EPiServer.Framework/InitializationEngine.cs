/*
 * Stand-in for the CMS framework's initialization engine, handed to each module; it holds nothing.
 */
namespace EPiServer.Framework.Initialization
{
    public class InitializationEngine
    {
    }
}
