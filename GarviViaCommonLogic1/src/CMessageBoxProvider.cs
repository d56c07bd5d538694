/*
 * Builds and shows the program's message boxes: results after exams, lessons and dictionary
 * rounds, reward-video and lesson-purchase prompts, warnings, update notices and user messages.
 * Most public methods fill a list of positional SMessageBoxParameter values. They then pass a
 * caption, a message constant and the caller's user data to one of four shared helpers. The
 * helpers differ in two ways: one Ok button or a Cancel/Ok pair, and plain Message text or a
 * RichMessage built by CPolyglotCommonLogic.HtmlContentFill. A few methods build
 * SMessageBoxSettings themselves to get other button types, skin managers or a fixed user-data
 * object. Every dialog is shown through CApplicationService.Current.MessageBoxShow; the class
 * keeps no state, though some methods write back into the SApplicationData or message they were
 * given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using PGContentDataDecl1;
using PGLocalizationConstManager1;
using GarviViaCommonLogicDecl1;

namespace GarviViaCommonLogic1
{
    /// <summary>
    /// A static class with no fields, so calls never affect each other here; any shared state lives
    /// in the objects callers pass in or behind CApplicationService.Current.
    /// </summary>
    public static class CMessageBoxProvider
    {
        #region  Exam

        #region Процедуры

        /// <summary>
        /// Result box for a repeated exam. It uses the fixed exam caption and the EXAM_PASSED_WORSE
        /// text, and passes only the new grade, since this case has no previous grade to show.
        /// </summary>
        public static void ExamFinishSecondWorseMessageShow(String iNewGrade, Object iUserData)
        {
            // Nearly every method opens a CExceptionService scope with the Static handling type
            // and its arguments as name-value pairs. The using block disposes the scope when the
            // body ends, whether it returns normally or throws.
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iNewGrade", iNewGrade},
                    {"iUserData", iUserData}
                }))
            {
                // Each parameter carries its own Position index instead of depending on list
                // order; the single value here sits at position 0.
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iNewGrade;
                lParameters.Add(lParameter);

                // The message argument goes to the one-button HTML helper as a path, and that
                // helper turns it into RichMessage. The box gets a single Ok button.
                OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_EXAM,
                    CConstManager.Messagebox.EXAM_PASSED_WORSE_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// The first of three two-grade exam variants. All three put the new grade at position 0
        /// and the previous grade at position 1, and they differ only in the message constant: this
        /// one uses EXAM_PASSED_2_3.
        /// </summary>
        public static void ExamFinishSecondBetterBadMessageShow(String iNewGrade,
            String iPreviousGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iNewGrade", iNewGrade},
                    {"iPreviousGrade", iPreviousGrade},
                    {"iUserData", iUserData}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iNewGrade;
                lParameters.Add(lParameter);
                // A new SMessageBoxParameter object holds the previous grade, so the two entries
                // in the list stay distinct.
                SMessageBoxParameter lParameter2 = new SMessageBoxParameter();
                lParameter2.Position = 1;
                lParameter2.Value = iPreviousGrade;
                lParameters.Add(lParameter2);

                // Same caption and single Ok button as the other exam results; only the message
                // constant selects the variant.
                OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_EXAM,
                    CConstManager.Messagebox.EXAM_PASSED_2_3_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Identical to the previous method except for the message constant EXAM_PASSED_2_2. The
        /// mapping runs Bad to 2_3, Middle to 2_2 and Good to 2_1.
        /// </summary>
        public static void ExamFinishSecondBetterMiddleMessageShow(String iNewGrade,
            String iPreviousGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iNewGrade", iNewGrade},
                    {"iPreviousGrade", iPreviousGrade},
                    {"iUserData", iUserData}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iNewGrade;
                lParameters.Add(lParameter);
                SMessageBoxParameter lParameter2 = new SMessageBoxParameter();
                lParameter2.Position = 1;
                lParameter2.Value = iPreviousGrade;
                lParameters.Add(lParameter2);

                // Position 0 is still the new grade and position 1 the previous one, so the 2_2
                // text receives the same parameter layout as 2_3 and 2_1.
                OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_EXAM,
                    CConstManager.Messagebox.EXAM_PASSED_2_2_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// The Good member of the two-grade exam set, mapped to EXAM_PASSED_2_1.
        /// </summary>
        public static void ExamFinishSecondBetterGoodMessageShow(String iNewGrade,
            String iPreviousGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iNewGrade", iNewGrade},
                    {"iPreviousGrade", iPreviousGrade},
                    {"iUserData", iUserData}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iNewGrade;
                lParameters.Add(lParameter);
                SMessageBoxParameter lParameter2 = new SMessageBoxParameter();
                lParameter2.Position = 1;
                lParameter2.Value = iPreviousGrade;
                lParameters.Add(lParameter2);

                OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_EXAM,
                    CConstManager.Messagebox.EXAM_PASSED_2_1_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// The first-attempt exam variants take a single grade at position 0. Bad maps to
        /// EXAM_PASSED_1_3, Middle to 1_2 and Good to 1_1.
        /// </summary>
        public static void ExamFinishFirstBadMessageShow(String iGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iGrade", iGrade},
                    {"iUserData", iUserData}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iGrade;
                lParameters.Add(lParameter);

                OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_EXAM,
                    CConstManager.Messagebox.EXAM_PASSED_1_3_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Same layout as the Bad variant above, with the EXAM_PASSED_1_2 text.
        /// </summary>
        public static void ExamFinishFirstMiddleMessageShow(String iGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iGrade", iGrade},
                    {"iUserData", iUserData}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iGrade;
                lParameters.Add(lParameter);

                OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_EXAM,
                    CConstManager.Messagebox.EXAM_PASSED_1_2_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Same layout again, with the EXAM_PASSED_1_1 text.
        /// </summary>
        public static void ExamFinishFirstGoodMessageShow(String iGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iGrade", iGrade},
                    {"iUserData", iUserData}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iGrade;
                lParameters.Add(lParameter);

                OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_EXAM,
                    CConstManager.Messagebox.EXAM_PASSED_1_1_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        #endregion

        #endregion

        #region  Exam Unavailable

        /// <summary>
        /// Tells the user the exam is unavailable. It lists the unfinished lessons as one
        /// comma-separated string of zero-padded lesson numbers inside a one-button HTML box.
        /// </summary>
        public static void ExamUnavailableMessageShow(List<SLessonMainPageData> iNotFinishedLessons, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iNotFinishedLessons", iNotFinishedLessons},
                    {"iUserData", iUserData}
                }))
            {
                // Sorting by Position makes the list follow lesson order, not the order the caller
                // supplied. OrderBy is stable, so lessons with equal Position keep their input
                // order. A null list makes OrderBy throw ArgumentNullException.
                List<SLessonMainPageData> lNotFinishedLesson = iNotFinishedLessons
                    .OrderBy(clsLesson => clsLesson.Position).ToList();
                // The separator goes in front of every item except the first, which is detected by
                // the string still being empty. For lessons with Positions 2 and 1 and Numbers 7
                // and 3, the result is "03, 07". An empty list yields an empty string.
                String lLessonNumbers = String.Empty;
                foreach (SLessonMainPageData lLesson in lNotFinishedLesson)
                {
                    if (lLessonNumbers.Length > 0)
                    {
                        lLessonNumbers += ", ";
                    }

                    // Number is read through .Value, so every lesson passed here must have a
                    // Number; an empty nullable throws InvalidOperationException. The D2 format
                    // pads to at least two digits: 3 gives "03", 12 gives "12" and 105 gives
                    // "105".
                    lLessonNumbers += lLesson.Number.Value.ToString("D2");
                }

                // The whole joined string becomes the single parameter at position 0.
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameterNotFinishedLesson = new SMessageBoxParameter();
                lParameterNotFinishedLesson.Position = 0;
                lParameterNotFinishedLesson.Value = lLessonNumbers;
                lParameters.Add(lParameterNotFinishedLesson);

                // Uses its own EXAM_UNAVAILABLE caption, not the exam-result caption, with a
                // single Ok button.
                OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_EXAM_UNAVAILABLE,
                    CConstManager.Messagebox.EXAM_NOT_AVAILABLE_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        #endregion

        #region  Lesson Finish

        #region Процедуры

        /// <summary>
        /// Lesson (practice) results mirror the exam ones, but the caller chooses the caption and
        /// the PRACTICE_PASSED constants. This variant shows only the new grade, at position 0.
        /// </summary>
        public static void LessonFinishSecondWorseMessageShow(String iCaption, String iNewGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iCaption", iCaption}, {"iNewGrade", iNewGrade}, {"iUserData", iUserData}}))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iNewGrade;
                lParameters.Add(lParameter);

                // The caller's caption is passed straight through; nothing here checks it for null
                // or emptiness.
                OneButtonHTMLMessageBoxShow(iCaption, CConstManager.Messagebox.PRACTICE_PASSED_WORSE_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Two-grade practice result: new grade at position 0, previous grade at position 1, with
        /// the PRACTICE_PASSED_2_3 text.
        /// </summary>
        public static void LessonFinishSecondBetterBadMessageShow(String iCaption, String iNewGrade,
            String iPreviousGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iCaption", iCaption}, {"iNewGrade", iNewGrade}, {"iPreviousGrade", iPreviousGrade},
                    {"iUserData", iUserData}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iNewGrade;
                lParameters.Add(lParameter);
                SMessageBoxParameter lParameter2 = new SMessageBoxParameter();
                lParameter2.Position = 1;
                lParameter2.Value = iPreviousGrade;
                lParameters.Add(lParameter2);

                // The helper gets the same parameter list layout as the exam variants, so both
                // families place grades in the same way.
                OneButtonHTMLMessageBoxShow(iCaption, CConstManager.Messagebox.PRACTICE_PASSED_2_3_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Same as the Bad variant but with PRACTICE_PASSED_2_2.
        /// </summary>
        public static void LessonFinishSecondBetterMiddleMessageShow(String iCaption, String iNewGrade,
            String iPreviousGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iCaption", iCaption}, {"iNewGrade", iNewGrade}, {"iPreviousGrade", iPreviousGrade},
                    {"iUserData", iUserData}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iNewGrade;
                lParameters.Add(lParameter);
                SMessageBoxParameter lParameter2 = new SMessageBoxParameter();
                lParameter2.Position = 1;
                lParameter2.Value = iPreviousGrade;
                lParameters.Add(lParameter2);

                OneButtonHTMLMessageBoxShow(iCaption, CConstManager.Messagebox.PRACTICE_PASSED_2_2_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Same as the Bad variant but with PRACTICE_PASSED_2_1.
        /// </summary>
        public static void LessonFinishSecondBetterGoodMessageShow(String iCaption, String iNewGrade,
            String iPreviousGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iCaption", iCaption}, {"iNewGrade", iNewGrade}, {"iPreviousGrade", iPreviousGrade},
                    {"iUserData", iUserData}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iNewGrade;
                lParameters.Add(lParameter);
                SMessageBoxParameter lParameter2 = new SMessageBoxParameter();
                lParameter2.Position = 1;
                lParameter2.Value = iPreviousGrade;
                lParameters.Add(lParameter2);

                OneButtonHTMLMessageBoxShow(iCaption, CConstManager.Messagebox.PRACTICE_PASSED_2_1_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        #endregion

        #endregion

        #region  Lesson Finish

        #region  Lesson Finish  Second

        #region  Lesson Finish  Second  Dictionary

        #region Процедуры

        /// <summary>
        /// Dictionary results follow the same scheme as the lesson ones, with the DICTIONARY_PASSED
        /// constants. This variant shows only the new grade.
        /// </summary>
        public static void DictionaryLearnFinishSecondWorseMessageShow(String iCaption, String iNewGrade,
            Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iCaption", iCaption}, {"iNewGrade", iNewGrade}, {"iUserData", iUserData}}))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iNewGrade;
                lParameters.Add(lParameter);

                OneButtonHTMLMessageBoxShow(iCaption,
                    CConstManager.Messagebox.DICTIONARY_PASSED_WORSE_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Two-grade dictionary result: new grade at position 0, previous at position 1, text
        /// DICTIONARY_PASSED_2_3.
        /// </summary>
        public static void DictionaryLearnFinishSecondBetterBadMessageShow(String iCaption, String iNewGrade,
            String iPreviousGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iCaption", iCaption}, {"iNewGrade", iNewGrade}, {"iPreviousGrade", iPreviousGrade},
                    {"iUserData", iUserData}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iNewGrade;
                lParameters.Add(lParameter);
                SMessageBoxParameter lParameter2 = new SMessageBoxParameter();
                lParameter2.Position = 1;
                lParameter2.Value = iPreviousGrade;
                lParameters.Add(lParameter2);

                OneButtonHTMLMessageBoxShow(iCaption,
                    CConstManager.Messagebox.DICTIONARY_PASSED_2_3_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Same layout with DICTIONARY_PASSED_2_2.
        /// </summary>
        public static void DictionaryLearnFinishSecondBetterMiddleMessageShow(String iCaption, String iNewGrade,
            String iPreviousGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iCaption", iCaption}, {"iNewGrade", iNewGrade}, {"iPreviousGrade", iPreviousGrade},
                    {"iUserData", iUserData}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iNewGrade;
                lParameters.Add(lParameter);
                SMessageBoxParameter lParameter2 = new SMessageBoxParameter();
                lParameter2.Position = 1;
                lParameter2.Value = iPreviousGrade;
                lParameters.Add(lParameter2);

                OneButtonHTMLMessageBoxShow(iCaption,
                    CConstManager.Messagebox.DICTIONARY_PASSED_2_2_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Same layout with DICTIONARY_PASSED_2_1.
        /// </summary>
        public static void DictionaryLearnFinishSecondBetterGoodMessageShow(String iCaption, String iNewGrade,
            String iPreviousGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iCaption", iCaption}, {"iNewGrade", iNewGrade}, {"iPreviousGrade", iPreviousGrade},
                    {"iUserData", iUserData}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iNewGrade;
                lParameters.Add(lParameter);
                SMessageBoxParameter lParameter2 = new SMessageBoxParameter();
                lParameter2.Position = 1;
                lParameter2.Value = iPreviousGrade;
                lParameters.Add(lParameter2);

                OneButtonHTMLMessageBoxShow(iCaption,
                    CConstManager.Messagebox.DICTIONARY_PASSED_2_1_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        #endregion

        #endregion

        #region  Lesson Finish  First

        #region  Lesson Finish  First  Dictionary

        #region Процедуры

        /// <summary>
        /// First-attempt dictionary result with one grade at position 0. Bad maps to
        /// DICTIONARY_PASSED_1_3, Middle to 1_2 and Good to 1_1.
        /// </summary>
        public static void DictionaryLearnFinishFirstBadMessageShow(String iCaption, String iGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iCaption", iCaption}, {"iGrade", iGrade}, {"iUserData", iUserData}}))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iGrade;
                lParameters.Add(lParameter);

                OneButtonHTMLMessageBoxShow(iCaption,
                    CConstManager.Messagebox.DICTIONARY_PASSED_1_3_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Same as the Bad variant with the 1_2 text.
        /// </summary>
        public static void DictionaryLearnFinishFirstMiddleMessageShow(String iCaption, String iGrade,
            Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iCaption", iCaption}, {"iGrade", iGrade}, {"iUserData", iUserData}}))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iGrade;
                lParameters.Add(lParameter);

                OneButtonHTMLMessageBoxShow(iCaption,
                    CConstManager.Messagebox.DICTIONARY_PASSED_1_2_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Same as the Bad variant with the 1_1 text.
        /// </summary>
        public static void DictionaryLearnFinishFirstGoodMessageShow(String iCaption, String iGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iCaption", iCaption}, {"iGrade", iGrade}, {"iUserData", iUserData}}))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iGrade;
                lParameters.Add(lParameter);

                OneButtonHTMLMessageBoxShow(iCaption,
                    CConstManager.Messagebox.DICTIONARY_PASSED_1_1_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }
        #endregion
        #endregion

        #region  Lesson Finish  First  Question

        #region Процедуры

        /// <summary>
        /// First-attempt practice result. Its grade goes to position 0, and the
        /// PRACTICE_PASSED_1_3, 1_2 and 1_1 texts serve Bad, Middle and Good.
        /// </summary>
        public static void LessonFinishFirstBadMessageShow(String iCaption, String iGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iCaption", iCaption}, {"iGrade", iGrade}, {"iUserData", iUserData}}))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iGrade;
                lParameters.Add(lParameter);

                OneButtonHTMLMessageBoxShow(iCaption, CConstManager.Messagebox.PRACTICE_PASSED_1_3_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Same layout with PRACTICE_PASSED_1_2.
        /// </summary>
        public static void LessonFinishFirstMiddleMessageShow(String iCaption, String iGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iCaption", iCaption}, {"iGrade", iGrade}, {"iUserData", iUserData}}))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iGrade;
                lParameters.Add(lParameter);

                OneButtonHTMLMessageBoxShow(iCaption, CConstManager.Messagebox.PRACTICE_PASSED_1_2_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        /// <summary>
        /// Same layout with PRACTICE_PASSED_1_1.
        /// </summary>
        public static void LessonFinishFirstGoodMessageShow(String iCaption, String iGrade, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iCaption", iCaption}, {"iGrade", iGrade}, {"iUserData", iUserData}}))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iGrade;
                lParameters.Add(lParameter);

                OneButtonHTMLMessageBoxShow(iCaption, CConstManager.Messagebox.PRACTICE_PASSED_1_1_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #endregion

        #region  Reward Video

        #region Процедуры

        /// <summary>
        /// The reward-video prompts count down: Fourth uses REWARD_VIDEO_3, Third _2, Second _1 and
        /// First _0. Fourth and Third get a single Ok button; Second and First offer Cancel/Ok.
        /// </summary>
        public static void FourthRewardVideoMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                // No parameters are needed, so null goes through and ends up as the settings'
                // Parameters value.
                OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_AGAIN_FREE,
                    CConstManager.Messagebox.REWARD_VIDEO_3_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        /// <summary>
        /// One-button prompt with the REWARD_VIDEO_2 text and the AGAIN_FREE caption.
        /// </summary>
        public static void ThirdRewardVideoMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_AGAIN_FREE,
                    CConstManager.Messagebox.REWARD_VIDEO_2_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        /// <summary>
        /// The first of the reward-video prompts routed to the two-button HTML helper, so the user
        /// can decline.
        /// </summary>
        public static void SecondRewardVideoMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                TwoButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_AGAIN_FREE,
                    CConstManager.Messagebox.REWARD_VIDEO_1_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        /// <summary>
        /// The only reward-video prompt using MESSAGEBOX_CAPTION_FREE instead of the AGAIN_FREE
        /// caption.
        /// </summary>
        public static void FirstRewardVideoMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                TwoButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_FREE,
                    CConstManager.Messagebox.REWARD_VIDEO_0_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #endregion

        #region  OneEvveVoMessageShow Process   TwoEvveVoMessageShow Process   ThreeEvveVoMessageShow Process

        /// <summary>
        /// Three methods share the EVVEVO caption and a Cancel/Ok layout. They differ only in the
        /// FIRST, SECOND or THIRD_STAR text, and none of them takes parameters.
        /// </summary>
        public static void OneEvveVoMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                TwoButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_EVVEVO,
                    CConstManager.Messagebox.FIRST_STAR_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        /// <summary>
        /// Same as OneEvveVoMessageShow with SECOND_STAR_MESSAGE_MAIN_PAGE.
        /// </summary>
        public static void TwoEvveVoMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                TwoButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_EVVEVO,
                    CConstManager.Messagebox.SECOND_STAR_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        /// <summary>
        /// Same as OneEvveVoMessageShow with THIRD_STAR_MESSAGE_MAIN_PAGE.
        /// </summary>
        public static void ThreeEvveVoMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                TwoButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_EVVEVO,
                    CConstManager.Messagebox.THIRD_STAR_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region  Reward Video Enough

        #region Процедуры

        /// <summary>
        /// Offers the lesson when the user's internal-currency balance is compared with the lesson
        /// price. The box shows both amounts and a comparison sign, with Cancel/Ok buttons.
        /// </summary>
        public static void RewardVideoEnoughMessageShow(Object iUserData, Int64 iLessonPrice,
            Int64 iUserInternalCurrencySum)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iUserData", iUserData}, {"iLessonPrice", iLessonPrice},
                    {"iUserInternalCurrencySum", iUserInternalCurrencySum}
                }))
            {
                // Position 0 holds the balance, position 1 the price and position 2 the sign
                // between them. The two amounts are passed as Int64 values, not pre-formatted
                // strings.
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iUserInternalCurrencySum;
                lParameters.Add(lParameter);
                SMessageBoxParameter lParameter2 = new SMessageBoxParameter();
                lParameter2.Position = 1;
                lParameter2.Value = iLessonPrice;
                lParameters.Add(lParameter2);
                SMessageBoxParameter lParameter3 = new SMessageBoxParameter();
                lParameter3.Position = 2;
                // The sign is "=" only when the two values are exactly equal; any other pair gives
                // ">". For example, price 10 and balance 10 give "=", while price 10 and balance
                // 15 give ">".
                if (iLessonPrice == iUserInternalCurrencySum)
                {
                    lParameter3.Value = "=";
                }
                else
                {
                    lParameter3.Value = ">";
                }

                lParameters.Add(lParameter3);

                // Two-button HTML box with the LESSON_ENOUGH caption, so the user can accept or
                // cancel.
                TwoButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_LESSON_ENOUGH,
                    CConstManager.Messagebox.REWARD_VIDEO_ENOUGH_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        #endregion

        #endregion

        #region  Reward Video Not Enough

        #region Процедуры

        /// <summary>
        /// Counterpart for a balance that falls short. It passes the balance at position 0 and the
        /// price at position 1 with no sign, under the LESSON_NOT_ENOUGH caption.
        /// </summary>
        public static void RewardVideoNotEnoughMessageShow(Object iUserData, Int64 iLessonPrice,
            Int64 iUserInternalCurrencySum)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iUserData", iUserData}, {"iLessonPrice", iLessonPrice},
                    {"iUserInternalCurrencySum", iUserInternalCurrencySum}
                }))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iUserInternalCurrencySum;
                lParameters.Add(lParameter);
                SMessageBoxParameter lParameter2 = new SMessageBoxParameter();
                lParameter2.Position = 1;
                lParameter2.Value = iLessonPrice;
                lParameters.Add(lParameter2);

                TwoButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_LESSON_NOT_ENOUGH,
                    CConstManager.Messagebox.REWARD_VIDEO_NOT_ENOUGH_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        #endregion

        #endregion

        #region  Reward Video N

        #region Процедуры

        /// <summary>
        /// Shows the lesson price alone at position 0 in a one-button box with the
        /// NEW_LESSON_ENOUGH caption.
        /// </summary>
        public static void RewardVideoNMessageShow(Object iUserData, Int64 iLessonPrice)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}, {"iLessonPrice", iLessonPrice}})) 
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                lParameter.Value = iLessonPrice;
                lParameters.Add(lParameter);

                OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_NEW_LESSON_ENOUGH,
                    CConstManager.Messagebox.REWARD_VIDEO_N_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        #endregion

        #endregion

        #region  Reward Video N Minus 1

        #region Процедуры

        /// <summary>
        /// Shows two numbers derived from one price: the price minus one at position 0 and the
        /// price itself at position 1.
        /// </summary>
        public static void RewardVideoNMinus1MessageShow(Object iUserData, Int64 iLessonPrice)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}, {"iLessonPrice", iLessonPrice}}))
            {
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                // Derived here rather than by the caller: a price of 5 yields 4 at position 0 and
                // 5 at position 1.
                lParameter.Value = iLessonPrice - 1;
                lParameters.Add(lParameter);
                SMessageBoxParameter lParameter2 = new SMessageBoxParameter();
                lParameter2.Position = 1;
                lParameter2.Value = iLessonPrice;
                lParameters.Add(lParameter2);

                OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_LESSON_N_MINUS_1,
                    CConstManager.Messagebox.REWARD_VIDEO_N_MINUS_1_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, lParameters);
            }
        }

        #endregion

        #endregion

        #region Content Run Message Show

        /// <summary>
        /// The content name passed in becomes the caption, and the KNOW_MANUAL text is shown with
        /// Cancel/Ok.
        /// </summary>
        public static void ContentRunMessageShow(String iContentName, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iContentName", iContentName}, {"iUserData", iUserData}}))
            {
                TwoButtonHTMLMessageBoxShow(iContentName,
                    CConstManager.Messagebox.KNOW_MANUAL_MESSAGE_MAIN_PAGE,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region Privacy Policy Message Show

        /// <summary>
        /// Privacy-policy notice whose button layout depends on the platform. It passes no user
        /// data, so whatever handles the result receives null.
        /// </summary>
        public static void PrivacyPolicyMessageShow()
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static))
            {
                // The runtime type comes from a static on CExceptionService, not from a parameter,
                // so callers cannot override the choice.
                if (CExceptionService.RuntimeType == RuntimeTypesEnum.IOS)
                {
                    // On iOS only an Ok button is offered.
                    OneButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                        CConstManager.Messagebox.PRIVACY_POLICY_MAIN_PAGE,
                        MessageBoxTypesEnum.Common, null, null);
                }
                else
                {
                    // On every other runtime the same text and caption get a Cancel/Ok pair.
                    TwoButtonHTMLMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                        CConstManager.Messagebox.PRIVACY_POLICY_MAIN_PAGE,
                        MessageBoxTypesEnum.Common, null, null);
                }
            }
        }

        #endregion

        #region TextToSpeech Not Work IOS Message Show

        /// <summary>
        /// Uses the plain-text helper, not the HTML one, so the constant is shown as message text;
        /// the box type is YellowWarning.
        /// </summary>
        public static void TextToSpeechNotWorkIOSMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.Common.MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK_IOS,
                    MessageBoxTypesEnum.YellowWarning, iUserData, null);
            }
        }

        #endregion

        #region TTS Install Message Show

        /// <summary>
        /// Android text-to-speech warning with two buttons. Its text constant differs from the iOS
        /// one and from the generic TextToSpeechNotWork text.
        /// </summary>
        public static void TTSInstallMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalTwoButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.Common.MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK_ANDROID,
                    MessageBoxTypesEnum.YellowWarning, iUserData, null);
            }
        }

        #endregion

        #region Server Sync Failed Message Show

        /// <summary>
        /// The only one-button plain box here besides DiskFullMessageShow to use the RedError type.
        /// </summary>
        public static void ServerSyncFailedMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.Common.MESSAGEBOX_DESCRIPTION_SERVER_SYNC_FAILED,
                    MessageBoxTypesEnum.RedError, iUserData, null);
            }
        }

        #endregion

        #region Help Empty Message Show

        /// <summary>
        /// Plain one-button notice whose text comes from the QuestionPage constants.
        /// </summary>
        public static void HelpEmptyMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.QuestionPage.MESSAGEBOX_DESCRIPTION_HELP_EMPTY,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region Last Lesson Finish Message Show

        /// <summary>
        /// Congratulation caption with a single Ok; the text comes from the QuestionPage constants.
        /// </summary>
        public static void LastLessonFinishMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_CONGRATULATION,
                    CConstManager.QuestionPage.MESSAGEBOX_DESCRIPTION_LAST_LESSON_FINISH,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region Lesson Round Finish Message Show

        /// <summary>
        /// Same pattern as LastLessonFinishMessageShow with the LESSON_ROUND_FINISH text.
        /// </summary>
        public static void LessonRoundFinishMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_CONGRATULATION,
                    CConstManager.QuestionPage.MESSAGEBOX_DESCRIPTION_LESSON_ROUND_FINISH,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region Lesson Finish Message Show

        /// <summary>
        /// Same pattern with the LESSON_FINISH text.
        /// </summary>
        public static void LessonFinishMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_CONGRATULATION,
                    CConstManager.QuestionPage.MESSAGEBOX_DESCRIPTION_LESSON_FINISH,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region Write Review Message Box Show

        /// <summary>
        /// Asks the user to write a review through a plain Cancel/Ok box; the text comes from the
        /// MainPage constants.
        /// </summary>
        public static void WriteReviewMessageBoxShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalTwoButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.MainPage.MESSAGEBOX_DESCRIPTION_WRITE_REVIEW,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region Exam Finish Message Show

        /// <summary>
        /// Congratulation box with the QuestionPage EXAM_FINISH text and a single Ok.
        /// </summary>
        public static void ExamFinishMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_CONGRATULATION,
                    CConstManager.QuestionPage.MESSAGEBOX_DESCRIPTION_EXAM_FINISH,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region Lesson Buy By Internal Currency Messagebox Show

        /// <summary>
        /// Offers to buy a lesson with internal currency. It builds the settings by hand because
        /// the confirm button must be LessonBuyByInternalCurrency, not the plain Ok the shared
        /// helpers use.
        /// </summary>
        public static void LessonBuyByInternalCurrencyMessageBoxShow(
            SApplicationData iApplicationData, String iContentShortID, SLessonMainPageData iLesson, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iApplicationData", iApplicationData}, {"iContentShortID", iContentShortID},
                    {"iLesson", iLesson}, {"iUserData", iUserData}
                }))
            {
                // Uses plain Message text, not RichMessage, and sets no skin manager.
                SMessageBoxSettings lMessageBoxSettings = new SMessageBoxSettings();
                lMessageBoxSettings.MessageBoxType = MessageBoxTypesEnum.Common;
                lMessageBoxSettings.Caption = CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION;
                lMessageBoxSettings.Message =
                    CConstManager.Common.MESSAGEBOX_DESCRIPTION_LESSON_BUY_BY_INTERNAL_CURRENCY;
                // The list is attached to the settings before it is filled. Because it is the same
                // List object, later Add calls are visible through lMessageBoxSettings.Parameters.
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                lMessageBoxSettings.Parameters = lParameters;

                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                // The lesson label has the number prefixed when one exists. Number 7 with
                // description "Verbs" gives "07. Verbs"; without a number the label is only the
                // description.
                if (iLesson.Number.HasValue)
                {
                    lParameter.Value = iLesson.Number.Value.ToString("D2") + ". " +
                                       iLesson.Description;
                }
                else
                {
                    lParameter.Value = iLesson.Description;
                }

                lParameters.Add(lParameter);
                // The price shown is converted by RewardVideoInternalCurrencyConvert from the
                // lesson's raw price. It uses the weight coefficients, the content's currency
                // version and the application's currency version. The content is looked up by
                // iContentShortID, and a missing application version falls back to the type's
                // default through GetValueOrDefault.
                Int64 lRewardVideoLessonPrice = CPolyglotCommonLogic.RewardVideoInternalCurrencyConvert(
                    iApplicationData.ApplicationVersionData.InternalCurrencyWeightCoefficients,
                    iLesson.InternalCurrencyPrice,
                    iApplicationData.ContentLessons[iContentShortID].ContentMainData.InternalCurrencyVersion,
                    iApplicationData.ApplicationVersionData.InternalCurrencyVersion.GetValueOrDefault());
                // The variable is pointed at a new object, so the label parameter already in the
                // list is not overwritten.
                lParameter = new SMessageBoxParameter();
                lParameter.Position = 1;
                lParameter.Value = lRewardVideoLessonPrice;
                lParameters.Add(lParameter);

                // Cancel at position 0 becomes the cancel button. The purchase button at position
                // 1 becomes the default.
                SMessageBoxButtonSettings lButtonNo = new SMessageBoxButtonSettings();
                lButtonNo.ButtonType = MessageBoxButtonsEnum.Cancel;
                lButtonNo.Position = 0;
                lMessageBoxSettings.Buttons.Add(lButtonNo);

                SMessageBoxButtonSettings lButtonYes = new SMessageBoxButtonSettings();
                lButtonYes.ButtonType = MessageBoxButtonsEnum.LessonBuyByInternalCurrency;
                lButtonYes.Position = 1;
                lMessageBoxSettings.Buttons.Add(lButtonYes);

                lMessageBoxSettings.CancelButton = lButtonNo;
                lMessageBoxSettings.DefaultButton = lButtonYes;

                // The caller's user data goes along unchanged, so the handler of the chosen button
                // can link the answer back to the caller.
                CApplicationService.Current.MessageBoxShow(lMessageBoxSettings, iUserData);
            }
        }

        #endregion

        #region Lesson Buy Messagebox Show

        /// <summary>
        /// Same layout as the internal-currency purchase box, but with the NOT_ENOUGH text and a
        /// LessonBuy confirm button.
        /// </summary>
        public static void LessonBuyMessageBoxShow(SApplicationData iApplicationData, String iContentShortID,
            SLessonMainPageData iLesson, Int64 iNotEnoughInternalCurrency, Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iApplicationData", iApplicationData}, {"iContentShortID", iContentShortID},
                    {"iLesson", iLesson}, {"iNotEnoughInternalCurrency", iNotEnoughInternalCurrency},
                    {"iUserData", iUserData}
                }))
            {
                SMessageBoxSettings lMessageBoxSettings = new SMessageBoxSettings();
                lMessageBoxSettings.MessageBoxType = MessageBoxTypesEnum.Common;
                lMessageBoxSettings.Caption = CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION;
                lMessageBoxSettings.Message =
                    CConstManager.Common.MESSAGEBOX_DESCRIPTION_INTERNAL_CURRENCY_NOT_ENOUGH;
                List<SMessageBoxParameter> lParameters = new List<SMessageBoxParameter>();
                lMessageBoxSettings.Parameters = lParameters;

                SMessageBoxParameter lParameter = new SMessageBoxParameter();
                lParameter.Position = 0;
                // Builds the lesson label the same way as the internal-currency box: a zero-padded
                // number, a dot and a space, then the description.
                if (iLesson.Number.HasValue)
                {
                    lParameter.Value = iLesson.Number.Value.ToString("D2") + ". " + iLesson.Description;
                }
                else
                {
                    lParameter.Value = iLesson.Description;
                }

                lParameters.Add(lParameter);
                // Uses the same currency conversion as LessonBuyByInternalCurrencyMessageBoxShow,
                // so both boxes start from the same converted price for a given lesson.
                Int64 lRewardVideoLessonPrice = CPolyglotCommonLogic.RewardVideoInternalCurrencyConvert(
                    iApplicationData.ApplicationVersionData.InternalCurrencyWeightCoefficients,
                    iLesson.InternalCurrencyPrice,
                    iApplicationData.ContentLessons[iContentShortID].ContentMainData.InternalCurrencyVersion,
                    iApplicationData.ApplicationVersionData.InternalCurrencyVersion.GetValueOrDefault());
                lParameter = new SMessageBoxParameter();
                lParameter.Position = 1;
                // The amount shown is the converted price minus the total from
                // TotalRewardVideoCurrencyGet, with no clamping. A price of 30 with a total of 12
                // shows 18, and a total of 40 would show -10.
                lParameter.Value = lRewardVideoLessonPrice - CPolyglotCommonLogic.TotalRewardVideoCurrencyGet(iApplicationData);
                lParameters.Add(lParameter);

                SMessageBoxButtonSettings lButtonNo = new SMessageBoxButtonSettings();
                lButtonNo.ButtonType = MessageBoxButtonsEnum.Cancel;
                lButtonNo.Position = 0;
                lMessageBoxSettings.Buttons.Add(lButtonNo);

                SMessageBoxButtonSettings lButtonYes = new SMessageBoxButtonSettings();
                // LessonBuy, not LessonBuyByInternalCurrency, is the default button here, so the
                // handler can tell the two purchase boxes apart by button type.
                lButtonYes.ButtonType = MessageBoxButtonsEnum.LessonBuy;
                lButtonYes.Position = 1;
                lMessageBoxSettings.Buttons.Add(lButtonYes);

                lMessageBoxSettings.CancelButton = lButtonNo;
                lMessageBoxSettings.DefaultButton = lButtonYes;

                CApplicationService.Current.MessageBoxShow(lMessageBoxSettings, iUserData);
            }
        }

        #endregion

        #region Pay Service Unavailable Message Show

        /// <summary>
        /// Convenience overload that forwards null user data; the overload it calls opens the
        /// exception scope.
        /// </summary>
        public static void PayServiceUnavailableMessageShow()
        {
            PayServiceUnavailableMessageShow(null);
        }

        /// <summary>
        /// Plain one-button notice that uses the second MainPage pay-service text constant.
        /// </summary>
        public static void PayServiceUnavailableMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.MainPage.MESSAGEBOX_DESCRIPTION_PAY_SERVICE_UNAVAILABLE2,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region Lesson Content Absent Message Show

        /// <summary>
        /// Plain one-button notice for missing lesson content, with MainPage text.
        /// </summary>
        public static void LessonContentAbsentMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.MainPage.MESSAGEBOX_DESCRIPTION_LESSON_CONTENT_ABSENCE,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region Disk Full Message Show

        /// <summary>
        /// RedError box for a full disk, with a single Ok.
        /// </summary>
        public static void DiskFullMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.Common.MESSAGEBOX_DESCRIPTION_DISK_FULL,
                    MessageBoxTypesEnum.RedError, iUserData, null);
            }
        }

        #endregion

        #region Synopsis Empty Message Show

        /// <summary>
        /// Plain one-button notice whose text comes from the LessonPage constants.
        /// </summary>
        public static void SynopsisEmptyMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.LessonPage.MESSAGEBOX_DESCRIPTION_SYNOPSIS_EMPTY,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region Question Begin New Round Message Show

        /// <summary>
        /// Cancel/Ok box of type RedError asking to start a new question round. The caller learns
        /// the answer through the user data it passed.
        /// </summary>
        public static void QuestionBeginNewRoundMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalTwoButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.LessonPage.MESSAGEBOX_DESCRIPTION_QUESTION_BEGIN_NEW_ROUND,
                    MessageBoxTypesEnum.RedError, iUserData, null);
            }
        }

        #endregion

        #region Dictionary Begin New Round Message Show

        /// <summary>
        /// Dictionary counterpart of QuestionBeginNewRoundMessageShow, with the same RedError
        /// Cancel/Ok layout.
        /// </summary>
        public static void DictionaryBeginNewRoundMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalTwoButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.LessonPage.MESSAGEBOX_DESCRIPTION_DICTIONARY_BEGIN_NEW_ROUND,
                    MessageBoxTypesEnum.RedError, iUserData, null);
            }
        }

        #endregion

        #region Dictionary Exam Finish Message Show

        /// <summary>
        /// Congratulation box whose text comes from the DictionaryPage constants.
        /// </summary>
        public static void DictionaryExamFinishMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_CONGRATULATION,
                    CConstManager.DictionaryPage.MESSAGEBOX_DESCRIPTION_DICTIONARY_EXAM_FINISH,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region Dictionary Learn Finish Message Show

        /// <summary>
        /// Same pattern with the DICTIONARY_LEARN_FINISH text.
        /// </summary>
        public static void DictionaryLearnFinishMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_CONGRATULATION,
                    CConstManager.DictionaryPage.MESSAGEBOX_DESCRIPTION_DICTIONARY_LEARN_FINISH,
                    MessageBoxTypesEnum.Common, iUserData, null);
            }
        }

        #endregion

        #region TextToSpeech Not Work Message Show

        /// <summary>
        /// Generic text-to-speech warning, separate from the iOS and Android variants above, shown
        /// as YellowWarning with one button.
        /// </summary>
        public static void TextToSpeechNotWorkMessageShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.Common.MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK,
                    MessageBoxTypesEnum.YellowWarning, iUserData, null);
            }
        }

        #endregion

        #region TextToSpeech Unavailable Message Show

        /// <summary>
        /// The only plain warning that takes a skin manager; it goes to the helper, while the
        /// exception scope records only iUserData.
        /// </summary>
        public static void TextToSpeechUnavailableMessageShow(Object iUserData, SDynamicReference iSkinManager = null)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    CConstManager.PolyglotCommonLogic.MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_LANGUAGE_NOT_FOUND,
                    MessageBoxTypesEnum.YellowWarning, iUserData, null, iSkinManager);
            }
        }

        #endregion

        #region Link User To EN16 Message Box Show

        /// <summary>
        /// Takes no arguments. The handler receives a new SLinkUserToEn16MessageBoxInfo as its user
        /// data, which marks which box produced the answer.
        /// </summary>
        public static void LinkUserToEn16MessageBoxShow()
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static))
            {
                SMessageBoxSettings lMessageBoxSettings = new SMessageBoxSettings();
                lMessageBoxSettings.MessageBoxType = MessageBoxTypesEnum.YellowWarning;
                lMessageBoxSettings.Caption = CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION;
                lMessageBoxSettings.Message = CConstManager.Common.MESSAGEBOX_DESCRIPTION_LINK_USER_TO_EN16;

                SMessageBoxButtonSettings lNoButton = new SMessageBoxButtonSettings();
                lNoButton.ButtonType = MessageBoxButtonsEnum.Cancel;
                // Positions come from the current button count, which is 0 for the first button
                // and 1 for the second. This relies on a new SMessageBoxSettings starting with an
                // empty Buttons list.
                lNoButton.Position = lMessageBoxSettings.Buttons.Count;
                lMessageBoxSettings.Buttons.Add(lNoButton);

                SMessageBoxButtonSettings lYesButton = new SMessageBoxButtonSettings();
                lYesButton.ButtonType = MessageBoxButtonsEnum.Ok;
                lYesButton.Position = lMessageBoxSettings.Buttons.Count;
                lMessageBoxSettings.Buttons.Add(lYesButton);

                // Cancel dismisses the box, and Ok at position 1 is the default.
                lMessageBoxSettings.CancelButton = lNoButton;
                lMessageBoxSettings.DefaultButton = lYesButton;

                CApplicationService.Current.MessageBoxShow(lMessageBoxSettings, new SLinkUserToEn16MessageBoxInfo());
            }
        }

        #endregion

        #region Update Message Page Show

        /// <summary>
        /// Update notice built as plain text from the UPDATEAVAILABLE constant followed by the
        /// short view of LastApplicationVersion. Unlike the oldest and critical variants, it leaves
        /// CriticalApplicationVersionMessageShow unchanged.
        /// </summary>
        public static void UpdateMessagePageShow(SApplicationData iApplicationData, SDynamicReference iSkinManager = null)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iApplicationData", iApplicationData}}))
            {
                String lMessage = CConstManager.CabinetPage.MESSAGEBOX_DESCRIPTION_UPDATEAVAILABLE +
                                  iApplicationData.LastApplicationVersion.ShortVersionStringViewGet();
                // The shared helper shows the box and also stores the version on the current user.
                InternalUpdateMessagePageShow(iApplicationData, lMessage, iSkinManager);
            }
        }

        #endregion

        #region OldestVersion Update Message Page Show

        /// <summary>
        /// Same as UpdateMessagePageShow with the OLDESTVERSION text. Afterwards it raises the
        /// critical-version flag on the application data.
        /// </summary>
        public static void OldestVersionUpdateMessagePageShow(SApplicationData iApplicationData, SDynamicReference iSkinManager = null)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iApplicationData", iApplicationData}}))
            {
                String lMessage = CConstManager.CabinetPage.MESSAGEBOX_DESCRIPTION_OLDESTVERSION_UPDATEAVAILABLE +
                                  iApplicationData.LastApplicationVersion.ShortVersionStringViewGet();
                InternalUpdateMessagePageShow(iApplicationData, lMessage, iSkinManager);
                // The flag is set only after the helper call returns, so it follows the box being
                // requested.
                iApplicationData.CriticalApplicationVersionMessageShow = true;
            }
        }

        #endregion

        #region CriticalVersion Update Message Page Show

        /// <summary>
        /// Same as the oldest-version variant with the CRITICALVERSION text; it sets the same flag.
        /// </summary>
        public static void CriticalVersionUpdateMessagePageShow(SApplicationData iApplicationData, SDynamicReference iSkinManager = null)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iApplicationData", iApplicationData}}))
            {
                String lMessage = CConstManager.CabinetPage.MESSAGEBOX_DESCRIPTION_CRITICALVERSION_UPDATEAVAILABLE +
                                  iApplicationData.LastApplicationVersion.ShortVersionStringViewGet();
                InternalUpdateMessagePageShow(iApplicationData, lMessage, iSkinManager);
                iApplicationData.CriticalApplicationVersionMessageShow = true;
            }
        }

        #endregion

        #region Ad Remove Message Box Show

        /// <summary>
        /// Ad-removal offer. Cancel at position 0 dismisses the box, and an AdRemove button at
        /// position 1 is the default.
        /// </summary>
        public static void AdRemoveMessageBoxShow(Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iUserData", iUserData}}))
            {
                SMessageBoxSettings lMessageBoxSettings = new SMessageBoxSettings()
                {
                    MessageBoxType = MessageBoxTypesEnum.Common,
                    Caption = CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    Message = CConstManager.Common.MESSAGEBOX_DESCRIPTION_AD_REMOVE
                };

                SMessageBoxButtonSettings lCancelButton = new SMessageBoxButtonSettings()
                {
                    ButtonType = MessageBoxButtonsEnum.Cancel,
                    Position = 0
                };
                lMessageBoxSettings.Buttons.Add(lCancelButton);

                SMessageBoxButtonSettings lPurchaseButton = new SMessageBoxButtonSettings()
                {
                    ButtonType = MessageBoxButtonsEnum.AdRemove,
                    Position = 1,
                };
                lMessageBoxSettings.Buttons.Add(lPurchaseButton);

                lMessageBoxSettings.CancelButton = lCancelButton;
                lMessageBoxSettings.DefaultButton = lPurchaseButton;

                CApplicationService.Current.MessageBoxShow(lMessageBoxSettings, iUserData);
            }
        }

        #endregion

        #region Message Page Show

        /// <summary>
        /// Shows a user message, with the message's own caption and text, and then records that it
        /// was shown.
        /// </summary>
        public static void MessagePageShow(SUserMessageData iMessage, SDynamicReference iSkinManager = null)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,] {{"iMessage", iMessage}}))
            {
                SMessageBoxSettings lMessageBoxSettings = new SMessageBoxSettings()
                {
                    SkinManager = iSkinManager,
                    MessageBoxType = MessageBoxTypesEnum.Common,
                    Caption = iMessage.Caption,
                    Message = iMessage.Text
                };

                // The Resource1 button takes position 0 and Ok position 1, both from the running
                // count. Ok is both the cancel and the default button, so Resource1 is reached
                // only when the user picks it.
                SMessageBoxButtonSettings lButtonSettings = new SMessageBoxButtonSettings()
                {
                    ButtonType = MessageBoxButtonsEnum.Resource1,
                    Position = lMessageBoxSettings.Buttons.Count
                };
                lMessageBoxSettings.Buttons.Add(lButtonSettings);

                SMessageBoxButtonSettings lOkButtonSettings = new SMessageBoxButtonSettings()
                {
                    ButtonType = MessageBoxButtonsEnum.Ok,
                    Position = lMessageBoxSettings.Buttons.Count
                };
                lMessageBoxSettings.Buttons.Add(lOkButtonSettings);

                lMessageBoxSettings.CancelButton = lOkButtonSettings;
                lMessageBoxSettings.DefaultButton = lOkButtonSettings;

                // The message travels to the result handler inside SMessageShowMessageBoxInfo
                // instead of as raw user data.
                SMessageShowMessageBoxInfo lMessageShowMessageBoxInfo = new SMessageShowMessageBoxInfo()
                {
                    MessageData = iMessage
                };
                CApplicationService.Current.MessageBoxShow(lMessageBoxSettings, lMessageShowMessageBoxInfo);

                // The show record is made after MessageBoxShow is called. It is stamped with
                // DateTime.UtcNow and starts with IsSendToServer set to false.
                SUserMessageShowData lMessageShowData = new SUserMessageShowData()
                {
                    Date = DateTime.UtcNow,
                    IsSendToServer = false
                };
                // Each call appends one more record, so showing the same message twice leaves two
                // entries. iMessage.Shows must already exist.
                iMessage.Shows.Add(lMessageShowData);
            }
        }

        #endregion

        #region TwoButton Message Box Show

        #region Процедуры

        /// <summary>
        /// Overload that forwards null parameters to the five-argument version, which opens the
        /// exception scope.
        /// </summary>
        public static void TwoButtonMessageBoxShow(String iCaption, String iMessage,
            MessageBoxTypesEnum iMessageBoxType, Object iUserData)
        {
            TwoButtonMessageBoxShow(iCaption, iMessage, iMessageBoxType, iUserData, null);
        }

        public static void TwoButtonMessageBoxShow(String iCaption, String iMessage,
            MessageBoxTypesEnum iMessageBoxType, Object iUserData, List<SMessageBoxParameter> iParameters)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iCaption", iCaption}, {"iMessage", iMessage}, {"iMessageBoxType", iMessageBoxType},
                    {"iUserData", iUserData}, {"iParameters", iParameters}
                }))
            {
                // A public wrapper so callers outside the assembly can reach the internal plain-text
                // two-button helper.
                InternalTwoButtonMessageBoxShow(iCaption, iMessage, iMessageBoxType, iUserData, iParameters);
            }
        }

        #endregion

        #endregion

        #region OneButton Message Box Show

        #region Процедуры

        /// <summary>
        /// Public one-button plain box without parameters, forwarding null to the internal helper.
        /// </summary>
        public static void OneButtonMessageBoxShow(String iCaption, String iMessage, MessageBoxTypesEnum iMessageBoxType,
            Object iUserData)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                    {{"iCaption", iCaption}, {"iMessage", iMessage}, {"iMessageBoxType", iMessageBoxType}, {"iUserData", iUserData}}))
            {
                InternalOneButtonMessageBoxShow(iCaption, iMessage, iMessageBoxType, iUserData, null);
            }
        }

        public static void OneButtonMessageBoxShow(String iCaption, String iMessage, MessageBoxTypesEnum iMessageBoxType,
            Object iUserData, List<SMessageBoxParameter> iParameters)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iCaption", iCaption}, {"iMessage", iMessage}, {"iMessageBoxType", iMessageBoxType},
                    {"iUserData", iUserData}, {"iParameters", iParameters}
                }))
            {
                // A public wrapper over the internal helper, passing the parameter list through
                // unchanged.
                InternalOneButtonMessageBoxShow(iCaption, iMessage, iMessageBoxType, iUserData, iParameters);
            }
        }

        #endregion

        #endregion

        #region InternalUpdateMessagePageShow Process

        /// <summary>
        /// Shared by the three update-notice methods. It shows a Cancel/Ok box with the finished
        /// message text, then stores the latest version on the current user.
        /// </summary>
        private static void InternalUpdateMessagePageShow(SApplicationData iApplicationData, String iMessage,
            SDynamicReference iSkinManager)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Internal,
                new object[,] {{"iApplicationData", iApplicationData}, {"iMessage", iMessage}}))
            {
                SMessageBoxSettings lMessageBoxSettings = new SMessageBoxSettings()
                {
                    SkinManager = iSkinManager,
                    MessageBoxType = MessageBoxTypesEnum.Common,
                    Caption = CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
                    Message = iMessage
                };

                // Cancel gets position 0 and Ok position 1, through the running button count.
                SMessageBoxButtonSettings lNoButton = new SMessageBoxButtonSettings();
                lNoButton.ButtonType = MessageBoxButtonsEnum.Cancel;
                lNoButton.Position = lMessageBoxSettings.Buttons.Count;
                lMessageBoxSettings.Buttons.Add(lNoButton);

                SMessageBoxButtonSettings lYesButton = new SMessageBoxButtonSettings();
                lYesButton.ButtonType = MessageBoxButtonsEnum.Ok;
                lYesButton.Position = lMessageBoxSettings.Buttons.Count;
                lMessageBoxSettings.Buttons.Add(lYesButton);

                lMessageBoxSettings.CancelButton = lNoButton;
                lMessageBoxSettings.DefaultButton = lYesButton;

                // A new SUpdateMessageShowMessageBoxInfo is the user data, so the handler can
                // recognise an update answer whatever the caller passed.
                CApplicationService.Current.MessageBoxShow(lMessageBoxSettings, new SUpdateMessageShowMessageBoxInfo());

                // LastApplicationVersionAskMe is set right after the box is requested, whatever
                // the user later answers. It requires CurrentUser to be present.
                iApplicationData.CurrentUser.LastApplicationVersionAskMe = iApplicationData.LastApplicationVersion;
            }
        }

        #endregion

        #region InternalOneButtonMessageBoxShow Process

        /// <summary>
        /// Plain-text one-button helper behind most warnings and notices. An optional skin manager
        /// goes onto the settings.
        /// </summary>
        internal static void InternalOneButtonMessageBoxShow(String iCaption, String iMessage,
            MessageBoxTypesEnum iMessageBoxType, Object iUserData, List<SMessageBoxParameter> iParameters,
            SDynamicReference iSkinManager = null)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Internal,
                new object[,]
                {
                    {"iCaption", iCaption}, {"iMessage", iMessage}, {"iMessageBoxType", iMessageBoxType},
                    {"iUserData", iUserData}, {"iParameters", iParameters}
                }))
            {
                // Message carries the given text as is, and SkinManager may stay null when the
                // caller gives none.
                SMessageBoxSettings lMessageBoxSettings = new SMessageBoxSettings()
                {
                    SkinManager = iSkinManager,
                    MessageBoxType = iMessageBoxType,
                    Caption = iCaption,
                    Message = iMessage
                };

                // A single Ok button at position 0 is both the cancel and the default button, so
                // every way of closing the box maps to it.
                SMessageBoxButtonSettings lButtonSettings = new SMessageBoxButtonSettings();
                lButtonSettings.ButtonType = MessageBoxButtonsEnum.Ok;
                lButtonSettings.Position = 0;
                lMessageBoxSettings.Buttons.Add(lButtonSettings);

                lMessageBoxSettings.CancelButton = lButtonSettings;
                lMessageBoxSettings.DefaultButton = lButtonSettings;

                // Parameters may be null; many callers pass null when their text has nothing to
                // fill in.
                lMessageBoxSettings.Parameters = iParameters;

                CApplicationService.Current.MessageBoxShow(lMessageBoxSettings, iUserData);
            }
        }

        #endregion

        #region OneButtonHTMLMessageBoxShow Process

        /// <summary>
        /// Public, unlike the other helpers, because the result dialogs here and callers elsewhere
        /// share it. Its exception scope is Static, while the internal helpers use Internal.
        /// </summary>
        public static void OneButtonHTMLMessageBoxShow(String iCaption, String iMessagePath,
            MessageBoxTypesEnum iMessageBoxType, Object iUserData, List<SMessageBoxParameter> iParameters)
        {
            // The HTML helpers set no SkinManager, so their boxes use whatever the settings
            // default to.
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Static,
                new object[,]
                {
                    {"iCaption", iCaption}, {"iMessagePath", iMessagePath}, {"iMessageBoxType", iMessageBoxType},
                    {"iUserData", iUserData}, {"iParameters", iParameters}
                }))
            {
                // RichMessage is produced by HtmlContentFill from the message path, with null as
                // its second argument. The positional values are not merged in here; they travel
                // separately in Parameters.
                SMessageBoxSettings lMessageBoxSettings = new SMessageBoxSettings()
                {
                    MessageBoxType = iMessageBoxType,
                    Caption = iCaption,
                    RichMessage = CPolyglotCommonLogic.HtmlContentFill(iMessagePath, null)
                };

                // One Ok button at position 0, used as both cancel and default, as in the plain
                // one-button helper.
                SMessageBoxButtonSettings lButtonSettings = new SMessageBoxButtonSettings();
                lButtonSettings.ButtonType = MessageBoxButtonsEnum.Ok;
                lButtonSettings.Position = 0;
                lMessageBoxSettings.Buttons.Add(lButtonSettings);

                lMessageBoxSettings.CancelButton = lButtonSettings;
                lMessageBoxSettings.DefaultButton = lButtonSettings;

                // Callers such as the reward-video prompts pass null here, and it is stored
                // unchanged.
                lMessageBoxSettings.Parameters = iParameters;

                CApplicationService.Current.MessageBoxShow(lMessageBoxSettings, iUserData);
            }
        }

        #endregion

        #region InternalTwoButtonMessageBoxShow Process

        /// <summary>
        /// Plain-text Cancel/Ok helper used by the two-button warnings and by the public
        /// TwoButtonMessageBoxShow wrapper.
        /// </summary>
        internal static void InternalTwoButtonMessageBoxShow(String iCaption, String iMessage,
            MessageBoxTypesEnum iMessageBoxType, Object iUserData, List<SMessageBoxParameter> iParameters,
            SDynamicReference iSkinManager = null)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Internal,
                new object[,]
                {
                    {"iCaption", iCaption}, {"iMessage", iMessage}, {"iMessageBoxType", iMessageBoxType},
                    {"iUserData", iUserData}, {"iParameters", iParameters}
                }))
            {
                SMessageBoxSettings lMessageBoxSettings = new SMessageBoxSettings()
                {
                    SkinManager = iSkinManager,
                    MessageBoxType = iMessageBoxType,
                    Caption = iCaption,
                    Message = iMessage
                };

                // Cancel at position 0 is the cancel button, and Ok at position 1 is the default,
                // so closing the box counts as Cancel.
                SMessageBoxButtonSettings lNoButton = new SMessageBoxButtonSettings();
                lNoButton.ButtonType = MessageBoxButtonsEnum.Cancel;
                lNoButton.Position = 0;
                lMessageBoxSettings.Buttons.Add(lNoButton);

                SMessageBoxButtonSettings lYesButton = new SMessageBoxButtonSettings();
                lYesButton.ButtonType = MessageBoxButtonsEnum.Ok;
                lYesButton.Position = 1;
                lMessageBoxSettings.Buttons.Add(lYesButton);

                lMessageBoxSettings.CancelButton = lNoButton;
                lMessageBoxSettings.DefaultButton = lYesButton;

                // The parameter list is stored as given, so it may be null.
                lMessageBoxSettings.Parameters = iParameters;

                CApplicationService.Current.MessageBoxShow(lMessageBoxSettings, iUserData);
            }
        }

        #endregion

        #region TwoButtonHTMLMessageBoxShow Process

        /// <summary>
        /// Private Cancel/Ok HTML helper. The reward-video, EvveVo, content-run, privacy-policy and
        /// currency-comparison prompts use it.
        /// </summary>
        private static void TwoButtonHTMLMessageBoxShow(String iCaption, String iMessagePath,
            MessageBoxTypesEnum iMessageBoxType, Object iUserData, List<SMessageBoxParameter> iParameters)
        {
            using (CExceptionService lException = new CExceptionService(MethodErrorHandleTypesEnum.Internal,
                new object[,]
                {
                    {"iCaption", iCaption}, {"iMessagePath", iMessagePath}, {"iMessageBoxType", iMessageBoxType},
                    {"iUserData", iUserData}, {"iParameters", iParameters}
                }))
            {
                // Builds RichMessage from the path the same way as OneButtonHTMLMessageBoxShow,
                // without a skin manager.
                SMessageBoxSettings lMessageBoxSettings = new SMessageBoxSettings()
                {
                    MessageBoxType = iMessageBoxType,
                    Caption = iCaption,
                    RichMessage = CPolyglotCommonLogic.HtmlContentFill(iMessagePath, null)
                };

                // Cancel goes at position 0 and Ok at position 1, matching the plain two-button
                // helper.
                SMessageBoxButtonSettings lNoButton = new SMessageBoxButtonSettings();
                lNoButton.ButtonType = MessageBoxButtonsEnum.Cancel;
                lNoButton.Position = 0;
                lMessageBoxSettings.Buttons.Add(lNoButton);

                SMessageBoxButtonSettings lYesButton = new SMessageBoxButtonSettings();
                lYesButton.ButtonType = MessageBoxButtonsEnum.Ok;
                lYesButton.Position = 1;
                lMessageBoxSettings.Buttons.Add(lYesButton);

                // Cancel dismisses the box and Ok is the default, so closing it counts as
                // declining.
                lMessageBoxSettings.CancelButton = lNoButton;
                lMessageBoxSettings.DefaultButton = lYesButton;

                lMessageBoxSettings.Parameters = iParameters;

                // The caller's user data is passed unchanged, so the result handler sees what the
                // prompt method received.
                CApplicationService.Current.MessageBoxShow(lMessageBoxSettings, iUserData);
            }
        }

        #endregion
    }
}
