/*
 * Converts WebVTT text, passed as a string or read from an embedded resource of this assembly,
 * into an SSubtitlesInfo that holds header metadata and cues sorted by start time. InternalParse
 * runs the single composed VTT_FILE pattern and requires exactly one match. It then walks that
 * match's captures from the outside in: the file content, the metadata block and its headers, then
 * each cue's id, timing, settings and payload. FirstInnerCaptureGet and InnerCapturesGet tie a
 * named group's captures to a parent capture by text span, and TimeParse turns timestamp captures
 * into seconds. Every method brackets its body with CExceptionService calls, passing on any caught
 * exception and its arguments as name/value pairs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Linq;
using GalroRio;

namespace XAPlayer1
{
    // https://www.w3.org/TR/webvtt1/
    // http://dev.w3.org/html5/webvtt/

    internal static class CSubtitleParser
    {
        // regexp groups
        private const string SINGLE_SPACE = @"(\ |\t)";
        /// <summary>
        /// Spaces are written as an escaped backslash-space because InternalParse compiles with
        /// IgnorePatternWhitespace, which would drop a bare space from the pattern.
        /// </summary>
        private const string SPACES = @"(\ |\t)+";
        private const string ANY_CHARS_EMPTY = @".*";
        private const string ANY_CHARS_NOT_EMPTY = @".+";
        /// <summary>
        /// Under Multiline, $ matches just before a newline, so this consumes one line ending, or
        /// accepts the end of input when the last line has no newline.
        /// </summary>
        private const string EOL = @"($\n|\Z)";
        /// <summary>
        /// A blank line or the absolute end of input; this is what closes metadata, note and cue
        /// blocks.
        /// </summary>
        private const string EMPTY_LINE = @"(^($\n|\Z)|\z)";
        /// <summary>
        /// One line with at least one character, ending at a newline or the end of input.
        /// </summary>
        private const string NON_EMPTY_LINE = @"(^.+($\n|\Z))";
        /// <summary>
        /// The line must begin with WEBVTT, optionally followed by a space or tab and any text, so
        /// both "WEBVTT" and "WEBVTT Kind" match.
        /// </summary>
        private const string SIGNATURE = @"(?<Signature_Line>^WEBVTT((\ |\t).*)?($\n|\Z))";
        /// <summary>
        /// The greedy name backtracks to the last colon that still leaves a non-empty value, so
        /// "a:b:c" gives name "a:b" and value "c". Any number of headers is allowed, followed by a
        /// blank line or the end of input.
        /// </summary>
        private const string METADATA = @"(?<Metadata>(?<Metadata_Header>^(?<Metadata_Header_Name>.+)\:(?<Metadata_Header_Value>.+)($\n|\Z))*(^($\n|\Z)|\z))";
        /// <summary>
        /// A note starts with a NOTE line and runs over the following non-empty lines up to a blank
        /// line or the end of input.
        /// </summary>
        private const string NOTE = @"(?<Note>^NOTE((\ |\t).*)?($\n|\Z)(^.+($\n|\Z))*(^($\n|\Z)|\z))";

        /// <summary>
        /// A cue is an optional id line, which must end with a newline, then a timing line, then
        /// zero or more payload lines, closed by a blank line or the end of input.
        /// </summary>
        private const string CUE = @"(?<Cue>((?<Id>^.+$)\n)?(?<Timing>^(?<Start_Time>((?<Hours>\d{2,})\:)?((?<Minutes>\d\d)\:)((?<Seconds>\d\d)\.)(?<Milliseconds>\d\d\d))(\ |\t)+\-\-\>(\ |\t)+(?<End_Time>((?<Hours>\d{2,})\:)?((?<Minutes>\d\d)\:)((?<Seconds>\d\d)\.)(?<Milliseconds>\d\d\d))(?<SettingsList>(\ |\t)+((?<Settings>(?<Settings_Name>.+?)(\:(?<Settings_Value>.+?))?))?((\ |\t)+(?<Settings>(?<Settings_Name>.+?)(\:(?<Settings_Value>.+?))?))*)?)($\n|\Z)(?<Payload>^(^.+($\n|\Z))*)(^($\n|\Z)|\z))";
        private const string ID = @"((?<Id>^.+$)\n)";
        private const string TIMING = @"(?<Timing>^(?<Start_Time>((?<Hours>\d{2,})\:)?((?<Minutes>\d\d)\:)((?<Seconds>\d\d)\.)(?<Milliseconds>\d\d\d))(\ |\t)+\-\-\>(\ |\t)+(?<End_Time>((?<Hours>\d{2,})\:)?((?<Minutes>\d\d)\:)((?<Seconds>\d\d)\.)(?<Milliseconds>\d\d\d))(?<SettingsList>(\ |\t)+((?<Settings>(?<Settings_Name>.+?)(\:(?<Settings_Value>.+?))?))?((\ |\t)+(?<Settings>(?<Settings_Name>.+?)(\:(?<Settings_Value>.+?))?))*)?)($\n|\Z)";
        /// <summary>
        /// Hours are optional and need at least two digits; minutes and seconds take exactly two
        /// digits and milliseconds three. "01:02:03.456" and "02:03.456" both match, while
        /// "1:02:03.456" does not.
        /// </summary>
        private const string TIME = @"((?<Hours>\d{2,})\:)?((?<Minutes>\d\d)\:)((?<Seconds>\d\d)\.)(?<Milliseconds>\d\d\d)";
        private const string START_TIME = @"(?<Start_Time>((?<Hours>\d{2,})\:)?((?<Minutes>\d\d)\:)((?<Seconds>\d\d)\.)(?<Milliseconds>\d\d\d))";
        private const string END_TIME = @"(?<End_Time>((?<Hours>\d{2,})\:)?((?<Minutes>\d\d)\:)((?<Seconds>\d\d)\.)(?<Milliseconds>\d\d\d))";
        /// <summary>
        /// Each setting follows at least one space or tab. The lazy name and value make
        /// "align:start line:90%" split into align=start and line=90%.
        /// </summary>
        private const string SETTINGS_LIST = @"(?<SettingsList>(\ |\t)+((?<Settings>(?<Settings_Name>.+?)(\:(?<Settings_Value>.+?))?))?((\ |\t)+(?<Settings>(?<Settings_Name>.+?)(\:(?<Settings_Value>.+?))?))*)?";
        private const string SETTINGS = @"(?<Settings>(?<Settings_Name>.+?)(\:(?<Settings_Value>.+?))?)";
        /// <summary>
        /// Each payload line keeps its line ending when it has one, so two text lines give
        /// "Hello\nWorld\n".
        /// </summary>
        private const string PAYLOAD = @"(?<Payload>^(^.+($\n|\Z))*)";

        /// <summary>
        /// The only pattern InternalParse uses: the same text as the fragments above, combined as
        /// signature, metadata, then any mix of note and cue blocks in file order.
        /// </summary>
        private const string VTT_FILE = @"(?<VTT_File_Content>(?<Signature_Line>^WEBVTT((\ |\t).*)?($\n|\Z))(?<Metadata>(?<Metadata_Header>^(?<Metadata_Header_Name>.+)\:(?<Metadata_Header_Value>.+)($\n|\Z))*(^($\n|\Z)|\z))((?<Note>^NOTE((\ |\t).*)?($\n|\Z)(^.+($\n|\Z))*(^($\n|\Z)|\z))|(?<Cue>((?<Id>^.+$)\n)?(?<Timing>^(?<Start_Time>((?<Hours>\d{2,})\:)?((?<Minutes>\d\d)\:)((?<Seconds>\d\d)\.)(?<Milliseconds>\d\d\d))(\ |\t)+\-\-\>(\ |\t)+(?<End_Time>((?<Hours>\d{2,})\:)?((?<Minutes>\d\d)\:)((?<Seconds>\d\d)\.)(?<Milliseconds>\d\d\d))(?<SettingsList>(\ |\t)+((?<Settings>(?<Settings_Name>.+?)(\:(?<Settings_Value>.+?))?))?((\ |\t)+(?<Settings>(?<Settings_Name>.+?)(\:(?<Settings_Value>.+?))?))*)?)($\n|\Z)(?<Payload>^(^.+($\n|\Z))*)(^($\n|\Z)|\z)))*)";

        // regexp group names
        private const string PAYLOAD_GROUP = @"Payload";
        /// <summary>
        /// These names must equal the named groups in VTT_FILE. An unknown name yields a group with
        /// no captures, so FirstInnerCaptureGet returns null for it.
        /// </summary>
        private const string START_TIME_GROUP = @"Start_Time";
        private const string HOURS_GROUP = @"Hours";
        private const string MINUTES_GROUP = @"Minutes";
        private const string SECONDS_GROUP = @"Seconds";
        private const string MILLISECONDS_GROUP = @"Milliseconds";
        private const string END_TIME_GROUP = @"End_Time";
        private const string SETTINGS_LIST_GROUP = @"SettingsList";
        private const string SETTINGS_GROUP = @"Settings";
        private const string SETTINGS_NAME_GROUP = @"Settings_Name";
        private const string SETTINGS_VALUE_GROUP = @"Settings_Value";
        private const string TIMING_GROUP = @"Timing";
        private const string ID_GROUP = @"Id";
        private const string CUE_GROUP = @"Cue";
        private const string NOTE_GROUP = @"Note";
        private const string METADATA_HEADER_VALUE_GROUP = @"Metadata_Header_Value";
        private const string METADATA_HEADER_NAME_GROUP = @"Metadata_Header_Name";
        private const string METADATA_HEADER_GROUP = @"Metadata_Header";
        private const string METADATA_GROUP = @"Metadata";
        private const string SIGNATURE_LINE_GROUP = @"Signature_Line";
        private const string VTT_FILE_CONTENT_GROUP = @"VTT_File_Content";

        /// <summary>
        /// Parses VTT-file.
        /// </summary>
        public static void ParseFile(string iFilename, SSubtitlesInfo iSubtitles)
        {
            // EXCEPTIONS
            System.Exception localException = null;
            CException localParentException = null;
            CException currentException = null;
            try
            {
                // BeforeBodyProcess gets the handling mode, the class and a signature string, and
                // can set currentException through ref. Anything thrown inside the try is caught
                // and handed to AfterBodyProcess along with the arguments.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FULL, null, typeof(CSubtitleParser), "ParseFile(System.String, XAPlayer1.SSubtitlesInfo)", ref currentException);
            }
            catch (System.Exception localExceptionParameter)
            {
                localException = localExceptionParameter;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FULL, null, localException, currentException, new object[,] { { nameof(iFilename), iFilename }, { nameof(iSubtitles), iSubtitles } }, localParentException);
        }

        /// <summary>
        /// Parses content from URL (VTT-file).
        /// </summary>
        public static void ParseUri(Uri iUri, SSubtitlesInfo iSubtitles)
        {
            // EXCEPTIONS
            System.Exception localException = null;
            CException localParentException = null;
            CException currentException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FULL, null, typeof(CSubtitleParser), "ParseUri(System.Uri, XAPlayer1.SSubtitlesInfo)", ref currentException);
            }
            catch (System.Exception localExceptionParameter)
            {
                localException = localExceptionParameter;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FULL, null, localException, currentException, new object[,] { { nameof(iUri), iUri }, { nameof(iSubtitles), iSubtitles } }, localParentException);
        }

        /// <summary>
        /// Parses content from embedded resource (VTT-file).
        /// </summary>
        public static void ParseResource(string iResourceName, SSubtitlesInfo iSubtitles)
        {
            // EXCEPTIONS
            System.Exception localException = null;
            CException localParentException = null;
            CException currentException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FULL, null, typeof(CSubtitleParser), "ParseResource(System.String, XAPlayer1.SSubtitlesInfo)", ref currentException);
                // The resource is read completely before parsing. An empty resource has no WEBVTT
                // line, produces no match and is rejected by InternalParse.
                string vContent = GetEmbeddedResourceString(iResourceName);
                InternalParse(vContent, iSubtitles);
            }
            catch (System.Exception localExceptionParameter)
            {
                localException = localExceptionParameter;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FULL, null, localException, currentException, new object[,] { { nameof(iResourceName), iResourceName }, { nameof(iSubtitles), iSubtitles } }, localParentException);
        }

        /// <summary>
        /// Parses content from string (VTT-file).
        /// </summary>
        public static void ParseString(string iVTTContent, SSubtitlesInfo iSubtitles)
        {
            // EXCEPTIONS
            System.Exception localException = null;
            CException localParentException = null;
            CException currentException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FULL, null, typeof(CSubtitleParser), "ParseString(System.String, XAPlayer1.SSubtitlesInfo)", ref currentException);
                // InternalParse replaces iSubtitles.Metadata and iSubtitles.Cues with new
                // collections as it reaches them.
                InternalParse(iVTTContent, iSubtitles);
            }
            catch (System.Exception localExceptionParameter)
            {
                localException = localExceptionParameter;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FULL, null, localException, currentException, new object[,] { { nameof(iVTTContent), iVTTContent }, { nameof(iSubtitles), iSubtitles } }, localParentException);
        }

        private static string GetEmbeddedResourceString(string iResourceFileName)
        {
            // EXCEPTIONS
            string vResult = null;
            System.Exception localException = null;
            CException localParentException = null;
            CException currentException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, typeof(CSubtitleParser), "GetEmbeddedResourceString(System.String)", ref currentException);
                // Only the assembly that defines this class is searched, so resources in other
                // assemblies are not found.
                vResult = GetEmbeddedResourceString(typeof(CSubtitleParser).GetTypeInfo().Assembly, iResourceFileName);
            }
            catch (System.Exception localExceptionParameter)
            {
                localException = localExceptionParameter;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, localException, currentException, new object[,] { { nameof(iResourceFileName), iResourceFileName } }, localParentException);
            return vResult;
        }

        private static Stream GetEmbeddedResourceStream(Assembly clsAssembly, string iResourceFileName)
        {
            // EXCEPTIONS
            Stream vResult = null;
            System.Exception localException = null;
            CException localParentException = null;
            CException currentException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, typeof(CSubtitleParser), "GetEmbeddedResourceStream(System.Reflection.Assembly, System.String)", ref currentException);
                // Manifest resource names are usually namespace-qualified, so the match is a
                // case-insensitive suffix test. "sub.vtt" matches "XAPlayer1.Res.sub.vtt" but also
                // "XAPlayer1.Res.en.sub.vtt".
                var vResourceNames = clsAssembly.GetManifestResourceNames().ToList().FindAll(
                    delegate (string iResourceName)
                    {
                        return iResourceName.EndsWith(iResourceFileName, StringComparison.CurrentCultureIgnoreCase);
                    });
                // Both the case of no matching name and, below, the case of several matching names
                // are reported through SystemExceptionThrow.
                if (vResourceNames.Count == 0)
                {
                    CExceptionService.SystemExceptionThrow("Ресурс не найден.", "Имя ресурса", iResourceFileName);
                }

                if (vResourceNames.Count > 1)
                {
                    CExceptionService.SystemExceptionThrow("Указано неуникальное имя ресурса.", "Имя ресурса", iResourceFileName);
                }

                // The caller owns the returned stream; the string overload hands it to
                // ObjectDispose after reading.
                vResult = clsAssembly.GetManifestResourceStream(vResourceNames[0]);
            }
            catch (System.Exception localExceptionParameter)
            {
                localException = localExceptionParameter;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, localException, currentException, new object[,] { { nameof(clsAssembly), clsAssembly }, { nameof(iResourceFileName), iResourceFileName } }, localParentException);
            return vResult;
        }

        private static string GetEmbeddedResourceString(Assembly clsAssembly, string iResourceFileName)
        {
            // EXCEPTIONS
            string vResult = null;
            Stream vStream = null;
            StreamReader vReader = null;
            System.Exception localException = null;
            CException localParentException = null;
            CException currentException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, typeof(CSubtitleParser), "GetEmbeddedResourceString(System.Reflection.Assembly, System.String)", ref currentException);
                vStream = GetEmbeddedResourceStream(clsAssembly, iResourceFileName);
                // Without an encoding argument, StreamReader reads UTF-8 and switches to another
                // Unicode encoding when the stream starts with a byte order mark.
                vReader = new StreamReader(vStream);
                vResult = vReader.ReadToEnd();
            }
            catch (System.Exception localExceptionParameter)
            {
                // Here a body error is wrapped by MethodExceptionCreate as the parent exception,
                // so the finally block can still run cleanup and pass it on together with any
                // cleanup error.
                localParentException = CExceptionService.MethodExceptionCreate(null, localExceptionParameter);
            }
            finally
            {
                try
                {
                    // Cleanup runs whether or not reading succeeded; vStream or vReader may still
                    // be null if the lookup failed before they were set.
                    currentException = CExceptionService.CompositeExceptionOpen();
                    CExceptionService.ObjectDispose(vStream, true);
                    CExceptionService.ObjectDispose(vReader, true);
                }
                catch (System.Exception localExceptionParameter)
                {
                    localException = localExceptionParameter;
                }
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, localParentException, currentException, localException, new object[,] { { nameof(clsAssembly), clsAssembly }, { nameof(iResourceFileName), iResourceFileName } });
            }
            return vResult;
        }

        private static void InternalParse(string iContent, SSubtitlesInfo iSubtitles)
        {
            // EXCEPTIONS
            System.Exception localException = null;
            CException localParentException = null;
            CException currentException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, typeof(CSubtitleParser), "InternalParse(System.String, XAPlayer1.SSubtitlesInfo)", ref currentException);
                // ExplicitCapture keeps only named groups as captures. Multiline lets ^ and $
                // match at every line start and end, which the line-based fragments depend on.
                Regex vRegex = new Regex(VTT_FILE, RegexOptions.ExplicitCapture | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);
                MatchCollection vMatches = vRegex.Matches(iContent);
                // Matches collects every non-overlapping occurrence, so the count is 0 when no
                // signature-led block fits and above 1 when the pattern fits at a second place.
                // Either count is treated as a malformed file.
                if (vMatches.Count != 1)
                {
                    CExceptionService.SystemExceptionThrow("VTT файл имеет некорректную структуру.");
                }

                // VTT FILE
                GroupCollection vGroups = vMatches[0].Groups;
                // All captures of the one match sit in shared group collections, so narrowing
                // starts from the VTT_File_Content span and each later lookup passes an enclosing
                // capture as its parent.
                var vVTTFile = FirstInnerCaptureGet(vGroups[VTT_FILE_CONTENT_GROUP].Captures, vMatches[0]);
                var vSignatureLine = FirstInnerCaptureGet(vGroups[SIGNATURE_LINE_GROUP].Captures, vVTTFile);
                var vMetadata = FirstInnerCaptureGet(vGroups[METADATA_GROUP].Captures, vVTTFile);
                var vMetadataHeaders = InnerCapturesGet(vGroups[METADATA_HEADER_GROUP].Captures, vMetadata);
                // New collections overwrite whatever iSubtitles held. Metadata is filled before
                // Cues is touched, so a failure further on can leave the new Metadata beside old
                // or partly filled Cues.
                iSubtitles.Metadata = new Dictionary<string, string>();
                foreach (var vMetadataHeader in vMetadataHeaders)
                {
                    string vMetadataHeaderName = FirstInnerCaptureGet(vGroups[METADATA_HEADER_NAME_GROUP].Captures, vMetadataHeader).Value;
                    string vMetadataHeaderValue = FirstInnerCaptureGet(vGroups[METADATA_HEADER_VALUE_GROUP].Captures, vMetadataHeader).Value;
                    // Dictionary.Add throws ArgumentException on a repeated header name, which
                    // ends parsing.
                    iSubtitles.Metadata.Add(vMetadataHeaderName, vMetadataHeaderValue);
                }
                var vNotes = InnerCapturesGet(vGroups[NOTE_GROUP].Captures, vVTTFile);
                foreach (var vNote in vNotes)
                {
                    var vPayload = FirstInnerCaptureGet(vGroups[NOTE_GROUP].Captures, vNote).Value;
                }
                var vCues = InnerCapturesGet(vGroups[CUE_GROUP].Captures, vVTTFile);
                iSubtitles.Cues = new List<SCue>();
                foreach (var vCue in vCues)
                {
                    SCue vNewCue = new SCue();
                    // SCue is a class, so adding it before its fields are set still leaves the
                    // listed entry filled.
                    iSubtitles.Cues.Add(vNewCue);
                    var vId = FirstInnerCaptureGet(vGroups[ID_GROUP].Captures, vCue);
                    // The id line is optional in the pattern; without one, ID stays null.
                    if (vId != null)
                    {
                        vNewCue.ID = vId.Value;
                    }

                    var vTiming = FirstInnerCaptureGet(vGroups[TIMING_GROUP].Captures, vCue);

                    // Start and end timestamps both use the groups named Hours, Minutes, Seconds
                    // and Milliseconds, which share one capture list. Passing the start or end
                    // capture to TimeParse limits it to the digits inside that span.
                    var vStartTime = FirstInnerCaptureGet(vGroups[START_TIME_GROUP].Captures, vTiming);
                    vNewCue.StartSeconds = TimeParse(vGroups, vStartTime);
                    var vEndTime = FirstInnerCaptureGet(vGroups[END_TIME_GROUP].Captures, vTiming);
                    vNewCue.EndSeconds = TimeParse(vGroups, vEndTime);
                    var vSettingsList = FirstInnerCaptureGet(vGroups[SETTINGS_LIST_GROUP].Captures, vTiming);
                    // SettingsList only participates when whitespace follows the end time;
                    // trailing whitespace alone yields a list capture with no settings inside.
                    if (vSettingsList != null)
                    {
                        var vSettings = InnerCapturesGet(vGroups[SETTINGS_GROUP].Captures, vSettingsList);
                        foreach (var vSetting in vSettings)
                        {
                            string vSettingName = FirstInnerCaptureGet(vGroups[SETTINGS_NAME_GROUP].Captures, vSetting).Value;
                            string vSettingValue = null;
                            var vSettingValueCapture = FirstInnerCaptureGet(vGroups[SETTINGS_VALUE_GROUP].Captures, vSetting);
                            // A setting without a colon has no value capture, so a lone "vertical"
                            // is stored with a null value.
                            if (vSettingValueCapture != null)
                            {
                                vSettingValue = vSettingValueCapture.Value;
                            }
                            // Settings.Add throws on a repeated setting name within one cue.
                            vNewCue.Settings.Add(vSettingName, vSettingValue);
                        }
                    }
                    // The payload repetition may match zero lines, so the group always
                    // participates, and a cue with no text lines gets an empty string rather than
                    // null.
                    vNewCue.Text = FirstInnerCaptureGet(vGroups[PAYLOAD_GROUP].Captures, vCue).Value;
                }
                // List.Sort is not stable, so cues with equal StartSeconds may not keep their file
                // order; EndSeconds plays no part.
                iSubtitles.Cues.Sort(
                    delegate (SCue iFirst, SCue iSecond)
                    {
                        return iFirst.StartSeconds.CompareTo(iSecond.StartSeconds);
                    });
            }
            catch (System.Exception localExceptionParameter)
            {
                localException = localExceptionParameter;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, localException, currentException, new object[,] { { nameof(iContent), iContent }, { nameof(iSubtitles), iSubtitles } }, localParentException);
        }

        /// <summary>
        /// Builds seconds from the captures that lie inside iCapture. "01:02:03.456" gives 3600 +
        /// 120 + 3 + 0.456 = 3723.456, and "02:03.456" with no hours gives 123.456.
        /// </summary>
        private static double TimeParse(GroupCollection iGroups, Capture iCapture)
        {
            // EXCEPTIONS
            double vResult = 0;
            System.Exception localException = null;
            CException localParentException = null;
            CException currentException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, typeof(CSubtitleParser), "TimeParse(System.Text.RegularExpressions.GroupCollection, System.Text.RegularExpressions.Capture)", ref currentException);
                Capture vHoursCapture = FirstInnerCaptureGet(iGroups[HOURS_GROUP].Captures, iCapture);
                int vHours = 0;
                // Hours is the only optional part and defaults to 0 when absent from this
                // timestamp.
                if (vHoursCapture != null)
                {
                    vHours = int.Parse(vHoursCapture.Value);
                }
                string vMinutesS = FirstInnerCaptureGet(iGroups[MINUTES_GROUP].Captures, iCapture).Value;
                string vSecondsS = FirstInnerCaptureGet(iGroups[SECONDS_GROUP].Captures, iCapture).Value;
                string vMillisecondsS = FirstInnerCaptureGet(iGroups[MILLISECONDS_GROUP].Captures, iCapture).Value;

                int vMinutes = int.Parse(vMinutesS);
                int vSeconds = int.Parse(vSecondsS);
                int vMilliseconds = int.Parse(vMillisecondsS);

                // TimeSpan carries over components above 59, which the two-digit pattern allows,
                // so "00:75:00.000" gives 4500. An hours value too long for int makes int.Parse
                // throw OverflowException, which goes to AfterBodyProcess.
                TimeSpan vTimeSpan = new TimeSpan(0, vHours, vMinutes, vSeconds, vMilliseconds);
                vResult = vTimeSpan.TotalSeconds;
            }
            catch (System.Exception localExceptionParameter)
            {
                localException = localExceptionParameter;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, localException, currentException, new object[,] { { nameof(iGroups), iGroups }, { nameof(iCapture), iCapture } }, localParentException);
            return vResult;
        }

        // this method is necessary cause RegularExpression library has a bug:
        // For some reason it sometimes fills other capture collections, not only collection we need.
        // So, we need to find capture that enclose desired element with its text.
        private static Capture FirstInnerCaptureGet(CaptureCollection iChildElements, Capture iParentCapture)
        {
            // EXCEPTIONS
            Capture vResult = null;
            System.Exception localException = null;
            CException localParentException = null;
            CException currentException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, typeof(CSubtitleParser), "FirstInnerCaptureGet(System.Text.RegularExpressions.CaptureCollection, System.Text.RegularExpressions.Capture)", ref currentException);
                // Containment is by span. For a parent at Index 10 with Length 20 the window ends
                // at 30, so a child at 12 with Length 5 qualifies and one at 28 with Length 5 does
                // not. The first qualifying capture in collection order, which is text order,
                // wins. Null comes back when none lies inside, and callers that read Value
                // directly rely on the pattern guaranteeing that group.
                foreach (Capture vChild in iChildElements)
                {
                    if (vChild.Index >= iParentCapture.Index && vChild.Index + vChild.Length <= iParentCapture.Index + iParentCapture.Length)
                    {
                        vResult = vChild;
                        break;
                    }
                }
            }
            catch (System.Exception localExceptionParameter)
            {
                localException = localExceptionParameter;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, localException, currentException, new object[,] { { nameof(iChildElements), iChildElements }, { nameof(iParentCapture), iParentCapture } }, localParentException);
            return vResult;
        }

        private static List<Capture> InnerCapturesGet(CaptureCollection iChildElements, Capture iParentCapture)
        {
            // EXCEPTIONS
            List<Capture> vResult = null;
            System.Exception localException = null;
            CException localParentException = null;
            CException currentException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, typeof(CSubtitleParser), "InnerCapturesGet(System.Text.RegularExpressions.CaptureCollection, System.Text.RegularExpressions.Capture)", ref currentException);
                vResult = new List<Capture>();
                // Uses the same span test as FirstInnerCaptureGet but keeps every enclosed capture
                // in text order, giving an empty list when none qualifies.
                foreach (Capture vChild in iChildElements)
                {
                    if (vChild.Index >= iParentCapture.Index && vChild.Index + vChild.Length <= iParentCapture.Index + iParentCapture.Length)
                    {
                        vResult.Add(vChild);
                    }
                }
            }
            catch (System.Exception localExceptionParameter)
            {
                localException = localExceptionParameter;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FULL_WITH_RESULT_AFTER, null, localException, currentException, new object[,] { { nameof(iChildElements), iChildElements }, { nameof(iParentCapture), iParentCapture } }, localParentException);
            return vResult;
        }
    }
}
