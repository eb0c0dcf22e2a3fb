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
        public static string AppHelpPath = System.IO.Path.Combine(AssemblyDirectory, @"Help\TCADCATDEKELHelp.chm");
        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetImageSource(String name)
        {
            return new BitmapImage(GetImageUri(name));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Uri GetImageUri(String name)
        {
            return new Uri(string.Format(uriImageFormat, name));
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
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                context.PushTransform(new TranslateTransform(-geometry.Bounds.X, -geometry.Bounds.Y));
                context.DrawGeometry(new SolidColorBrush(color), null, geometry);
            }
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(geometry.Bounds.Width), (int)Math.Ceiling(geometry.Bounds.Height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            MemoryStream stream = new MemoryStream();
            encoder.Save(stream);
            stream.Position = 0;
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = stream;
            image.EndInit();
            return image;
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
            return new Image { Source = GetImageSource(name) };
        }

        public static String AssemblyDirectory
        {
            get
            {
                return System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).Path));
            }
        }
    }
}
