/*
 * Converts images both ways between WPF BitmapSource and System.Drawing.Bitmap, and draws square
 * WPF thumbnails. The WPF-to-GDI+ direction goes through an in-memory BMP encoding. The
 * GDI+-to-WPF direction goes through a GDI bitmap handle, which ToWpfBitmap frees itself and
 * GetImage leaves to its caller.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ELLERIA.MT.WpfFramework.Helpers
{

    public static class BitmapHelpers
    {
        /// <summary>
        /// Frees a GDI object. ToWpfBitmap uses it to release the HBITMAP that GetHbitmap creates.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// System.Windows.Media.Imaging.BitmapSource ==> System.Drawing.Bitmap
        /// </summary>
        /// <param name="bitmapsource"></param>
        /// <returns></returns>
        public static System.Drawing.Bitmap ToWinFormsBitmap(this BitmapSource bitmapsource)
        {
            System.Drawing.Bitmap bitmap;
            using (MemoryStream outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();

                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                // A GDI+ Bitmap read from a stream needs that stream kept open. The pixels are
                // therefore copied into a second Bitmap, which stays usable after both using
                // blocks close.
                using (var streamBitmap = new System.Drawing.Bitmap(outStream))
                    bitmap = new System.Drawing.Bitmap(streamBitmap);
            }
            return bitmap;

        }
        public static BitmapSource ToWpfBitmap(this System.Drawing.Bitmap bitmap)
        {
            {
                // GetHbitmap creates a new GDI bitmap that the caller owns. The finally block
                // deletes it after the conversion returns, and also when the conversion throws.
                IntPtr hBitmap = bitmap.GetHbitmap();
                try
                {
                    return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()); //精髓部分
                }
                finally
                {
                    DeleteObject(hBitmap);
                }
            }
        }

        /// <summary>
        /// 缩放WPF图片到指定大小
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public static BitmapSource ResizeBitmapSource(BitmapSource origin, double size)
        {
            var visual = new DrawingVisual();
            using (var dc = visual.RenderOpen())
            {
                dc.DrawImage(origin, new Rect(new Size(size, size)));
            }

            // The target is size by size pixels at 96 DPI, and the source is stretched to fill
            // that square. Size is truncated for the pixel count, so 31.7 gives a 31-pixel bitmap
            // while the image is still drawn into a 31.7 rectangle.
            var target = new RenderTargetBitmap((int)size, (int)size, 96, 96, PixelFormats.Pbgra32);
            target.Render(visual);
            return target;
        }

        public static BitmapSource GetImage(IntPtr bm)   
        {   
            // Unlike ToWpfBitmap, this does not delete the handle, so the caller keeps ownership
            // of bm.
            return Imaging.CreateBitmapSourceFromHBitmap(bm, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());   
        }


        public static System.Drawing.Bitmap Convert(BitmapImage bitmapImage)
        {
            return new System.Drawing.Bitmap(bitmapImage.StreamSource);
        }

    }
}
