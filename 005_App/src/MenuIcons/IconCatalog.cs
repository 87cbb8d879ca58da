// The icons of the plug-in menu and registry. The images are not in the source: each icon is a
// blank 16x16 placeholder, made on first use.
using System.Drawing;

namespace MenuIcons
{
    public static class IconCatalog
    {
        private static Bitmap Blank() => new Bitmap(16, 16);

        public static Bitmap cRB => Blank();
        public static Bitmap cRC => Blank();
        public static Bitmap cqH => Blank();
        public static Bitmap cqJ => Blank();
        public static Bitmap cqO => Blank();
        public static Bitmap cqP => Blank();
        public static Bitmap cqQ => Blank();
        public static Bitmap cqS => Blank();
        public static Bitmap cqT => Blank();
        public static Bitmap cqU => Blank();
        public static Bitmap cqW => Blank();
        public static Bitmap cqZ => Blank();
        public static Bitmap cqc => Blank();
        public static Bitmap cqh => Blank();
        public static Bitmap cql => Blank();
        public static Bitmap cqo => Blank();
        public static Bitmap cqp => Blank();
        public static Bitmap cqq => Blank();
        public static Bitmap cqr => Blank();
        public static Bitmap cqs => Blank();
        public static Bitmap cqu => Blank();
        public static Bitmap cqv => Blank();
        public static Bitmap cqw => Blank();
        public static Bitmap cqx => Blank();
        public static Bitmap cqy => Blank();
    }
}
