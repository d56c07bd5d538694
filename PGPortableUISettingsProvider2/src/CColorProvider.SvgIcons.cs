/*
 * Supplies fixed color sets for page captions, graphs and the buy control, and builds the per-icon
 * color maps returned by SvgColorMappingGet. Each public getter creates a new settings object,
 * fills it with literal 32-bit color values and returns it, so every call hands back a separate
 * object. Both SvgColorMappingGet overloads route into InternalSvgColorMappingGet, which builds a
 * fresh dictionary on each call. For the state-driven icon types, it asks IconStateColorGet for
 * the value paired with 0xFFD2D2D2. No state is kept between calls.
 */
using System;

using System.Collections.Generic;

using GalroRio;
using AIPortableService2;
using AIPortableApplicationService1;

namespace PGPortableUISettingsProvider2
{
    public static partial class CColorProvider
    {
        /// <summary>
        /// Each caption getter sets only Caption.Foreground and Caption.Background. Every other
        /// member keeps whatever the SPageCaptionColors constructor gives it.
        /// </summary>
        public static SPageCaptionColors PageCaptionColorsGet()
        {
            SPageCaptionColors Result;

            Result = new SPageCaptionColors();

            Result.Caption.Foreground = 0xFFFFFFFF;
            Result.Caption.Background = 0xFF407CD8;

            return Result;
        }

        /// <summary>
        /// Differs from PageCaptionColorsGet in both values: foreground 0xFF0078D3 over background
        /// 0xFFFFFFFF.
        /// </summary>
        public static SPageCaptionColors PageCaptionColors2Get()
        {
            SPageCaptionColors Result;

            Result = new SPageCaptionColors();

            Result.Caption.Foreground = 0xFF0078D3;
            Result.Caption.Background = 0xFFFFFFFF;

            return Result;
        }

        /// <summary>
        /// Uses the same background as PageCaptionColors2Get, but with foreground 0xFFEC5A26.
        /// </summary>
        public static SPageCaptionColors PageCaptionPromoActionColorsGet()
        {
            SPageCaptionColors Result;

            Result = new SPageCaptionColors();

            Result.Caption.Foreground = 0xFFEC5A26;
            Result.Caption.Background = 0xFFFFFFFF;

            return Result;
        }

        /// <summary>
        /// Writes into the SColorSettings and SSeparatorColors objects that the SGraphColors
        /// constructor created. Background is nullable but is given a value here, so it is not null
        /// in the result. Both text color pairs share background 0x00FFFFFF, whose top byte differs
        /// from the 0xFF used by the other values.
        /// </summary>
        public static SGraphColors GraphColorsGet()
        {
            SGraphColors Result;

            Result = new SGraphColors();

            Result.Background = 0xFFFFFFFF;
            Result.LegendTextColors.Foreground = 0xFF000000;
            Result.LegendTextColors.Background = 0x00FFFFFF;
            Result.NumberColors.Foreground = 0xFFAAAAAA;
            Result.NumberColors.Background = 0x00FFFFFF;

            Result.SeparatorColors.TopBorder = 0xFFD2D2D2;
            Result.SeparatorColors.BottomBorder = 0xFFD2D2D2;

            // Replaces the list made by the constructor, so the result holds exactly three entries
            // in this order. Only Foreground is set on each; for example, index 0 is 0xFF4CAF50
            // and index 2 is 0xFF407CD8.
            Result.GraphColors = new List<SColorSettings>();
            Result.GraphColors.Add(new SColorSettings() { Foreground = 0xFF4CAF50 });
            Result.GraphColors.Add(new SColorSettings() { Foreground = 0xFFED1C24 });
            Result.GraphColors.Add(new SColorSettings() { Foreground = 0xFF407CD8 });

            // Only Foreground is set for the empty-graph indicator, so its Background keeps the
            // SColorSettings default.
            Result.NoGraphColors.Foreground = 0xFFAAAAAA;

            return Result;
        }

        /// <summary>
        /// Maps an icon state to the value InternalSvgColorMappingGet pairs with key 0xFFD2D2D2.
        /// All five named states, Available through Enlable, yield the same 0xFFD2D2D2, so the
        /// state does not change the output color. Result starts at default, which is 0.
        /// </summary>
        private static uint IconStateColorGet(IconStatesEnum iState)
        {
            uint Result;

            Result = default;
            switch (iState)
            {
                case IconStatesEnum.Available:
                    Result = 0xFFD2D2D2;
                    break;

                case IconStatesEnum.Finished:
                    Result = 0xFFD2D2D2;
                    break;

                case IconStatesEnum.InProcess:
                    Result = 0xFFD2D2D2;
                    break;

                case IconStatesEnum.Unavailable:
                    Result = 0xFFD2D2D2;
                    break;

                case IconStatesEnum.Enlable:
                    Result = 0xFFD2D2D2;
                    break;

                // Any state outside the five cases is passed to
                // CExceptionService.SystemExceptionThrow together with the offending value.
                default:
                    CExceptionService.SystemExceptionThrow("Указано нераспознанное значение состояния элемента иконки.",
                        "Состояние", iState);
                    break;
            }

            return Result;
        }

        /// <summary>
        /// Indexing Caption relies on the SBuyControlColors constructor having stored an
        /// SColorSettings under every ButtonStatesEnum value; the assignments write into those
        /// objects. A key missing from the dictionary would throw KeyNotFoundException. Normal,
        /// Pressed, Focused and Disabled all get the same pair: caption background 0xFF04A863 with
        /// foreground 0xFFFFFFFF.
        /// </summary>
        public static SBuyControlColors BuyControlColorsGet()
        {
            SBuyControlColors Result;

            Result = new SBuyControlColors();

            Result.Background[ButtonStatesEnum.Normal] = 0xFFFFFFFF;
            Result.Background[ButtonStatesEnum.Pressed] = 0xFFFFFFFF;
            Result.Background[ButtonStatesEnum.Focused] = 0xFFFFFFFF;
            Result.Background[ButtonStatesEnum.Disabled] = 0xFFFFFFFF;

            Result.Caption[ButtonStatesEnum.Normal].Background = 0xFF04A863;
            Result.Caption[ButtonStatesEnum.Normal].Foreground = 0xFFFFFFFF;
            Result.Caption[ButtonStatesEnum.Pressed].Background = 0xFF04A863;
            Result.Caption[ButtonStatesEnum.Pressed].Foreground = 0xFFFFFFFF;
            Result.Caption[ButtonStatesEnum.Focused].Background = 0xFF04A863;
            Result.Caption[ButtonStatesEnum.Focused].Foreground = 0xFFFFFFFF;
            Result.Caption[ButtonStatesEnum.Disabled].Background = 0xFF04A863;
            Result.Caption[ButtonStatesEnum.Disabled].Foreground = 0xFFFFFFFF;

            // DiscountColors takes the same background value, 0x00FFFFFF, that GraphColorsGet
            // gives to the graph text.
            Result.DiscountColors.Background = 0x00FFFFFF;
            Result.DiscountColors.Foreground = 0xFFFFFFFF;

            return Result;
        }

        /// <summary>
        /// Returns the map for an icon type and an optional state. With iState null, the
        /// state-driven types come back empty.
        /// </summary>
        internal static Dictionary<uint, uint> SvgColorMappingGet(IconTypesEnum iIconType, Nullable<IconStatesEnum> iState)
        {
            Dictionary<uint, uint> Result;

            Result = InternalSvgColorMappingGet(iIconType, iState);

            return Result;
        }

        /// <summary>
        /// Acts as the two-argument overload with iState null. Dictionary, Lesson, Statistics,
        /// Synopsis_1, Exam, Message and Synopsis_2 therefore yield an empty dictionary.
        /// </summary>
        internal static Dictionary<uint, uint> SvgColorMappingGet(IconTypesEnum iIconType)
        {
            Dictionary<uint, uint> Result;

            Result = InternalSvgColorMappingGet(iIconType, null);

            return Result;
        }

        /// <summary>
        /// Builds a new dictionary on every call, so callers may change it without affecting later
        /// calls. Each supported type adds at most one pair, and each fixed pair has equal key and
        /// value; for example, Pencil maps 0xFFAAAAAA to itself. Add would throw ArgumentException
        /// on a repeated key, and no case adds more than one entry.
        /// </summary>
        private static Dictionary<uint, uint> InternalSvgColorMappingGet(IconTypesEnum iIconType, Nullable<IconStatesEnum> iState)
        {
            Dictionary<uint, uint> Result;

            Result = new Dictionary<uint, uint>();
            switch (iIconType)
            {
                case IconTypesEnum.Pencil:
                    Result.Add(0xFFAAAAAA, 0xFFAAAAAA);
                    break;

                case IconTypesEnum.Tip:
                    Result.Add(0xFFFFFFFF, 0xFFFFFFFF);
                    break;

                case IconTypesEnum.AngleArrowForward:
                    Result.Add(0xFF969696, 0xFF969696);
                    break;

                case IconTypesEnum.Dictionary:
                case IconTypesEnum.Lesson:
                case IconTypesEnum.Statistics:
                case IconTypesEnum.Synopsis_1:
                case IconTypesEnum.Exam:
                case IconTypesEnum.Message:
                case IconTypesEnum.Synopsis_2:
                    // The state-driven types get a pair only when a state is given: key 0xFFD2D2D2
                    // paired with the result of IconStateColorGet, which for every named state is
                    // also 0xFFD2D2D2. Without a state, nothing is added.
                    if (iState.HasValue)
                    {
                        uint LIconStateColor = IconStateColorGet(iState.Value);
                        Result.Add(0xFFD2D2D2, LIconStateColor);
                    }
                    break;

                case IconTypesEnum.AngleArrowForward_2:
                    Result.Add(0xFF969696, 0xFF969696);
                    break;

                case IconTypesEnum.ArrowBack_2:
                    Result.Add(0xFFAAAAAA, 0xFFAAAAAA);
                    break;

                case IconTypesEnum.ArrowForward_2:
                    Result.Add(0xFFAAAAAA, 0xFFAAAAAA);
                    break;

                case IconTypesEnum.OpenedMessage:
                case IconTypesEnum.ClosedMessage:
                    Result.Add(0xFFFFFFFF, 0xFFFFFFFF);
                    break;

                // Any icon type without a case here is handed to
                // CExceptionService.SystemExceptionThrow.
                default:
                    CExceptionService.SystemExceptionThrow("Указано неподдерживаемое значение нумератора IconTypesEnum.");
                    break;
            }

            return Result;
        }
    }
}
