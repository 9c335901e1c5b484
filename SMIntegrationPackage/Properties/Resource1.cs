using System.Drawing;

namespace SMIntegrationPackage.Properties
{
    /// <summary>
    /// The built-in images.
    /// </summary>
    internal static class Resource1
    {
        static Bitmap _mivoria;

        /// <summary>
        /// The image shown for a store without one: a blank placeholder.
        /// </summary>
        internal static Bitmap mivoria
        {
            get
            {
                if (_mivoria == null)
                {
                    _mivoria = new Bitmap(240, 120);
                    using (var g = Graphics.FromImage(_mivoria))
                        g.Clear(Color.Gainsboro);
                }
                return _mivoria;
            }
        }
    }
}
