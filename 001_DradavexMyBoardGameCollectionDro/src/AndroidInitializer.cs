/*
 * Prism platform initializer passed to App; it registers no Android-specific services.
 */
using Prism.Ioc;

namespace Dradavex.MyBoardGameCollection.Droid
{
    public class AndroidInitializer : Prism.IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry container)
        {
            
        }
    }
}
