/*
 * Reads the Connect and Disconnect bitmaps by name from the assembly's NorlaTor.Resource resources
 * through one shared ResourceManager, each time a property is read.
 */
using System.Drawing;
using System.Resources;

namespace NorlaTor
{
    /// <summary>
    /// The images of Resource.resx.
    /// </summary>
    internal static class Resource
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("NorlaTor.Resource", typeof(Resource).Assembly);

        internal static Bitmap Connect
        {
            get { return (Bitmap)resourceManager.GetObject("Connect"); }
        }

        internal static Bitmap Disconnect
        {
            get { return (Bitmap)resourceManager.GetObject("Disconnect"); }
        }
    }
}
