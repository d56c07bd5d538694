using System.CodeDom.Compiler;

namespace XamSvg
{
    [GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource
    {
        static Resource()
        {
            Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public Resource()
        {
        }

        public class Attribute
        {
            public static int colorMapping;
            public static int colorMappingSelected;
            public static int loadAsync;
            public static int svg;
            public static int traceEnabled;

            static Attribute()
            {
                colorMapping = 0x7f010001;
                colorMappingSelected = 0x7f010002;
                loadAsync = 0x7f010004;
                svg = 0x7f010000;
                traceEnabled = 0x7f010003;
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute()
            {
            }

        }

        public class Styleable
        {
            public static int[] SvgImageView;
            public static int SvgImageView_colorMapping;
            public static int SvgImageView_colorMappingSelected;
            public static int SvgImageView_loadAsync;
            public static int SvgImageView_svg;
            public static int SvgImageView_traceEnabled;

            static Styleable()
            {
                SvgImageView = new int[]{
                    0x7f010000,
                    0x7f010001,
                    0x7f010002,
                    0x7f010003,
                    0x7f010004};
                SvgImageView_colorMapping = 1;
                SvgImageView_colorMappingSelected = 2;
                SvgImageView_loadAsync = 4;
                SvgImageView_svg = 0;
                SvgImageView_traceEnabled = 3;
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Styleable()
            {
            }

        }
    }
}
