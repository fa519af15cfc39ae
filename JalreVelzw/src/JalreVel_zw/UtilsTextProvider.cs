/*
 * Supplies text for messages by id. A static ResourceManager is built on first use from a resource
 * assembly next to this one, and every instance shares it. Load or lookup errors show a warning
 * box, and callers then get a fallback string instead of an exception.
 */
using System.Resources;
using System.Reflection;
using System;
using System.IO;
using System.Windows.Forms;

namespace Utilities
{
    public class UtilsTextProvider : Library.ITextProvider
    {
        private static ResourceManager resourceManager;

        public string get(string IDS)
        {
            // If loading failed earlier, resourceManager is still null, so the next call tries to
            // load again.
            if (resourceManager == null)
                initResources();
            try
            {
                // If loading failed, this call throws; the catch below then shows the message, and
                // the fallback text is returned.
                return resourceManager.GetString(IDS);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return "failed to load resource: " + IDS;
        }

        private void initResources()
        {
            try
            {
                // Resolves the DLL path from the folder of the executing assembly, not from the
                // current working directory.
                var assembly = Assembly.UnsafeLoadFrom(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Base_LPx.dll"));
                resourceManager = new ResourceManager("JalreVel.Properties.Resources", assembly);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
