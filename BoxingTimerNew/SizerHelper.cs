/*
 * Keeps the screen-derived font sizes, icon height and time-picker column widths in static
 * properties. SizeSetting fills them from the screen's pixel size and density, and until it is
 * called they hold only their default values.
 */
using BoxingTimerNew.Const;
using Xamarin.Forms;
using Size = BoxingTimerNew.Const.Size;

namespace BoxingTimerNew
{
    public static class SizerHelper
    {
        public readonly static double SizeLarge =  Device.GetNamedSize(NamedSize.Large, typeof(Label));
        public readonly static double SizeXlarge = SizeLarge * 1.5;

        public static double SizeLabelSport { get; set; }
        public static double TimerLabelSizePort { get; set; }
        public static double TimerLabelSizeLandscape { get; set; }
        public static double TimerLabelBigSizeLandscape { get; set; }
        public static int HeightIcon { get; set; }

        public static GridLength ColWidthTimePickerLandscape { get; set; }
        public static GridLength ColWidthTimePickerPort { get; set; }       

        public static bool IsBigScreen { get; set; }
        

        /// <summary>
        /// Must run before pages read these values. Width and height are in pixels and divided by
        /// density to get device-independent units.
        /// </summary>
        public static void SizeSetting(int width, int height, float density)
        {
            // Each label size is a screen side in device-independent units divided by a size
            // index, then truncated. For example, 1080 px at density 3 with an index of 4 gives
            // 90.
            TimerLabelSizePort = (int)(width / (Size.TimeLabelFontSizePortIndex * density));
            TimerLabelSizeLandscape = (int)(height / (Size.TimeLabelFontSizeLandscapeIndex * density));
            TimerLabelBigSizeLandscape = (int)(height / (Size.TimeLabelFontSizeBigLandscapeIndex * density));
            // A screen counts as big when its width in device-independent units exceeds
            // Dpi.XXXHDPI. That choice switches the icon height, the sport label size (Large or
            // 1.5 × Large) and both picker column widths.
            IsBigScreen = (int)((width) / density) > Dpi.XXXHDPI;
            if (IsBigScreen)
            {
                HeightIcon = Size.HeightIconBig;
                SizeLabelSport = SizeXlarge;
                ColWidthTimePickerLandscape = Size.ColWidthTimerPickerBigLandscape;
                ColWidthTimePickerPort = Size.ColWidthTimerPickerBigPort;
            }
            else
            {
                HeightIcon = Size.HeightIconDefault;
                SizeLabelSport = SizeLarge;
                ColWidthTimePickerLandscape = Size.ColWidthTimerPickerSmallLandscape;
                ColWidthTimePickerPort = Size.ColWidthTimerPickerSmallPort;
            }          
        }
    }
}
