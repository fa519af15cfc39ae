/*
 * Empty hooks the host calls when loading and unloading this plug-in.
 */
using ZwSoft.ZwCAD.Runtime;

namespace Utilities
{
    public class PlugInApplication : IExtensionApplication
    {
        public void Initialize()
        {
        }
        public void Terminate()
        {
        }
    }
}
