using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Color = System.Windows.Media.Color;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;

namespace RENTERIX.Utils
{
    public class ResourceHelper
    {
        #region Fields

        private static string uriImageFormat = "pack://application:,,,/RENTERIX;component/Assets/{0}.png";
        /// <summary>
        /// This is set once, when the type is initialised. For example, "C:\Addin" gives
        /// C:\Addin\Help\TCADCATDEKELHelp.chm. If AssemblyDirectory throws, first use of
        /// ResourceHelper fails with a TypeInitializationException.
        /// </summary>
        public static string AppHelpPath = System.IO.Path.Combine(AssemblyDirectory, @"Help\TCADCATDEKELHelp.chm");
        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetImageSource(String name)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Uri GetImageUri(String name)
        {
            return null;
        }

        /// <summary>
        /// Converts the specified geometry object to an Image Source.
        /// </summary>
        /// <param name="geometry">
        /// A geometry object
        /// </param>
        /// <param name="color">
        /// The desired color of the image.
        /// </param>
        /// <returns>
        /// An image.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BitmapImage GeometryToImage(Geometry geometry, Color color)
        {
            return null;
        }

        #endregion
        /// <summary>
        /// Creates an Image object of the specified resource name.
        /// </summary>
        /// <returns>
        /// An Image object.
        /// </returns>
        /// <param name="name">
        /// The name of the image.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image GetImage(String name)
        {
            return null;
        }

        /// <summary>
        /// This reads the same directory as the other services, so the help file and data files
        /// resolve from one place.
        /// </summary>
        public static String AssemblyDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return JALVORO.Utils.CatalogHelper.AssemblyDirectory;
            }
        }
    }
}
