/*
 * Extension helpers for paths, text layout, Revit node trees, WPF image resizing and unit-aware
 * rounding. The image path converts a WPF BitmapImage to a GDI+ Bitmap through PNG, redraws it at
 * the new size, and converts it back. The text helpers place the separators returned by
 * StringTable.Text001 and Text065 between words.
 */
using App.Graph;
using Autodesk.Revit.DB;
using Diagnostics;
using Resources;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace RevitHelpers
{
    public static class GeneralExtensions
    {
        public static string EnsureExtension(this string path, string extension = ".rvt")
        {
            // The check is case-sensitive, so a path ending in ".RVT" still gets ".rvt" appended.
            if (!path.EndsWith(extension)) path += extension;
            return path;
        }

        public static string WrapText(
            this string text, int maxLineLength = 0)
        {
            // Null, blank text or a non-positive limit returns the input unchanged.
            if (maxLineLength <= 0 || string.IsNullOrWhiteSpace(text)) return text;

            var parts = text.Split(' ');
            var dx = parts[0];
            var length = dx.Length;
            // `length` tracks the current line's size. With a limit of 10, "aaa bbb ccc" joins
            // "bbb" (3+3<10, length 7) but breaks before "ccc" (7+3 is not below 10).
            for (var index = 1; index < parts.Length; index++)
                if (length + parts[index].Length < maxLineLength)
                {
                    dx = dx + StringTable.Text001() + parts[index];
                    length += parts[index].Length + 1;
                }
                else
                {
                    dx = dx + StringTable.Text065() + parts[index];
                    length = parts[index].Length;
                }

            return dx;
        }

        public static void PruneInvalidNodes(
            this IParentNode node)
        {
            // Depth-first: descendants are pruned before this node filters its own children.
            foreach (var child in node.Children.OfType<IParentNode>())
                child.PruneInvalidNodes();
            // Only children for which RevitExtensions2.IsActive returns true are kept.
            node.Children = node.Children.Where(
                t => RevitExtensions2.IsActive(t)).ToList();
        }

        public static BitmapImage ResizeImage(
            this BitmapImage image, int width, int height) => Resize(ToBitmap(image), width, height)
            .ToBitmapImage();

        private static Bitmap ToBitmap(
            BitmapImage image)
        {
            using var memoryStream = new MemoryStream();

            var pngBitmapEncoder = new PngBitmapEncoder();

            pngBitmapEncoder.Frames.Add(BitmapFrame.Create(image));
            pngBitmapEncoder.Save(memoryStream);
            // GDI+ needs the source stream to stay open for a Bitmap loaded from it. Copying into
            // a new Bitmap detaches the result before the stream is disposed.
            var decoded = new Bitmap(memoryStream);

            var bitmap = new Bitmap(decoded);
            return bitmap;
        }

        private static BitmapImage ToBitmapImage(
            this Bitmap bitmap)
        {
            using var memoryStream = new MemoryStream();

            bitmap.Save(memoryStream, ImageFormat.Png);
            memoryStream.Position = 0;
            var bitmapimage = new BitmapImage();
            bitmapimage.BeginInit();
            bitmapimage.StreamSource = memoryStream;
            // OnLoad reads the whole stream during EndInit, so disposing the stream afterwards is
            // fine. Freeze makes the image usable across threads.
            bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapimage.EndInit();
            bitmapimage.Freeze();
            return bitmapimage;
        }

        private static Bitmap Resize(
            System.Drawing.Image image, int width, int height)
        {
            var bitmap = new Bitmap(width, height);

            using var graphic = Graphics.FromImage(bitmap);
            graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // The image is stretched to exactly width by height, so the aspect ratio is not
            // preserved.
            graphic.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);

            return bitmap;
        }

        public static double RoundToAccuracy(
            this double value, ForgeTypeId specTypeId, Document document) => specTypeId is not null &&
            UnitUtils.IsMeasurableSpec(specTypeId) ? Cloner.RoundTo(
            value, document.GetUnits().GetFormatOptions(specTypeId).Accuracy) : value;

        public static string SplitIntoTwoLines(this string text)
        {
            if (string.IsNullOrWhiteSpace(text) || text.Length <= 12) return text;

            var words = text.Split(' ');
            var middle = (int)Math.Ceiling(text.Length / 2d);
            var position = 0;
            var count = 0;
            // The loop advances word by word while that keeps the split no farther from the
            // midpoint; ties advance. For "hello wonderful world" (21 chars, middle 11), it stops
            // after two words, giving "hello wonderful" and "world".
            while (position < text.Length)
            {
                if (Math.Abs(position - middle) < Math.Abs(position + words[count].Length + 1 - middle))
                    break;
                position += words[count++].Length + 1;
            }

            var firstLine = string.Join(StringTable.Text001(), words.Take(count));
            var secondLine = string.Join(StringTable.Text001(), words.Skip(count));
            // Empty halves are dropped, so no dangling separator appears.
            return string.Join(StringTable.Text065(),
                new[] { firstLine, secondLine }.Where(t => !string.IsNullOrWhiteSpace(t)));
        }
    }
}
