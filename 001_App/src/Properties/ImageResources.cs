using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;


namespace Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class ImageResources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ImageResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                return null;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                
            }
        }

        internal static Bitmap Bitmap01
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap02
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap03
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap04
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap05
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap06
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap07
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap08
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap09
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap10
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap11
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap12
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap13
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap14
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap15
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap16
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap17
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap18
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap19
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap20
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap21
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap22
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap23
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap24
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap25
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap26
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap27
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap28
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap29
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap30
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap31
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap32
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap33
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap34
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap35
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap36
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap37
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap38
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap39
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap40
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap41
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap42
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap43
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap44
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap45
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap46
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap47
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap48
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap49
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap50
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap51
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap52
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap53
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Bitmap54
        {
            get
            {
                object @object = null;
                return (Bitmap)@object;
            }
        }

        internal static Icon AppIcon
        {
            get
            {
                object @object = null;
                return (Icon)@object;
            }
        }
    }
}
