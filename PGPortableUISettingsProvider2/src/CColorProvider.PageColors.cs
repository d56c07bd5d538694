using System;

using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    public static partial class CColorProvider
    {
        /// <summary>
        /// Returns the start page colors. Every color in this class is a 32-bit value with alpha in
        /// the top byte, then red, green and blue. For example, 0xFF999999 is alpha 255 (opaque)
        /// with red, green and blue each 0x99 = 153, a mid grey.
        /// </summary>
        public static SRootPageColors RootPageColorsGet()
        {
            // начало исключительной ситуации
            IExceptionHandle LException = null;
            // конец исключительной ситуации

            // начало общего кода на каждый метод
            object[,] LMethodArguments = null;
            // LMethodArguments stays null because the method takes no arguments, so there is
            // nothing to record for the error report.
            Type LType = typeof(CColorProvider);
            // The name is a literal string, not taken from the method itself, so renaming the
            // method does not change what error tracking reports. Update this text together with
            // the method name.
            string LMethodName = "RootPageColorsGet()";
            SRootPageColors ReturnValue = null;

            Exception LExceptionValue = null;
            CException LStackCallRemove = null;
            CException LCurrentException = null;
            // конец общего кода на каждый метод

            // начало кода инициализации
            // конец кода инициализации

            try
            {
                // начало кода до тела метода, в том числе кода добавления в стек вызова
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                    LException, LType, LMethodName, ref LCurrentException);
                // конец кода до тела метода, в том числе кода добавления в стек вызова

                // начало тела метода

                ReturnValue = new SRootPageColors();
                ReturnValue.Background = 0xFFFFFFFF;
                // Button is not created here, so the SRootPageColors constructor must create it.
                // Otherwise this line throws NullReferenceException, which the catch block
                // captures.
                ReturnValue.Button.Background = 0xFF999999;
                ReturnValue.Button.Border = 0xFFD2D2D2;

                // конец тела метода
            }
            catch (Exception LocalException)
            {
                // начало кода реакции на возврат исключения из кода метода
                LExceptionValue = LocalException;
                // конец кода реакции на возврат исключения из кода метода
            }
            // начало кода после тела метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                LException, LExceptionValue, LCurrentException, LMethodArguments, LStackCallRemove);
            // конец кода после тела метода

            // начало кода возврата значения
            return ReturnValue;
            // конец кода возврата значения
        }

        /// <summary>
        /// Returns the lesson list colors, with one entry per state (Normal, Hot, Pressed,
        /// HotPressed, Disabled) for each part of a list item. A state with no assignment keeps
        /// whatever the type's constructor gives it.
        /// </summary>
        public static SLessonListPageColors LessonListPageColorsGet()
        {
            // начало исключительной ситуации
            IExceptionHandle LException = null;
            // конец исключительной ситуации

            // начало общего кода на каждый метод
            object[,] LMethodArguments = null;
            Type LType = typeof(CColorProvider);
            string LMethodName = "LessonListPageColorsGet()";
            SLessonListPageColors ReturnValue = null;

            Exception LExceptionValue = null;
            CException LStackCallRemove = null;
            CException LCurrentException = null;
            // конец общего кода на каждый метод

            // начало кода инициализации
            // конец кода инициализации

            try
            {
                // начало кода до тела метода, в том числе кода добавления в стек вызова
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                    LException, LType, LMethodName, ref LCurrentException);
                // конец кода до тела метода, в том числе кода добавления в стек вызова

                // начало тела метода

                ReturnValue = new SLessonListPageColors();
                // An alpha of 0x00 makes the color fully transparent, so in the Normal state the
                // item shows whatever is behind it. Hot, Pressed and HotPressed use opaque green:
                // 0xFF4CAF50 is red 76, green 175, blue 80.
                ReturnValue.ListItem.Normal.Background = 0x00FFFFFF;
                ReturnValue.ListItem.Hot.Background = 0xFF4CAF50;
                ReturnValue.ListItem.Pressed.Background = 0xFF4CAF50;
                ReturnValue.ListItem.HotPressed.Background = 0xFF4CAF50;
                ReturnValue.BottomBorder.Normal.Background = 0xFFD2D2D2;
                ReturnValue.BottomBorder.Hot.Background = 0xFFD2D2D2;
                ReturnValue.BottomBorder.Pressed.Background = 0xFFD2D2D2;
                ReturnValue.BottomBorder.HotPressed.Background = 0xFFD2D2D2;

                // In the highlighted states, the number, caption and image switch to white
                // (0xFFFFFFFF) so they stay readable on the green item background set above.
                ReturnValue.ListItemNumber.Normal.Foreground = 0xFFAAAAAA;
                ReturnValue.ListItemNumber.Hot.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemNumber.Pressed.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemNumber.HotPressed.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemNumber.Normal.Background = 0x00FFFFFF;

                ReturnValue.ListItemCaption.Normal.Foreground = 0xFF000000;
                ReturnValue.ListItemCaption.Hot.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemCaption.Pressed.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemCaption.HotPressed.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemCaption.Normal.Background = 0x00FFFFFF;

                ReturnValue.ListItemImage.Normal.Foreground = 0xFFAAAAAA;
                ReturnValue.ListItemImage.Hot.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemImage.Pressed.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemImage.HotPressed.Foreground = 0xFFFFFFFF;
                // Disabled is set only for the image and the grade. Other parts of a disabled item
                // keep their constructor defaults.
                ReturnValue.ListItemImage.Disabled.Foreground = 0xFFAAAAAA;

                // The grade text is white in every state, including Disabled, so it relies on the
                // colored grade backgrounds below for contrast.
                ReturnValue.ListItemGrade.Normal.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemGrade.Hot.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemGrade.Pressed.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemGrade.HotPressed.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemGrade.Disabled.Foreground = 0xFFFFFFFF;

                ReturnValue.ListItemImage.Normal.Background = 0x00FFFFFF;
                ReturnValue.ListItemImage.Hot.Background = 0x00FFFFFF;
                ReturnValue.ListItemImage.Pressed.Background = 0x00FFFFFF;
                ReturnValue.ListItemImage.HotPressed.Background = 0x00FFFFFF;

                // Grade backgrounds run from not available (grey), to available but not passed
                // (blue), through the passed grades. Awful and Bad share the same red, 0xFFBD1F2D,
                // so these two grades look identical. Give one of them a new value if they must be
                // told apart.
                ReturnValue.ImageNotYetAvailable.Background = 0xFF999999;
                ReturnValue.ImageNotYetAvailable.Border = 0xFFD2D2D2;
                ReturnValue.AvailableNotPassed.Background = 0xFF407CD8;
                ReturnValue.AvailableNotPassed.Border = 0xFFD2D2D2;
                ReturnValue.PassedAwful.Background = 0xFFBD1F2D;
                ReturnValue.PassedAwful.Border = 0xFFD2D2D2;
                ReturnValue.PassedBad.Background = 0xFFBD1F2D;
                ReturnValue.PassedBad.Border = 0xFFD2D2D2;
                ReturnValue.PassedNormal.Background = 0xFFEF801A;
                ReturnValue.PassedNormal.Border = 0xFFD2D2D2;
                ReturnValue.PassedGood.Background = 0xFF19A649;
                ReturnValue.PassedGood.Border = 0xFFD2D2D2;
                ReturnValue.PassedExcellent.Background = 0xFF008638;
                ReturnValue.PassedExcellent.Border = 0xFFD2D2D2;

                // конец тела метода
            }
            catch (Exception LocalException)
            {
                // начало кода реакции на возврат исключения из кода метода
                LExceptionValue = LocalException;
                // конец кода реакции на возврат исключения из кода метода
            }
            // начало кода после тела метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                LException, LExceptionValue, LCurrentException, LMethodArguments, LStackCallRemove);
            // конец кода после тела метода

            // начало кода возврата значения
            return ReturnValue;
            // конец кода возврата значения
        }

        /// <summary>
        /// Same scheme as LessonListPageColorsGet, but the states are indexed by ButtonStatesEnum
        /// instead of named properties. The highlight green is 0xFF04A863 here instead of
        /// 0xFF4CAF50. The two methods are separate, so changing one does not change the other.
        /// </summary>
        public static SLessonListPageColors2 LessonListPageColors2Get()
        {
            // начало исключительной ситуации
            IExceptionHandle LException = null;
            // конец исключительной ситуации

            // начало общего кода на каждый метод
            object[,] LMethodArguments = null;
            Type LType = typeof(CColorProvider);
            string LMethodName = "LessonListPageColors2Get()";
            SLessonListPageColors2 ReturnValue = null;

            Exception LExceptionValue = null;
            CException LStackCallRemove = null;
            CException LCurrentException = null;
            // конец общего кода на каждый метод

            // начало кода инициализации
            // конец кода инициализации

            try
            {
                // начало кода до тела метода, в том числе кода добавления в стек вызова
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                    LException, LType, LMethodName, ref LCurrentException);
                // конец кода до тела метода, в том числе кода добавления в стек вызова

                // начало тела метода

                ReturnValue = new SLessonListPageColors2();
                // The indexer must already have an entry for each ButtonStatesEnum value used. If
                // the constructor did not create one, this assignment fails and the error is
                // captured by the catch block.
                ReturnValue.Caption[ButtonStatesEnum.Normal].Foreground = 0xFF000000;
                ReturnValue.Caption[ButtonStatesEnum.Hot].Foreground = 0xFFFFFFFF;
                ReturnValue.Caption[ButtonStatesEnum.Pressed].Foreground = 0xFFFFFFFF;
                ReturnValue.Caption[ButtonStatesEnum.HotPressed].Foreground = 0xFFFFFFFF;
                ReturnValue.Caption[ButtonStatesEnum.Normal].Background = 0x00FFFFFF;
                ReturnValue.Caption[ButtonStatesEnum.Hot].Background = 0xFF04A863;
                ReturnValue.Caption[ButtonStatesEnum.Pressed].Background = 0xFF04A863;
                ReturnValue.Caption[ButtonStatesEnum.HotPressed].Background = 0xFF04A863;

                ReturnValue.Number[ButtonStatesEnum.Normal].Foreground = 0xFFAAAAAA;
                ReturnValue.Number[ButtonStatesEnum.Hot].Foreground = 0xFFFFFFFF;
                ReturnValue.Number[ButtonStatesEnum.Pressed].Foreground = 0xFFFFFFFF;
                ReturnValue.Number[ButtonStatesEnum.HotPressed].Foreground = 0xFFFFFFFF;
                // The number background stays transparent in every state, so in the highlighted
                // states the number shows on the caption's green background.
                ReturnValue.Number[ButtonStatesEnum.Normal].Background = 0x00FFFFFF;
                ReturnValue.Number[ButtonStatesEnum.Hot].Background = 0x00FFFFFF;
                ReturnValue.Number[ButtonStatesEnum.Pressed].Background = 0x00FFFFFF;
                ReturnValue.Number[ButtonStatesEnum.HotPressed].Background = 0x00FFFFFF;

                // Border is the only part here that sets Disabled. Every border state uses the
                // same light grey, 0xFFD2D2D2, so the border does not change when the state
                // changes.
                ReturnValue.Border[ButtonStatesEnum.Normal] = 0xFFD2D2D2;
                ReturnValue.Border[ButtonStatesEnum.Hot] = 0xFFD2D2D2;
                ReturnValue.Border[ButtonStatesEnum.Pressed] = 0xFFD2D2D2;
                ReturnValue.Border[ButtonStatesEnum.HotPressed] = 0xFFD2D2D2;
                ReturnValue.Border[ButtonStatesEnum.Disabled] = 0xFFD2D2D2;

                // These grade colors repeat the values in LessonListPageColorsGet. Keep both in
                // step if the two list versions should match.
                ReturnValue.ImageNotYetAvailable.Background = 0xFF999999;
                ReturnValue.ImageNotYetAvailable.Border = 0xFFD2D2D2;
                ReturnValue.AvailableNotPassed.Background = 0xFF407CD8;
                ReturnValue.AvailableNotPassed.Border = 0xFFD2D2D2;
                ReturnValue.PassedAwful.Background = 0xFFBD1F2D;
                ReturnValue.PassedAwful.Border = 0xFFD2D2D2;
                ReturnValue.PassedBad.Background = 0xFFBD1F2D;
                ReturnValue.PassedBad.Border = 0xFFD2D2D2;
                ReturnValue.PassedNormal.Background = 0xFFEF801A;
                ReturnValue.PassedNormal.Border = 0xFFD2D2D2;
                ReturnValue.PassedGood.Background = 0xFF19A649;
                ReturnValue.PassedGood.Border = 0xFFD2D2D2;
                ReturnValue.PassedExcellent.Background = 0xFF008638;
                ReturnValue.PassedExcellent.Border = 0xFFD2D2D2;

                // конец тела метода
            }
            catch (Exception LocalException)
            {
                // начало кода реакции на возврат исключения из кода метода
                LExceptionValue = LocalException;
                // конец кода реакции на возврат исключения из кода метода
            }
            // начало кода после тела метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                LException, LExceptionValue, LCurrentException, LMethodArguments, LStackCallRemove);
            // конец кода после тела метода

            // начало кода возврата значения
            return ReturnValue;
            // конец кода возврата значения
        }

        /// <summary>
        /// Statistics indicator colors. Each category has a fill color and a darker border of the
        /// same hue. For example, correct answers use fill 0xFF66CC66 with border 0xFF00A14B.
        /// </summary>
        public static SStatisticIndicatorColors StatisticIndicatorColorsGet()
        {
            // начало исключительной ситуации
            IExceptionHandle LException = null;
            // конец исключительной ситуации

            // начало общего кода на каждый метод
            object[,] LMethodArguments = null;
            Type LType = typeof(CColorProvider);
            string LMethodName = "StatisticIndicatorColorsGet()";
            SStatisticIndicatorColors ReturnValue = null;

            Exception LExceptionValue = null;
            CException LStackCallRemove = null;
            CException LCurrentException = null;
            // конец общего кода на каждый метод

            // начало кода инициализации
            // конец кода инициализации

            try
            {
                // начало кода до тела метода, в том числе кода добавления в стек вызова
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                    LException, LType, LMethodName, ref LCurrentException);
                // конец кода до тела метода, в том числе кода добавления в стек вызова

                // начало тела метода

                ReturnValue = new SStatisticIndicatorColors();
                ReturnValue.EvveVosColor = 0xFF66CC66;
                ReturnValue.EvveVosColorBorder = 0xFF00A14B;
                ReturnValue.WordErrorsColor = 0xFF36C3EA;
                ReturnValue.WordErrorsColorBorder = 0xFF407CD8;
                ReturnValue.GrammaticErrorsColor = 0xFFF97575;
                ReturnValue.GrammaticErrorsColorBorder = 0xFFBE1E2D;
                // Undefined is the neutral grey pair, used when a result falls into none of the
                // three categories.
                ReturnValue.UndefinedColor = 0xFFAAAAAA;
                ReturnValue.UndefinedColorBorder = 0xFF969696;

                // конец тела метода
            }
            catch (Exception LocalException)
            {
                // начало кода реакции на возврат исключения из кода метода
                LExceptionValue = LocalException;
                // конец кода реакции на возврат исключения из кода метода
            }
            // начало кода после тела метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                LException, LExceptionValue, LCurrentException, LMethodArguments, LStackCallRemove);
            // конец кода после тела метода

            // начало кода возврата значения
            return ReturnValue;
            // конец кода возврата значения
        }

        /// <summary>
        /// Returns a scheme with a single color. The value 0xFF0078D3 is also the banner and button
        /// blue in PurchasePageColorsGet4.
        /// </summary>
        public static SStatisticIndicatorColors2 StatisticIndicatorColors2Get()
        {
            // начало исключительной ситуации
            IExceptionHandle LException = null;
            // конец исключительной ситуации

            // начало общего кода на каждый метод
            object[,] LMethodArguments = null;
            Type LType = typeof(CColorProvider);
            string LMethodName = "StatisticIndicatorColors2Get()";
            SStatisticIndicatorColors2 ReturnValue = null;

            Exception LExceptionValue = null;
            CException LStackCallRemove = null;
            CException LCurrentException = null;
            // конец общего кода на каждый метод

            // начало кода инициализации
            // конец кода инициализации

            try
            {
                // начало кода до тела метода, в том числе кода добавления в стек вызова
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                    LException, LType, LMethodName, ref LCurrentException);
                // конец кода до тела метода, в том числе кода добавления в стек вызова

                // начало тела метода

                ReturnValue = new SStatisticIndicatorColors2();
                ReturnValue.Color = 0xFF0078D3;

                // конец тела метода
            }
            catch (Exception LocalException)
            {
                // начало кода реакции на возврат исключения из кода метода
                LExceptionValue = LocalException;
                // конец кода реакции на возврат исключения из кода метода
            }
            // начало кода после тела метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                LException, LExceptionValue, LCurrentException, LMethodArguments, LStackCallRemove);
            // конец кода после тела метода

            // начало кода возврата значения
            return ReturnValue;
            // конец кода возврата значения
        }

        /// <summary>
        /// Sign-in page colors. The caption is dark blue (0xFF003366) on opaque white. The progress
        /// ring uses the same blue as the not-passed lesson grade.
        /// </summary>
        public static SAuthenticationPageColors AuthenticationPageColorsGet()
        {
            // начало исключительной ситуации
            IExceptionHandle LException = null;
            // конец исключительной ситуации

            // начало общего кода на каждый метод
            object[,] LMethodArguments = null;
            Type LType = typeof(CColorProvider);
            string LMethodName = "AuthenticationPageColorsGet()";
            SAuthenticationPageColors ReturnValue = null;

            Exception LExceptionValue = null;
            CException LStackCallRemove = null;
            CException LCurrentException = null;
            // конец общего кода на каждый метод

            // начало кода инициализации
            // конец кода инициализации

            try
            {
                // начало кода до тела метода, в том числе кода добавления в стек вызова
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                    LException, LType, LMethodName, ref LCurrentException);
                // конец кода до тела метода, в том числе кода добавления в стек вызова

                // начало тела метода

                ReturnValue = new SAuthenticationPageColors();
                ReturnValue.InfoItemCaption.Background = 0xFFFFFFFF;
                ReturnValue.InfoItemCaption.Foreground = 0xFF003366;
                ReturnValue.ProgressRing = 0xFF407CD8;

                // конец тела метода
            }
            catch (Exception LocalException)
            {
                // начало кода реакции на возврат исключения из кода метода
                LExceptionValue = LocalException;
                // конец кода реакции на возврат исключения из кода метода
            }
            // начало кода после тела метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                LException, LExceptionValue, LCurrentException, LMethodArguments, LStackCallRemove);
            // конец кода после тела метода

            // начало кода возврата значения
            return ReturnValue;
            // конец кода возврата значения
        }

        /// <summary>
        /// Settings list colors. The caption text is the same dark blue in every state, and only
        /// the background changes: transparent in Normal, opaque white otherwise.
        /// </summary>
        public static SSettingsPageColors SettingsPageColorsGet()
        {
            // начало исключительной ситуации
            IExceptionHandle LException = null;
            // конец исключительной ситуации

            // начало общего кода на каждый метод
            object[,] LMethodArguments = null;
            Type LType = typeof(CColorProvider);
            string LMethodName = "SettingsPageColorsGet()";
            SSettingsPageColors ReturnValue = null;

            Exception LExceptionValue = null;
            CException LStackCallRemove = null;
            CException LCurrentException = null;
            // конец общего кода на каждый метод

            // начало кода инициализации
            // конец кода инициализации

            try
            {
                // начало кода до тела метода, в том числе кода добавления в стек вызова
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                    LException, LType, LMethodName, ref LCurrentException);
                // конец кода до тела метода, в том числе кода добавления в стек вызова

                // начало тела метода

                ReturnValue = new SSettingsPageColors();
                ReturnValue.ListItemCaption.Normal.Foreground = 0xFF003366;
                ReturnValue.ListItemCaption.Hot.Foreground = 0xFF003366;
                ReturnValue.ListItemCaption.Pressed.Foreground = 0xFF003366;
                ReturnValue.ListItemCaption.HotPressed.Foreground = 0xFF003366;
                ReturnValue.ListItemCaption.Disabled.Foreground = 0xFF003366;
                // Normal alone is transparent, so an idle row blends into the page, while an
                // active row is drawn as a white box.
                ReturnValue.ListItemCaption.Normal.Background = 0x00FFFFFF;
                ReturnValue.ListItemCaption.Hot.Background = 0xFFFFFFFF;
                ReturnValue.ListItemCaption.Pressed.Background = 0xFFFFFFFF;
                ReturnValue.ListItemCaption.HotPressed.Background = 0xFFFFFFFF;
                ReturnValue.ReviewText = 0xFF003366;

                // конец тела метода
            }
            catch (Exception LocalException)
            {
                // начало кода реакции на возврат исключения из кода метода
                LExceptionValue = LocalException;
                // конец кода реакции на возврат исключения из кода метода
            }
            // начало кода после тела метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                LException, LExceptionValue, LCurrentException, LMethodArguments, LStackCallRemove);
            // конец кода после тела метода

            // начало кода возврата значения
            return ReturnValue;
            // конец кода возврата значения
        }

        /// <summary>
        /// Returns the same type and, at present, exactly the same values as SettingsPageColorsGet.
        /// The two methods are independent, so an edit here does not reach the other one.
        /// </summary>
        public static SSettingsPageColors SettingsPageColors2Get()
        {
            // начало исключительной ситуации
            IExceptionHandle LException = null;
            // конец исключительной ситуации

            // начало общего кода на каждый метод
            object[,] LMethodArguments = null;
            Type LType = typeof(CColorProvider);
            string LMethodName = "SettingsPageColors2Get()";
            SSettingsPageColors ReturnValue = null;

            Exception LExceptionValue = null;
            CException LStackCallRemove = null;
            CException LCurrentException = null;
            // конец общего кода на каждый метод

            // начало кода инициализации
            // конец кода инициализации

            try
            {
                // начало кода до тела метода, в том числе кода добавления в стек вызова
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                    LException, LType, LMethodName, ref LCurrentException);
                // конец кода до тела метода, в том числе кода добавления в стек вызова

                // начало тела метода

                ReturnValue = new SSettingsPageColors();
                ReturnValue.ListItemCaption.Normal.Foreground = 0xFF003366;
                ReturnValue.ListItemCaption.Hot.Foreground = 0xFF003366;
                ReturnValue.ListItemCaption.Pressed.Foreground = 0xFF003366;
                ReturnValue.ListItemCaption.HotPressed.Foreground = 0xFF003366;
                ReturnValue.ListItemCaption.Disabled.Foreground = 0xFF003366;
                ReturnValue.ListItemCaption.Normal.Background = 0x00FFFFFF;
                ReturnValue.ListItemCaption.Hot.Background = 0xFFFFFFFF;
                ReturnValue.ListItemCaption.Pressed.Background = 0xFFFFFFFF;
                ReturnValue.ListItemCaption.HotPressed.Background = 0xFFFFFFFF;
                ReturnValue.ReviewText = 0xFF003366;

                // конец тела метода
            }
            catch (Exception LocalException)
            {
                // начало кода реакции на возврат исключения из кода метода
                LExceptionValue = LocalException;
                // конец кода реакции на возврат исключения из кода метода
            }
            // начало кода после тела метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                LException, LExceptionValue, LCurrentException, LMethodArguments, LStackCallRemove);
            // конец кода после тела метода

            // начало кода возврата значения
            return ReturnValue;
            // конец кода возврата значения
        }

        /// <summary>
        /// Exam page colors. Each list item has a top and a bottom border, an icon, a caption and a
        /// state area, and the page also has statistics colors and a small set of grade colors.
        /// </summary>
        public static SExamPageColors ExamPageColorsGet()
        {
            // начало исключительной ситуации
            IExceptionHandle LException = null;
            // конец исключительной ситуации

            // начало общего кода на каждый метод
            object[,] LMethodArguments = null;
            Type LType = typeof(CColorProvider);
            string LMethodName = "ExamPageColorsGet()";
            SExamPageColors ReturnValue = null;

            Exception LExceptionValue = null;
            CException LStackCallRemove = null;
            CException LCurrentException = null;
            // конец общего кода на каждый метод

            // начало кода инициализации
            // конец кода инициализации

            try
            {
                // начало кода до тела метода, в том числе кода добавления в стек вызова
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                    LException, LType, LMethodName, ref LCurrentException);
                // конец кода до тела метода, в том числе кода добавления в стек вызова

                // начало тела метода

                ReturnValue = new SExamPageColors();
                // Unlike the lesson list, the Normal item background here is opaque white, not
                // transparent.
                ReturnValue.ListItem.Normal.Background = 0xFFFFFFFF;
                ReturnValue.ListItem.Hot.Background = 0xFF4CAF50;
                ReturnValue.ListItem.Pressed.Background = 0xFF4CAF50;
                ReturnValue.ListItem.HotPressed.Background = 0xFF4CAF50;

                // In Normal and Disabled the top border is light grey and the bottom border is
                // white, so only a top line shows between rows. In the active states both borders
                // turn green, matching the item background.
                ReturnValue.TopBorder.Normal.Background = 0xFFD2D2D2;
                ReturnValue.BottomBorder.Normal.Background = 0xFFFFFFFF;
                ReturnValue.TopBorder.Disabled.Background = 0xFFD2D2D2;
                ReturnValue.BottomBorder.Disabled.Background = 0xFFFFFFFF;
                ReturnValue.TopBorder.Hot.Background = 0xFF4CAF50;
                ReturnValue.BottomBorder.Hot.Background = 0xFF4CAF50;
                ReturnValue.TopBorder.Pressed.Background = 0xFF4CAF50;
                ReturnValue.BottomBorder.Pressed.Background = 0xFF4CAF50;
                ReturnValue.TopBorder.HotPressed.Background = 0xFF4CAF50;
                ReturnValue.BottomBorder.HotPressed.Background = 0xFF4CAF50;

                // The item foreground is set only for the active states, and it is the same green
                // as the background. Normal and Disabled keep their constructor defaults.
                ReturnValue.ListItem.Hot.Foreground = 0xFF4CAF50;
                ReturnValue.ListItem.Pressed.Foreground = 0xFF4CAF50;
                ReturnValue.ListItem.HotPressed.Foreground = 0xFF4CAF50;

                ReturnValue.ListItemIcon.Normal.Foreground = 0xFFAAAAAA;
                ReturnValue.ListItemIcon.Hot.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemIcon.Pressed.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemIcon.HotPressed.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemIcon.Disabled.Foreground = 0xFFAAAAAA;
                ReturnValue.ListItemIcon.Normal.Background = 0x00FFFFFF;
                ReturnValue.ListItemIcon.Hot.Background = 0x00FFFFFF;
                ReturnValue.ListItemIcon.Pressed.Background = 0x00FFFFFF;
                ReturnValue.ListItemIcon.HotPressed.Background = 0x00FFFFFF;

                ReturnValue.ListItemCaption.Normal.Foreground = 0xFF003366;
                // The caption background stays transparent in every state. This is why white
                // caption text in the active states shows against the green item background, not
                // against white.
                ReturnValue.ListItemCaption.Hot.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemCaption.Pressed.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemCaption.HotPressed.Foreground = 0xFFFFFFFF;
                ReturnValue.ListItemCaption.Disabled.Foreground = 0xFF003366;
                ReturnValue.ListItemCaption.Normal.Background = 0x00FFFFFF;
                ReturnValue.ListItemCaption.Hot.Background = 0x00FFFFFF;
                ReturnValue.ListItemCaption.Pressed.Background = 0x00FFFFFF;
                ReturnValue.ListItemCaption.HotPressed.Background = 0x00FFFFFF;
                ReturnValue.ListItemState.Normal.Background = 0x00FFFFFF;
                ReturnValue.ListItemState.Hot.Background = 0x00FFFFFF;
                ReturnValue.ListItemState.Pressed.Background = 0x00FFFFFF;
                ReturnValue.ListItemState.HotPressed.Background = 0x00FFFFFF;

                // StatisticsBorder holds top and bottom border colors directly, not per-state
                // colors.
                ReturnValue.StatisticsBorder.TopBorder = 0xFFD2D2D2;
                ReturnValue.StatisticsBorder.BottomBorder = 0xFFD2D2D2;
                ReturnValue.FinishedRoundsColor = 0xFF003366;
                ReturnValue.DurationColor = 0xFF003366;
                ReturnValue.EvveVosColor = 0xFF66CC66;
                // Word errors here use 0xFFED1C24, which differs from the blue used in
                // StatisticIndicatorColorsGet. The two schemes are set separately.
                ReturnValue.WordErrorsColor = 0xFFED1C24;
                ReturnValue.GrammaticErrorsColor = 0xFFBE1E2D;
                ReturnValue.BadMarkColor = 0xFFBE1E2D;
                ReturnValue.GoodMarkColor = 0xFF66CC66;
                ReturnValue.UndefinedMarkColor = 0xFF36C3EA;

                // Only four grade backgrounds are set here, and no borders. The Normal, Awful and
                // Excellent grades keep constructor defaults.
                ReturnValue.ImageNotYetAvailable.Background = 0xFF999999;
                ReturnValue.AvailableNotPassed.Background = 0xFF407CD8;
                ReturnValue.PassedBad.Background = 0xFFBD1F2D;
                ReturnValue.PassedGood.Background = 0xFF19A649;

                // конец тела метода
            }
            catch (Exception LocalException)
            {
                // начало кода реакции на возврат исключения из кода метода
                LExceptionValue = LocalException;
                // конец кода реакции на возврат исключения из кода метода
            }
            // начало кода после тела метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                LException, LExceptionValue, LCurrentException, LMethodArguments, LStackCallRemove);
            // конец кода после тела метода

            // начало кода возврата значения
            return ReturnValue;
            // конец кода возврата значения
        }

        /// <summary>
        /// Purchase page colors. The buttons have green text on white, with a grey border. Disabled
        /// is the only state that differs: grey text on a lighter grey background.
        /// </summary>
        public static SPurchasePageColors PurchasePageColorsGet()
        {
            // начало исключительной ситуации
            IExceptionHandle LException = null;
            // конец исключительной ситуации

            // начало общего кода на каждый метод
            object[,] LMethodArguments = null;
            Type LType = typeof(CColorProvider);
            string LMethodName = "PurchasePageColorsGet()";
            SPurchasePageColors ReturnValue = null;

            Exception LExceptionValue = null;
            CException LStackCallRemove = null;
            CException LCurrentException = null;
            // конец общего кода на каждый метод

            // начало кода инициализации
            // конец кода инициализации

            try
            {
                // начало кода до тела метода, в том числе кода добавления в стек вызова
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                    LException, LType, LMethodName, ref LCurrentException);
                // конец кода до тела метода, в том числе кода добавления в стек вызова

                // начало тела метода

                ReturnValue = new SPurchasePageColors();
                ReturnValue.CaptionColors.Foreground = 0xFF003366;
                ReturnValue.CaptionColors.Background = 0x00FFFFFF;
                ReturnValue.PriceColors.Foreground = 0xFF003366;
                ReturnValue.PriceColors.Background = 0x00FFFFFF;
                ReturnValue.ButtonColors.Normal.Foreground = 0xFF4CAF50;
                ReturnValue.ButtonColors.Hot.Foreground = 0xFF4CAF50;
                ReturnValue.ButtonColors.Pressed.Foreground = 0xFF4CAF50;
                ReturnValue.ButtonColors.HotPressed.Foreground = 0xFF4CAF50;
                ReturnValue.ButtonColors.Disabled.Foreground = 0xFFAAAAAA;
                ReturnValue.ButtonColors.Normal.Background = 0xFFFFFFFF;
                ReturnValue.ButtonColors.Hot.Background = 0xFFFFFFFF;
                ReturnValue.ButtonColors.Pressed.Background = 0xFFFFFFFF;
                ReturnValue.ButtonColors.HotPressed.Background = 0xFFFFFFFF;
                ReturnValue.ButtonColors.Disabled.Background = 0xFFF0F0F0;
                ReturnValue.ButtonColors.Normal.Border = 0xFFD2D2D2;
                ReturnValue.ButtonColors.Hot.Border = 0xFFD2D2D2;
                ReturnValue.ButtonColors.Pressed.Border = 0xFFD2D2D2;
                ReturnValue.ButtonColors.HotPressed.Border = 0xFFD2D2D2;
                ReturnValue.ButtonColors.Disabled.Border = 0xFFAAAAAA;
                // The input colors are the same in every state: black text on light grey,
                // 0xFFF0F0F0.
                ReturnValue.InputColors.Normal.Foreground = 0xFF000000;
                ReturnValue.InputColors.Hot.Foreground = 0xFF000000;
                ReturnValue.InputColors.Pressed.Foreground = 0xFF000000;
                ReturnValue.InputColors.HotPressed.Foreground = 0xFF000000;
                ReturnValue.InputColors.Disabled.Foreground = 0xFF000000;
                ReturnValue.InputColors.Normal.Background = 0xFFF0F0F0;
                ReturnValue.InputColors.Hot.Background = 0xFFF0F0F0;
                ReturnValue.InputColors.Pressed.Background = 0xFFF0F0F0;
                ReturnValue.InputColors.HotPressed.Background = 0xFFF0F0F0;
                ReturnValue.InputColors.Disabled.Background = 0xFFF0F0F0;
                ReturnValue.InputPlaceholderColor = 0xFFAAAAAA;

                // конец тела метода
            }
            catch (Exception LocalException)
            {
                // начало кода реакции на возврат исключения из кода метода
                LExceptionValue = LocalException;
                // конец кода реакции на возврат исключения из кода метода
            }
            // начало кода после тела метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                LException, LExceptionValue, LCurrentException, LMethodArguments, LStackCallRemove);
            // конец кода после тела метода

            // начало кода возврата значения
            return ReturnValue;
            // конец кода возврата значения
        }

        /// <summary>
        /// A second purchase scheme of the same type, with blue and green filled buttons and a
        /// banner. Hot, Pressed and HotPressed are copied from Normal, not set separately.
        /// </summary>
        public static SPurchasePageColors PurchasePageColorsGet4()
        {
            // начало исключительной ситуации
            IExceptionHandle LException = null;
            // конец исключительной ситуации

            // начало общего кода на каждый метод
            object[,] LMethodArguments = null;
            Type LType = typeof(CColorProvider);
            string LMethodName = "PurchasePageColorsGet4()";
            SPurchasePageColors ReturnValue = null;

            Exception LExceptionValue = null;
            CException LStackCallRemove = null;
            CException LCurrentException = null;
            // конец общего кода на каждый метод

            // начало кода инициализации
            // конец кода инициализации

            try
            {
                // начало кода до тела метода, в том числе кода добавления в стек вызова
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                    LException, LType, LMethodName, ref LCurrentException);
                // конец кода до тела метода, в том числе кода добавления в стек вызова

                // начало тела метода

                ReturnValue = new SPurchasePageColors();
                ReturnValue.CaptionColors.Foreground = 0xFFFFFFFF;
                ReturnValue.CaptionColors.Background = 0x00FFFFFF;
                ReturnValue.PriceColors.Foreground = 0xFF003366;
                ReturnValue.PriceColors.Background = 0x00FFFFFF;
                // Only this scheme sets a price border. In PurchasePageColorsGet, the price border
                // keeps its constructor default.
                ReturnValue.PriceColors.Border = 0xFFD2D2D2;
                // The non-discount price uses the light grey also used for borders, so it reads as
                // secondary next to the green promo price.
                ReturnValue.NoDiscountPriceColors.Foreground = 0xFFD2D2D2;
                ReturnValue.NoDiscountPriceColors.Background = 0x00FFFFFF;
                ReturnValue.PromoActionPriceColors.Foreground = 0xFF04A863;
                ReturnValue.PromoActionPriceColors.Background = 0x00FFFFFF;
                // The caption foreground above is white, the same as this banner text. That white
                // is readable only where it sits on a colored background such as the 0xFF0078D3
                // banner.
                ReturnValue.BannerColors.Foreground = 0xFFFFFFFF;
                ReturnValue.BannerColors.Background = 0xFF0078D3;

                ReturnValue.ButtonColors.Normal.Foreground = 0xFFFFFFFF;
                ReturnValue.ButtonColors.Disabled.Foreground = 0xFFAAAAAA;
                ReturnValue.ButtonColors.Normal.Background = 0xFF0078D3;
                ReturnValue.ButtonColors.Disabled.Background = 0xFFF0F0F0;
                ReturnValue.ButtonColors.Normal.Border = 0xFF0078D3;
                ReturnValue.ButtonColors.Disabled.Border = 0xFFAAAAAA;
                // Hot, Pressed and HotPressed are assigned from Normal only after Normal's
                // foreground, background and border are set above, so they receive those final
                // values. If these assignments moved above those lines, the states would get
                // whatever Normal held at that point. If the state type is a reference type, all
                // four names then point to one object, so a later edit to Hot would also change
                // Normal.
                ReturnValue.ButtonColors.Hot = ReturnValue.ButtonColors.Normal;
                ReturnValue.ButtonColors.Pressed = ReturnValue.ButtonColors.Normal;
                ReturnValue.ButtonColors.HotPressed = ReturnValue.ButtonColors.Normal;

                ReturnValue.PromoButtonColors.Normal.Foreground = 0xFFFFFFFF;
                ReturnValue.PromoButtonColors.Disabled.Foreground = 0xFFAAAAAA;
                ReturnValue.PromoButtonColors.Normal.Background = 0xFF04A863;
                ReturnValue.PromoButtonColors.Disabled.Background = 0xFFF0F0F0;
                ReturnValue.PromoButtonColors.Normal.Border = 0xFF04A863;
                ReturnValue.PromoButtonColors.Disabled.Border = 0xFFAAAAAA;
                // Same pattern as the purchase button above. The copy must follow the three Normal
                // assignments, and Disabled is not copied, so it keeps its own grey values.
                ReturnValue.PromoButtonColors.Hot = ReturnValue.PromoButtonColors.Normal;
                ReturnValue.PromoButtonColors.Pressed = ReturnValue.PromoButtonColors.Normal;
                ReturnValue.PromoButtonColors.HotPressed = ReturnValue.PromoButtonColors.Normal;

                ReturnValue.InputColors.Normal.Foreground = 0xFF003366;
                ReturnValue.InputColors.Normal.Background = 0xFFFFFFFF;
                ReturnValue.InputColors.Normal.Border = 0xFFD2D2D2;
                // Every input state, including Disabled, takes Normal's values here, so the input
                // looks the same in every state. This differs from PurchasePageColorsGet, which
                // sets each state separately. To give one state its own look, assign it after
                // these lines, or set it field by field instead of copying.
                ReturnValue.InputColors.Hot = ReturnValue.InputColors.Normal;
                ReturnValue.InputColors.Pressed = ReturnValue.InputColors.Normal;
                ReturnValue.InputColors.HotPressed = ReturnValue.InputColors.Normal;
                ReturnValue.InputColors.Disabled = ReturnValue.InputColors.Normal;
                ReturnValue.InputPlaceholderColor = 0xFFD2D2D2;

                // конец тела метода
            }
            catch (Exception LocalException)
            {
                // начало кода реакции на возврат исключения из кода метода
                LExceptionValue = LocalException;
                // конец кода реакции на возврат исключения из кода метода
            }
            // начало кода после тела метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                LException, LExceptionValue, LCurrentException, LMethodArguments, LStackCallRemove);
            // конец кода после тела метода

            // начало кода возврата значения
            return ReturnValue;
            // конец кода возврата значения
        }

        /// <summary>
        /// Account page colors: a green separator and two lines of text on transparent backgrounds.
        /// </summary>
        public static SCabinetPageColors CabinetPageColorsGet()
        {
            // начало исключительной ситуации
            IExceptionHandle LException = null;
            // конец исключительной ситуации

            // начало общего кода на каждый метод
            object[,] LMethodArguments = null;
            Type LType = typeof(CColorProvider);
            string LMethodName = "CabinetPageColorsGet()";
            SCabinetPageColors ReturnValue = null;

            Exception LExceptionValue = null;
            CException LStackCallRemove = null;
            CException LCurrentException = null;
            // конец общего кода на каждый метод

            // начало кода инициализации
            // конец кода инициализации

            try
            {
                // начало кода до тела метода, в том числе кода добавления в стек вызова
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                    LException, LType, LMethodName, ref LCurrentException);
                // конец кода до тела метода, в том числе кода добавления в стек вызова

                // начало тела метода

                ReturnValue = new SCabinetPageColors();
                ReturnValue.SeparatorColorSettings.Background = 0xFF66CC66;
                ReturnValue.Line1ColorSettings.Background = 0x00FFFFFF;
                ReturnValue.Line1ColorSettings.Foreground = 0xFF003366;
                ReturnValue.Line2ColorSettings.Background = 0x00FFFFFF;
                // The second line uses 0xFF969696, a lighter grey than the dark blue first line,
                // so it reads as secondary text. The same grey is used for the undefined border in
                // StatisticIndicatorColorsGet.
                ReturnValue.Line2ColorSettings.Foreground = 0xFF969696;

                // конец тела метода
            }
            catch (Exception LocalException)
            {
                // начало кода реакции на возврат исключения из кода метода
                LExceptionValue = LocalException;
                // конец кода реакции на возврат исключения из кода метода
            }
            // начало кода после тела метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PGPortableService,
                LException, LExceptionValue, LCurrentException, LMethodArguments, LStackCallRemove);
            // конец кода после тела метода

            // начало кода возврата значения
            return ReturnValue;
            // конец кода возврата значения
        }
    }
}
