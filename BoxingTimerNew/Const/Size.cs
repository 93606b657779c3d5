/*
 * Layout numbers for Xamarin.Forms screens: icon heights, a default font size, a screen margin,
 * and grid row and column sizes for portrait and landscape. It also holds limits on timer name
 * length, timer count and round count, plus a day count. GridLength values are static fields, not
 * const, so they can be reassigned at run time.
 */
using Xamarin.Forms;

namespace BoxingTimerNew.Const
{
    public static class Size
    {
        #region CommonProperties

        public const double RoundSizeIndex = 1.5;
        public const int HeightIconDefault = 30;
        public const int HeightIconBig = 50;

        public const double FontSizeTimeLabelDefault = 100;
        
        #endregion

        #region GridLengths

        public const int MarginScreen = 10;
        /// <summary>
        /// Star lengths split a grid's leftover space by ratio: a 0.6 star row beside a 1 star row
        /// gets 0.6 of every 1.6 parts, or 37.5%.
        /// </summary>
        public static GridLength RowPanelHeightPort = new GridLength(0.6,GridUnitType.Star);
        public static GridLength RowAdMobHeightPort = new GridLength(1,GridUnitType.Star);
        public static GridLength RowPanelTopHeightLandscape = new GridLength(0.5,GridUnitType.Star);
        public static GridLength ColRightWidhtLandscape = new GridLength(1,GridUnitType.Star);
        public static GridLength RowAdMobHeightLandscape = new GridLength(1,GridUnitType.Star);

        public static GridLength RowTopHeightSettingPort = new GridLength(1,GridUnitType.Star);

        public static GridLength RowTopHeightSettingLandscape = new GridLength(2,GridUnitType.Star);

        public static GridLength ColWidthTimerPickerBigLandscape = new GridLength(0.5,GridUnitType.Star); 
        public static GridLength ColWidthTimerPickerSmallLandscape = new GridLength(0.2,GridUnitType.Star);

        public static GridLength ColWidthTimerPickerBigPort = new GridLength(0.2,GridUnitType.Star);
        /// <summary>
        /// The integer zero converts implicitly to an absolute GridLength of zero, so this column
        /// gets no width.
        /// </summary>
        public static GridLength ColWidthTimerPickerSmallPort = 0;

        public static GridLength ColWidthLeftPanelSetting = new GridLength(1,GridUnitType.Star);

        #endregion

        #region TimeLabelFontSize

        public const int TimerNameMaxLength = 16;
        public const int TimerCountMax = 50;
        public const int TimeLabelFontSizePortIndex = 3;
        public const int TimeLabelFontSizeLandscapeIndex = 5;
        public const int TimeLabelFontSizeBigLandscapeIndex = 3;

        public const int RoundCountMin = 1;
        public const int RoundCountMax = 100;

        public const int DaysWithoutAdv = 7;

        #endregion
        
    }
}
