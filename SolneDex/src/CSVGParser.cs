/*
 * Turns SVG path strings into SPathData and caches each result in memory and as a file in local
 * storage. Both Parse overloads reset the shared pen and control points and call InternalParse.
 * InternalParse keys the string by hash and tries the memory cache, then a stored file, and only
 * then PathParse, saving what it parsed. PathParse splits the string with one regular expression
 * into figures and commands, narrows shared named groups by capture span, and picks a creator by
 * command letter. After each command the two static points are advanced, and the smooth curve
 * creators read them, so commands must be built in text order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AIPortableApplicationService1;
using GalroRio;
using AIPortableService2;
using AIThreadingManager1;
using System.Text.RegularExpressions;
using AIPortableTimer1;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace SolneDex
{
    /// <summary>
    /// Парсер SVG-фигур.
    /// </summary>
    public static class CSVGParser
    {
        #region Constants

        /// <summary>
        /// Suffix added to the hex key to form the name of each stored parse result. PathSerialize
        /// and PathDeserialize build the name the same way, so both must use this value for a file
        /// written in one run to be found in the next.
        /// </summary>
        const string EXTENSION = ".pth";

        #endregion

        #region Constructors

        #region Static

        /// <summary>
        /// Runs once before the first use of the class and creates the two in-memory dictionaries;
        /// the file list is left null here and PathDeserialize fills it on first use. Like every
        /// method below, the body runs between CExceptionService.BeforeBodyProcess and
        /// AfterBodyProcess. Any exception is caught into a local and handed to AfterBodyProcess
        /// together with the parameter table, instead of leaving the try block directly.
        /// </summary>
        static CSVGParser()
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = null;
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "CSVGParser()";
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                // The key is the text form of the string's hash; the value is the parsed result shared
                // by every caller that passes the same string.
                mdicPathDataCache = new Dictionary<string, SPathData>();
                mdicPaths = new Dictionary<string, string>();
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            // Runs whether or not the body failed, receiving the caught exception or null.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);
        }

        #endregion

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Формирует данные для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iPath">Путь, описывающий фигуру.</param>
        /// <returns>Данные для отображения SVG-фигуры.</returns>
        public static SPathData Parse(string iPath)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iPath", iPath } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "Parse(System.String)";
            SPathData lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;
            
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Basic, lclsExceptionHandleProxy, 
                    lclsType, lstrMethodname, ref lclsHandledException);

                // Both points start at the origin, so a leading relative move such as "m 5,5"
                // lands on (5,5) and nothing is carried over from an earlier parse. When the
                // string is already cached, InternalParse returns without touching either point.
                mclsAbsoluteCurrentPoint = new SPoint(0, 0);
                mclsAbsoluteControlPoint = new SPoint(0, 0);

                lclsResult = InternalParse(iPath);
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Basic, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);
            
            // If the body failed part way, lclsResult still holds null or whatever InternalParse
            // returned, and that is what comes back whenever AfterBodyProcess returns instead of
            // throwing.
            return lclsResult;
        }

        /// <summary>
        /// Формирует данные для отображения SVG-фигур.
        /// </summary>
        /// <param name="iElements">Элементы, содержащие пути, описывающие фигуры.</param>
        /// <returns>Данные для отображения SVG-фигур.</returns>
        public static Dictionary<SIconElementSettings, SPathData> Parse(List<SIconElementSettings> iElements)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iElements", iElements } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "Parse(System.Collections.Generic.List<AIPortableService2.SIconElementSettings>)";
            Dictionary<SIconElementSettings, SPathData> lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Basic, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                // The dictionary is created before the null check, so a null list yields an empty
                // dictionary rather than null.
                lclsResult = new Dictionary<SIconElementSettings,SPathData>();
                
                if(iElements != null)
                {
                    // Sorts the caller's own list in place by ZOrder through CComparer.Compare, so
                    // the caller sees the new order after the call; elements are then parsed and
                    // added in that order.
                    iElements.Sort((iElement1, iElement2) => CComparer.Compare(iElement1.ZOrder, iElement2.ZOrder));

                    foreach(SIconElementSettings lclsElement in iElements)
                    {
                        // Elements with a null Path are skipped and get no entry, so the result
                        // can hold fewer entries than the list.
                        if(lclsElement.Path != null)
                        {
                            // The shared current and control points are reset to the origin before
                            // each element. The first command of every path then starts from (0,0)
                            // and not from where the previous element ended. The single-string
                            // Parse performs the same reset.
                            mclsAbsoluteCurrentPoint = new SPoint(0, 0);
                            mclsAbsoluteControlPoint = new SPoint(0, 0);

                            // Elements with equal Path strings receive the same SPathData object,
                            // because InternalParse hands out the cached instance.
                            SPathData lclsPathData = InternalParse(lclsElement.Path);

                            // Add throws for an element equal to one already added. That exception
                            // ends the loop and goes to the catch block, and only the entries
                            // added before it are in the dictionary.
                            lclsResult.Add(lclsElement, lclsPathData);
                        }
                    }
                }
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Basic, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        #endregion

        #region Internal

        #endregion

        #region Private

        /// <summary>
        /// Формирует внутреннее описание фигуры для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iPath">Путь, описывающий фигуру.</param>
        /// <returns>Внутреннее описание фигуры для отображения SVG-фигуры.</returns>
        static SPathData InternalParse(string iPath)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iPath", iPath } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "InternalParse(System.String)";
            SPathData lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                // A null path skips all lookups and the method returns null; nothing is cached
                // under a null string.
                if(iPath != null)
                {
                    // The key is the SHA-256 of the string's UTF-8 bytes, written as hex digits, so
                    // a later run finds the same file for the same string (GetHashCode changes with
                    // every process). The branch below still compares against the string that
                    // first claimed the key.
                    string lstrKey = BitConverter.ToString(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(iPath))).Replace("-", "");

                    // Memory first: a hit hands back the shared object without touching storage or
                    // the parser and goes on to the collision check in the else branch.
                    if(!mdicPathDataCache.TryGetValue(lstrKey, out lclsResult))
                    {
                        // Storage second: PathDeserialize looks for the .pth file named after the
                        // key and returns false when the name is not listed or reading it fails;
                        // only then is the string parsed and written out.
                        if(!PathDeserialize(lstrKey, out lclsResult))
                        {
                            lclsResult = PathParse(iPath);

                            // PathSerialize swallows write failures itself, so a failed write
                            // still leaves the freshly parsed result to be cached in memory and
                            // returned here.
                            PathSerialize(lstrKey, lclsResult);
                        }

                        // Both dictionaries receive the key together. This keeps the rule the else
                        // branch depends on: every key in the cache also has its source string in
                        // mdicPaths. Whether loaded from a file or parsed, the result is cached
                        // here, so later calls with the same string go no further than the
                        // dictionary lookup.
                        mdicPathDataCache.Add(lstrKey, lclsResult);
                        mdicPaths.Add(lstrKey, iPath);
                    }
                    else
                    {
                        // Two different strings with the same key would otherwise share one result
                        // without notice. When the stored string differs, SystemExceptionThrow is
                        // called with both strings, and its message asks for one of them to be
                        // changed, for example by adding a space, which gives it a different hash.
                        string lstrPath = mdicPaths[lstrKey];

                        if(iPath != lstrPath)
                        {
                            CExceptionService.SystemExceptionThrow("Обнаружены две строки с одинаковым значением хэш-функции. Нужно изменить одну из строк, например, добавив пробел.",
                                "Строка1", lstrPath, "Строка2", iPath);
                        }
                    }
                }
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Формирует описание команд фигуры для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <param name="iCommandGroupName">Имя группы для получения описания команды.</param>
        /// <param name="iCommandArgumentGroupName">Имя группы для получения описания аргументов команды.</param>
        /// <param name="iDrawCommandCapture">Описание команд рисования фигуры.</param>
        /// <param name="iCommandCreateDelegate">Метод формирования команды типа <typeparamref name="T"/>.</param>
        /// <returns>Команды типа <typeparamref name="T"/>.</returns>
        static List<SCommand> CommandsCreate<T>(GroupCollection iGroups, string iCommandGroupName,
            string iCommandArgumentGroupName, Capture iDrawCommandCapture, Func<GroupCollection, Capture, bool, T> iCommandCreateDelegate) where T : SCommand
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iGroups", iGroups }, { "iCommandGroupName", iCommandGroupName }, 
                { "iCommandArgumentGroupName", iCommandArgumentGroupName }, { "iDrawCommandCapture", iDrawCommandCapture },
                { "iCommandCreateDelegate", iCommandCreateDelegate }};
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "CommandsCreate(System.Text.RegularExpressions.GroupCollection, System.String, System.String, System.Text.RegularExpressions.Capture, System.Func<System.Text.RegularExpressions.GroupCollection, System.Text.RegularExpressions.Capture, System.Boolean, T>)";
            List<SCommand> lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                // Builds one command per argument set of a single draw command, for example two
                // line commands for "L 1,1 2,2". After each command it moves the shared pen and
                // control points, so the next argument set, and the next draw command after it,
                // start from the right place.
                lclsResult = new List<SCommand>();

                // Finds the command-specific capture, such as the LineToCommand capture, lying
                // inside this DrawCommand capture; its first character is the command letter read
                // below.
                Capture lclsCommandCapture = FirstInnerCaptureGet(iGroups[iCommandGroupName].Captures, iDrawCommandCapture);
                
                // Argument groups such as OnePointArgument and TwoPointArgument are shared by
                // several commands in the pattern. Only the captures inside this command's span
                // are taken, in text order.
                foreach(Capture lclsCommandArgumentsCapture in InnerCapturesGet(iGroups[iCommandArgumentGroupName].Captures, lclsCommandCapture))
                {
                    // A lower-case letter marks relative coordinates, and every argument set of
                    // the command shares that flag. The smooth creators read the shared points
                    // during this call, so the update below has to follow the call.
                    T lclsCommand = iCommandCreateDelegate(iGroups, lclsCommandArgumentsCapture, Char.IsLower(lclsCommandCapture.Value[0]));

                    lclsResult.Add(lclsCommand);

                    // lclsAbsolutePoint receives the command's end point as written, whether
                    // relative or absolute, and lclsRelativeControlPoint the last control point as
                    // written. Commands that are not curves leave the control flag false.
                    SPoint lclsAbsolutePoint = new SPoint(0, 0);
                    bool lblIsNeedSetAbsoluteControlPoint = false;
                    SPoint lclsRelativeControlPoint = new SPoint(0, 0);

                    // Arcs, lines and moves contribute only an end point. Cubic curves report
                    // their second control point, the one a following S reflects, and quadratic
                    // curves report their single control point.
                    if(lclsCommand is SArcCommand)
                        lclsAbsolutePoint = (lclsCommand as SArcCommand).EndPoint;
                    else if(lclsCommand is SCubicBezierCommand)
                    {
                        lclsAbsolutePoint = (lclsCommand as SCubicBezierCommand).EndPoint;

                        lclsRelativeControlPoint = (lclsCommand as SCubicBezierCommand).ControlPoint2;

                        lblIsNeedSetAbsoluteControlPoint = true;
                    }
                    else if(lclsCommand is SHorizontalLineToCommand)
                        lclsAbsolutePoint.X = (lclsCommand as SHorizontalLineToCommand).LineTo;
                    else if(lclsCommand is SLineToCommand)
                        lclsAbsolutePoint = (lclsCommand as SLineToCommand).LineTo;
                    else if(lclsCommand is SMoveToCommand)
                        lclsAbsolutePoint = (lclsCommand as SMoveToCommand).MoveTo;
                    else if(lclsCommand is SQuadraticBezierCommand)
                    {
                        lclsAbsolutePoint = (lclsCommand as SQuadraticBezierCommand).EndPoint;

                        lclsRelativeControlPoint = (lclsCommand as SQuadraticBezierCommand).ControlPoint;

                        lblIsNeedSetAbsoluteControlPoint = true;
                    }
                    else if(lclsCommand is SVerticalLineToCommand)
                        lclsAbsolutePoint.Y = (lclsCommand as SVerticalLineToCommand).LineTo;
                    
                    // Relative values are offsets from the pen. The control point is computed from
                    // the pen before the pen moves, because both offsets are measured from the
                    // same starting point. Example: pen (10,10) and "c 1,1 2,2 3,3" set the
                    // control point to (12,12) and the pen to (13,13).
                    if(lclsCommand.IsRelative)
                    {
                        if(lblIsNeedSetAbsoluteControlPoint)
                        {
                            mclsAbsoluteControlPoint.X = mclsAbsoluteCurrentPoint.X + lclsRelativeControlPoint.X;
                            mclsAbsoluteControlPoint.Y = mclsAbsoluteCurrentPoint.Y + lclsRelativeControlPoint.Y;
                        }

                        mclsAbsoluteCurrentPoint.X += lclsAbsolutePoint.X;
                        mclsAbsoluteCurrentPoint.Y += lclsAbsolutePoint.Y;
                    }
                    else
                    {
                        // Absolute values replace the points directly.
                        if(lblIsNeedSetAbsoluteControlPoint)
                            mclsAbsoluteControlPoint = lclsRelativeControlPoint;

                        mclsAbsoluteCurrentPoint = lclsAbsolutePoint;
                    }

                    // After a line, arc or move the control point collapses onto the pen. A
                    // following S or T then reflects to the pen itself, and its derived control
                    // point equals the current point.
                    if(!lblIsNeedSetAbsoluteControlPoint)
                        mclsAbsoluteControlPoint = mclsAbsoluteCurrentPoint;
                }
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Формирует описание команды "Дуга эллипса" для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <param name="iCommandCapture">Описание команды "Дуга эллипса".</param>
        /// <param name="iIsRelative">Признак, определяющий, что команда построена по относительному пути.</param>
        /// <returns>Описание команды "Дуга эллипса" для отображения SVG-фигуры.</returns>
        static SArcCommand ArcCommandCreate(GroupCollection iGroups, Capture iCommandCapture, bool iIsRelative)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iGroups", iGroups }, { "iCommandCapture", iCommandCapture } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "ArcCommandCreate(System.Text.RegularExpressions.GroupCollection, System.Text.RegularExpressions.Capture)";
            SArcCommand lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                lclsResult = new SArcCommand();

                // Reads each part of one arc argument set from the captures lying inside it: the
                // radii pair, the rotation angle, the two 0/1 flags and the end point. Each group
                // collects captures from the whole match, so the span test picks the ones
                // belonging to this arc.
                Capture lclsSizeCapture = FirstInnerCaptureGet(iGroups["Size"].Captures, iCommandCapture);
                lclsResult.Size = SizeGet(lclsSizeCapture, iGroups);

                Capture lclsAngleCapture = FirstInnerCaptureGet(iGroups["Angle"].Captures, iCommandCapture);
                // Parsed with the invariant culture, so a dot is read as the decimal separator
                // whatever the device language.
                lclsResult.Angle = Double.Parse(lclsAngleCapture.Value, NumberStyles.Float, CultureInfo.InvariantCulture);

                Capture lclsLargeArcCapture = FirstInnerCaptureGet(iGroups["LargeArc"].Captures, iCommandCapture);
                // The pattern allows only a single 0 or 1 here, so BoolGet gives false for 0 and
                // true for 1.
                lclsResult.LargeArc = BoolGet(lclsLargeArcCapture);

                Capture lclsDirectionCapture = FirstInnerCaptureGet(iGroups["Direction"].Captures, iCommandCapture);
                lclsResult.Direction = BoolGet(lclsDirectionCapture);

                Capture lclsPointCapture = FirstInnerCaptureGet(iGroups["Point"].Captures, iCommandCapture);
                // The end point is stored as written; CommandsCreate adds it to the pen when the
                // command is relative.
                lclsResult.EndPoint = PointGet(lclsPointCapture, iGroups);

                lclsResult.IsRelative = iIsRelative;
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Формирует описание команды "Кривая Безье третьей степени" для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <param name="iCommandCapture">Описание команды "Кривая Безье третьей степени".</param>
        /// <param name="iIsRelative">Признак, определяющий, что команда построена по относительному пути.</param>
        /// <returns>Описание команды "Кривая Безье третьей степени" для отображения SVG-фигуры.</returns>
        static SCubicBezierCommand CubicBezierCommandCreate(GroupCollection iGroups, Capture iCommandCapture, bool iIsRelative)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iGroups", iGroups }, { "iCommandCapture", iCommandCapture } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "CubicBezierCommandCreate(System.Text.RegularExpressions.GroupCollection, System.Text.RegularExpressions.Capture)";
            SCubicBezierCommand lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                lclsResult = new SCubicBezierCommand();

                // The Point captures inside one ThreePointArgument come in text order: first
                // control point, second control point, end point. The pattern requires all three,
                // so indexes 0 to 2 exist.
                List<Capture> lclsPointCaptures = InnerCapturesGet(iGroups["Point"].Captures, iCommandCapture);

                // Points are stored as written. For a relative c, CommandsCreate treats the second
                // control point and the end point as offsets from the same starting pen position.
                lclsResult.ControlPoint1 = PointGet(lclsPointCaptures[0], iGroups);

                lclsResult.ControlPoint2 = PointGet(lclsPointCaptures[1], iGroups);

                lclsResult.EndPoint = PointGet(lclsPointCaptures[2], iGroups);

                lclsResult.IsRelative = iIsRelative;
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Формирует описание команды "Кривая Безье третьей степени гладко" для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <param name="iCommandCapture">Описание команды "Кривая Безье третьей степени гладко".</param>
        /// <param name="iIsRelative">Признак, определяющий, что команда построена по относительному пути.</param>
        /// <returns>Описание команды "Кривая Безье третьей степени гладко" для отображения SVG-фигуры.</returns>
        static SCubicBezierCommand SmoothCubicBezierCommandCreate(GroupCollection iGroups, Capture iCommandCapture, bool iIsRelative)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iGroups", iGroups }, { "iCommandCapture", iCommandCapture } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "SmoothCubicBezierCommandCreate(System.Text.RegularExpressions.GroupCollection, System.Text.RegularExpressions.Capture)";
            SCubicBezierCommand lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                lclsResult = new SCubicBezierCommand();

                // An S argument set carries only two points; the first control point is not
                // written in the path and is derived from the shared state below.
                List<Capture> lclsPointCaptures = InnerCapturesGet(iGroups["Point"].Captures, iCommandCapture);

                // The previous control point is reflected through the pen, first as an offset from
                // the pen. Example: pen (10,10) and last control point (6,8) give the offset
                // (4,2).
                lclsResult.ControlPoint1.X = mclsAbsoluteCurrentPoint.X - mclsAbsoluteControlPoint.X;
                lclsResult.ControlPoint1.Y = mclsAbsoluteCurrentPoint.Y - mclsAbsoluteControlPoint.Y;

                // For an absolute command the offset becomes a point by adding the pen,
                // (4,2)+(10,10)=(14,12), which equals 2*pen minus control. A relative command
                // keeps the bare offset, matching how its written points are stored.
                if(!iIsRelative)
                {
                    lclsResult.ControlPoint1.X += mclsAbsoluteCurrentPoint.X;
                    lclsResult.ControlPoint1.Y += mclsAbsoluteCurrentPoint.Y;
                }

                // The two written points are the second control point and the end point, in text
                // order.
                lclsResult.ControlPoint2 = PointGet(lclsPointCaptures[0], iGroups);

                lclsResult.EndPoint = PointGet(lclsPointCaptures[1], iGroups);

                lclsResult.IsRelative = iIsRelative;
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Формирует описание команды "Кривая Безье второй степени" для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <param name="iCommandCapture">Описание команды "Кривая Безье второй степени".</param>
        /// <param name="iIsRelative">Признак, определяющий, что команда построена по относительному пути.</param>
        /// <returns>Описание команды "Кривая Безье второй степени" для отображения SVG-фигуры.</returns>
        static SQuadraticBezierCommand QuadraticBezierCommandCreate(GroupCollection iGroups, Capture iCommandCapture, bool iIsRelative)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iGroups", iGroups }, { "iCommandCapture", iCommandCapture } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "QuadraticBezierCommandCreate(System.Text.RegularExpressions.GroupCollection, System.Text.RegularExpressions.Capture)";
            SQuadraticBezierCommand lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                lclsResult = new SQuadraticBezierCommand();

                // Q writes its control point explicitly: the first Point inside the argument set
                // is the control point and the second is the end point.
                List<Capture> lclsPointCaptures = InnerCapturesGet(iGroups["Point"].Captures, iCommandCapture);

                lclsResult.ControlPoint = PointGet(lclsPointCaptures[0], iGroups);

                lclsResult.EndPoint = PointGet(lclsPointCaptures[1], iGroups);

                lclsResult.IsRelative = iIsRelative;
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Формирует описание команды "Кривая Безье второй степени гладко" для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <param name="iCommandCapture">Описание команды "Кривая Безье второй степени гладко".</param>
        /// <param name="iIsRelative">Признак, определяющий, что команда построена по относительному пути.</param>
        /// <returns>Описание команды "Кривая Безье второй степени гладко" для отображения SVG-фигуры.</returns>
        static SQuadraticBezierCommand SmoothQuadraticBezierCommandCreate(GroupCollection iGroups, Capture iCommandCapture, bool iIsRelative)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iGroups", iGroups }, { "iCommandCapture", iCommandCapture } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "SmoothQuadraticBezierCommandCreate(System.Text.RegularExpressions.GroupCollection, System.Text.RegularExpressions.Capture)";
            SQuadraticBezierCommand lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                lclsResult = new SQuadraticBezierCommand();

                List<Capture> lclsPointCaptures = InnerCapturesGet(iGroups["Point"].Captures, iCommandCapture);

                // T writes only the end point. The control point is the previous control point
                // reflected through the pen, derived as for S: the offset pen minus control, plus
                // the pen when absolute. CommandsCreate then stores this derived point as the new
                // control point, so a chain of T commands keeps reflecting.
                lclsResult.ControlPoint.X = mclsAbsoluteCurrentPoint.X - mclsAbsoluteControlPoint.X;
                lclsResult.ControlPoint.Y = mclsAbsoluteCurrentPoint.Y - mclsAbsoluteControlPoint.Y;

                if(!iIsRelative)
                {
                    lclsResult.ControlPoint.X += mclsAbsoluteCurrentPoint.X;
                    lclsResult.ControlPoint.Y += mclsAbsoluteCurrentPoint.Y;
                }

                lclsResult.EndPoint = PointGet(lclsPointCaptures[0], iGroups);

                lclsResult.IsRelative = iIsRelative;
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Формирует описание команды "Линия до" для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <param name="iCommandCapture">Описание команды "Линия до".</param>
        /// <param name="iIsRelative">Признак, определяющий, что команда построена по относительному пути.</param>
        /// <returns>Описание команды "Линия до" для отображения SVG-фигуры.</returns>
        static SLineToCommand LineToCommandCreate(GroupCollection iGroups, Capture iCommandCapture, bool iIsRelative)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iGroups", iGroups }, { "iCommandCapture", iCommandCapture } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "LineToCommandCreate(System.Text.RegularExpressions.GroupCollection, System.Text.RegularExpressions.Capture)";
            SLineToCommand lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                lclsResult = new SLineToCommand();

                // The same creator serves explicit L commands and the extra coordinate pairs after
                // an M, which MoveToCommandsCreate passes in as argument sets.
                Capture lclsPointCaptures = FirstInnerCaptureGet(iGroups["Point"].Captures, iCommandCapture);

                lclsResult.LineTo = PointGet(lclsPointCaptures, iGroups);

                lclsResult.IsRelative = iIsRelative;
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Формирует описание команды "Вертикальная линия до" для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <param name="iCommandCapture">Описание команды "Вертикальная линия до".</param>
        /// <param name="iIsRelative">Признак, определяющий, что команда построена по относительному пути.</param>
        /// <returns>Описание команды "Вертикальная линия до" для отображения SVG-фигуры.</returns>
        static SVerticalLineToCommand VerticalLineToCommandCreate(GroupCollection iGroups, Capture iCommandCapture, bool iIsRelative)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iGroups", iGroups }, { "iCommandCapture", iCommandCapture } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "VerticalLineToCommandCreate(System.Text.RegularExpressions.GroupCollection, System.Text.RegularExpressions.Capture)";
            SVerticalLineToCommand lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                lclsResult = new SVerticalLineToCommand();

                Capture lclsYCaptures = FirstInnerCaptureGet(iGroups["Y"].Captures, iCommandCapture);

                // V carries one number in the Y group and H one in the X group, and both are
                // parsed with the same culture and style as point coordinates.
                lclsResult.LineTo = Double.Parse(lclsYCaptures.Value, NumberStyles.Float, CultureInfo.InvariantCulture);

                lclsResult.IsRelative = iIsRelative;
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Формирует описание команды "Горизонтальная линия до" для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <param name="iCommandCapture">Описание команды "Горизонтальная линия до".</param>
        /// <param name="iIsRelative">Признак, определяющий, что команда построена по относительному пути.</param>
        /// <returns>Описание команды "Горизонтальная линия до" для отображения SVG-фигуры.</returns>
        static SHorizontalLineToCommand HorizontalLineToCommandCreate(GroupCollection iGroups, Capture iCommandCapture, bool iIsRelative)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iGroups", iGroups }, { "iCommandCapture", iCommandCapture } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "HorizontalLineToCommandCreate(System.Text.RegularExpressions.GroupCollection, System.Text.RegularExpressions.Capture)";
            SHorizontalLineToCommand lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                lclsResult = new SHorizontalLineToCommand();

                // The X group is also filled by points, but only the number inside this
                // HorizontalLineToArgument falls within its span.
                Capture lclsXCapture = FirstInnerCaptureGet(iGroups["X"].Captures, iCommandCapture);

                lclsResult.LineTo = Double.Parse(lclsXCapture.Value, NumberStyles.Float, CultureInfo.InvariantCulture);

                lclsResult.IsRelative = iIsRelative;
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Формирует описание команд "Переместить курсор в точку" и "Линия до" для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <param name="iCommandCapture">Описание команды "Переместить курсор в точку".</param>
        /// <returns>Описание команд "Переместить курсор в точку" и "Линия до" для отображения SVG-фигуры.</returns>
        static List<SCommand> MoveToCommandsCreate(GroupCollection iGroups, Capture iCommandCapture)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iGroups", iGroups }, { "iCommandCapture", iCommandCapture } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "MoveToCommandsCreate(System.Text.RegularExpressions.GroupCollection, System.Text.RegularExpressions.Capture)";
            List<SCommand> lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                lclsResult = new List<SCommand>();

                // All coordinate pairs after one M letter, in text order; the pattern requires at
                // least one.
                List<Capture> lclsCommandArgumentCaptures = InnerCapturesGet(iGroups["OnePointArgument"].Captures, iCommandCapture);

                foreach(Capture lclsCommandArgumentsCapture in lclsCommandArgumentCaptures)
                {
                    SCommand lclsCommand = null;

                    // Only the first pair is a move. Each later pair becomes a line with the
                    // relative flag taken from the M letter. Example: "m 1,1 2,0" gives a relative
                    // move by (1,1) and a relative line by (2,0), leaving the pen at (3,1) when it
                    // started at the origin.
                    if(lclsCommandArgumentCaptures.IndexOf(lclsCommandArgumentsCapture) == 0)
                        lclsCommand = MoveToCommandCreate(iGroups, lclsCommandArgumentsCapture, Char.IsLower(iCommandCapture.Value[0]));
                    else
                        lclsCommand = LineToCommandCreate(iGroups, lclsCommandArgumentsCapture, Char.IsLower(iCommandCapture.Value[0]));

                    lclsResult.Add(lclsCommand);

                    SPoint lclsAbsolutePoint = new SPoint(0, 0);

                    // Every command built here is either a move or a line, so the cast in the else
                    // branch matches what LineToCommandCreate returned.
                    if(lclsCommand is SMoveToCommand)
                        lclsAbsolutePoint = (lclsCommand as SMoveToCommand).MoveTo;
                    else
                        lclsAbsolutePoint = (lclsCommand as SLineToCommand).LineTo;

                    // The current point is updated here because the draw commands that follow read
                    // it. The control point is set to the current point, so a smooth curve right
                    // after a move reflects nothing.
                    if(lclsCommand.IsRelative)
                    {
                        mclsAbsoluteCurrentPoint.X += lclsAbsolutePoint.X;
                        mclsAbsoluteCurrentPoint.Y += lclsAbsolutePoint.Y;
                    }
                    else
                        mclsAbsoluteCurrentPoint = lclsAbsolutePoint;

                    mclsAbsoluteControlPoint = mclsAbsoluteCurrentPoint;
                }
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Формирует описание команды "Переместить курсор в точку" для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <param name="iCommandCapture">Описание команды "Переместить курсор в точку".</param>
        /// <param name="iIsRelative">Признак, определяющий, что команда построена по относительному пути.</param>
        /// <returns>Описание команды "Переместить курсор в точку" для отображения SVG-фигуры.</returns>
        static SMoveToCommand MoveToCommandCreate(GroupCollection iGroups, Capture iCommandCapture, bool iIsRelative)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iGroups", iGroups }, { "iCommandCapture", iCommandCapture }, { "iIsRelative", iIsRelative } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "MoveToCommandCreate(System.Text.RegularExpressions.GroupCollection, System.Text.RegularExpressions.Capture, System.Boolean)";
            SMoveToCommand lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                lclsResult = new SMoveToCommand();

                // The point inside this argument set is stored as written; MoveToCommandsCreate
                // adds it to the pen when the letter is lower-case.
                Capture lclsPointCapture = FirstInnerCaptureGet(iGroups["Point"].Captures, iCommandCapture);

                lclsResult.MoveTo = PointGet(lclsPointCapture, iGroups);

                lclsResult.IsRelative = iIsRelative;
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Возвращает первый внутренний элемент.
        /// </summary>
        /// <param name="iChildElements">Совокупность внутренних элементов.</param>
        /// <param name="iParentCapture">Внешний элемент.</param>
        /// <returns>Первый внутренний элемент.</returns>
        static Capture FirstInnerCaptureGet(CaptureCollection iChildElements, Capture iParentCapture)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iChildElements", iChildElements }, { "iParentCapture", iParentCapture } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "FirstInnerCaptureGet(System.Text.RegularExpressions.CaptureCollection, System.Text.RegularExpressions.Capture)";
            Capture lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                // Returns the first capture whose span lies wholly inside the parent span, or null
                // when none does. Example: a parent at index 5 with length 12 covers 5 to 17. A
                // child at 7 with length 3 ends at 10 and is taken, while a child at 16 with
                // length 3 ends at 19 and is not.
                foreach(Capture lclsChildElement in iChildElements)
                {
                    if((lclsChildElement.Index >= iParentCapture.Index) &&
                        ((lclsChildElement.Index + lclsChildElement.Length) <= (iParentCapture.Index + iParentCapture.Length)))
                    {
                        lclsResult = lclsChildElement;
                        
                        break;
                    }
                }
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            // PathParse's close command check is the only caller that tests for null. The other
            // callers read Value or pass the capture on, so they need a capture to exist inside
            // the parent.
            return lclsResult;
        }

        /// <summary>
        /// Возвращает список внутренних элементов.
        /// </summary>
        /// <param name="iChildElements">Совокупность внутренних элементов.</param>
        /// <param name="iParentCapture">Внешний элемент.</param>
        /// <returns>Список внутренних элементов.</returns>
        static List<Capture> InnerCapturesGet(CaptureCollection iChildElements, Capture iParentCapture)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iChildElements", iChildElements }, { "iParentCapture", iParentCapture } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "InnerCapturesGet(System.Text.RegularExpressions.CaptureCollection, System.Text.RegularExpressions.Capture)";
            List<Capture> lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                lclsResult = new List<Capture>();

                // Uses the same containment test as FirstInnerCaptureGet but keeps every capture
                // that passes, in the collection's order. The list is created before the loop, so
                // when nothing lies inside the parent it comes back empty.
                foreach(Capture lclsChildElement in iChildElements)
                {
                    if((lclsChildElement.Index >= iParentCapture.Index) &&
                        ((lclsChildElement.Index + lclsChildElement.Length) <= (iParentCapture.Index + iParentCapture.Length)))
                        lclsResult.Add(lclsChildElement);
                }
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Получает координаты точки.
        /// </summary>
        /// <param name="iPointCapture">Описание точки.</param>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <returns>Координаты точки.</returns>
        static SPoint PointGet(Capture iPointCapture, GroupCollection iGroups)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iPointCapture", iPointCapture }, { "iGroups", iGroups } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "PointGet(System.Text.RegularExpressions.Capture, System.Text.RegularExpressions.GroupCollection)";
            SPoint lclsResult = new SPoint();
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                // X and Y are shared group names; taking the first one inside this point's span
                // keeps coordinates of neighbouring points out.
                Capture lclsXCapture = FirstInnerCaptureGet(iGroups["X"].Captures, iPointCapture);
                Capture lclsYCapture = FirstInnerCaptureGet(iGroups["Y"].Captures, iPointCapture);

                // NumberStyles.Float with the invariant culture accepts the minus sign, decimal
                // point and exponent the pattern allows and reads a dot as the decimal separator.
                double lfltX = Double.Parse(lclsXCapture.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                double lfltY = Double.Parse(lclsYCapture.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
  
                lclsResult = new SPoint(lfltX, lfltY);
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Получает размерность фигуры.
        /// </summary>
        /// <param name="iSizeCapture">Описание размерности фигуры.</param>
        /// <param name="iGroups">Совокупность групп, полученных при разборе пути, описывающего фигуру.</param>
        /// <returns>Размерность фигуры.</returns>
        static SSize SizeGet(Capture iSizeCapture, GroupCollection iGroups)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iSizeCapture", iSizeCapture }, { "iGroups", iGroups } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "SizeGet(System.Text.RegularExpressions.Capture, System.Text.RegularExpressions.GroupCollection)";
            SSize lclsResult = new SSize();
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                // Width and Height are the two radii of an arc, found inside this Size span.
                Capture lclsWidthCapture = FirstInnerCaptureGet(iGroups["Width"].Captures, iSizeCapture);
                Capture lclsHeightCapture = FirstInnerCaptureGet(iGroups["Height"].Captures, iSizeCapture);

                double lfltWidth = Double.Parse(lclsWidthCapture.Value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture);
                double lfltHeight = Double.Parse(lclsHeightCapture.Value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture);

                lclsResult = new SSize(lfltWidth, lfltHeight);
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Получает описание логического параметра.
        /// </summary>
        /// <param name="iBoolCapture">Описание логического параметра.</param>
        /// <returns>Логический параметр.</returns>
        static bool BoolGet(Capture iBoolCapture)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iBoolCapture", iBoolCapture } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "BoolGet(System.Text.RegularExpressions.Capture)";
            bool lblResult = false;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                // NumberStyles.None accepts digits only, and any non-zero value counts as true;
                // with the 0 or 1 the pattern allows, the result is false for 0 and true for 1.
                lblResult = Int32.Parse(iBoolCapture.Value, NumberStyles.None, CultureInfo.InvariantCulture) != 0;
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lblResult;
        }

        /// <summary>
        /// Формирует описание фигуры для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iPath">Путь, описывающий фигуру.</param>
        /// <returns>Описание фигуры для отображения SVG-фигуры.</returns>
        static SPathData PathParse(string iPath)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iPath", iPath } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "PathParse(System.String)";
            SPathData lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                // A path the pattern never matches returns this object with nothing added to its
                // figure descriptions.
                lclsResult = new SPathData();

                // Each FigureDescription is optional whitespace, then one M or m with one or more
                // coordinate pairs, then any number of DrawCommand entries (L, H, V, C, S, Q, T or
                // A, in either case), then an optional Z or z. A number is an optional minus,
                // digits with an optional dot, and an optional exponent with an optional minus,
                // with no plus sign. Between numbers the pattern allows a comma, a whitespace run
                // or nothing, so "10-5" reads as 10 and -5.
                string lstrRegular = @"(?x-imsn:)(?mx-isn:)(?mnx-is:)(?<FigureDescription>(?:\s|\r|\n)*(?<MoveToCommand>(?:M|m)(?:\s|\r|\n)*(?<OnePointArgument>(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))))((?:,|(?:\s|\r|\n)*)?(?<OnePointArgument>(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))))*)(?:\s|\r|\n)*(?<DrawCommand>(?:\s|\r|\n)*(?:(?<LineToCommand>(?:L|l)(?:\s|\r|\n)*(?<OnePointArgument>(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))))((?:,|(?:\s|\r|\n)*)?(?<OnePointArgument>(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))))*)|(?<HorizontalLineToCommand>(?:H|h)(?:\s|\r|\n)*(?<HorizontalLineToArgument>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))((?:,|(?:\s|\r|\n)*)?(?<HorizontalLineToArgument>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))))*)|(?<VerticalLineToCommand>(?:V|v)(?:\s|\r|\n)*(?<VerticalLineToArgument>(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))((?:,|(?:\s|\r|\n)*)?(?<VerticalLineToArgument>(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))))*)|(?<CubicBezierCommand>(?:C|c)(?:\s|\r|\n)*(?<ThreePointArgument>(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))(?:,|(?:\s|\r|\n)*)?(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))(?:,|(?:\s|\r|\n)*)?(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))))((?:,|(?:\s|\r|\n)*)?(?<ThreePointArgument>(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))(?:,|(?:\s|\r|\n)*)?(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))(?:,|(?:\s|\r|\n)*)?(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))))*)|(?<SmoothCubicBezierCommand>(?:S|s)(?:\s|\r|\n)*(?<TwoPointArgument>(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))(?:,|(?:\s|\r|\n)*)?(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))))((?:,|(?:\s|\r|\n)*)?(?<TwoPointArgument>(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))(?:,|(?:\s|\r|\n)*)?(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))))*)|(?<QuadraticBezierCommand>(?:Q|q)(?:\s|\r|\n)*(?<TwoPointArgument>(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))(?:,|(?:\s|\r|\n)*)?(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))))((?:,|(?:\s|\r|\n)*)?(?<TwoPointArgument>(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))(?:,|(?:\s|\r|\n)*)?(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))))*)|(?<SmoothQuadraticBezierCommand>(?:T|t)(?:\s|\r|\n)*(?<OnePointArgument>(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))))((?:,|(?:\s|\r|\n)*)?(?<OnePointArgument>(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))))*)|(?<ArcCommand>(?:A|a)(?:\s|\r|\n)*(?<ArcArgument>(?<Size>(?<Width>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Height>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))(?:,|(?:\s|\r|\n)*)?(?<Angle>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<LargeArc>(?:0|1))(?:,|(?:\s|\r|\n)*)?(?<Direction>(?:0|1))(?:,|(?:\s|\r|\n)*)?(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))))((?:,|(?:\s|\r|\n)*)?(?<ArcArgument>(?<Size>(?<Width>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Height>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))(?:,|(?:\s|\r|\n)*)?(?<Angle>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<LargeArc>(?:0|1))(?:,|(?:\s|\r|\n)*)?(?<Direction>(?:0|1))(?:,|(?:\s|\r|\n)*)?(?<Point>(?<X>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?))(?:,|(?:\s|\r|\n)*)?(?<Y>(?<IntNumber>-?(?:(\d+\.\d*)|(\d*\.\d+)|(\d+))(?:(?:E|e)-?\d+)?)))))*))(?:\s|\r|\n)*)*(?:\s|\r|\n)*(?<CloseCommand>(?:z|Z))?(?:\s|\r|\n)*)+";

                // ExplicitCapture keeps the unnamed number groups from capturing, so only named
                // groups appear in Groups. FigureDescription is repeated, so one match can hold
                // several figures. NextMatch continues after the previous match, and text between
                // matches that the pattern cannot read is skipped.
                for(Match lclsMatch = Regex.Match(iPath, lstrRegular, RegexOptions.IgnorePatternWhitespace | RegexOptions.ExplicitCapture); lclsMatch.Success; lclsMatch = lclsMatch.NextMatch())
                {
                    // Named groups such as Point, X, Y and OnePointArgument appear under several
                    // commands, and their captures pile up across the whole match. Every lookup
                    // below is narrowed by span: first to this figure, then to the command, then
                    // to the argument set.
                    foreach(Capture lclsFigureDescriptionCapture in lclsMatch.Groups["FigureDescription"].Captures)
                    {
                        SFigureDescription lclsFigureDescription = new SFigureDescription();

                        lclsResult.FigureDescriptions.Add(lclsFigureDescription);

                        List<SCommand> lclsCommands = new List<SCommand>();

                        // The pattern gives each figure exactly one move command. It is processed
                        // before the draw commands because it sets the pen they start from.
                        Capture lclsMoveToCommandCapture = FirstInnerCaptureGet(lclsMatch.Groups["MoveToCommand"].Captures, lclsFigureDescriptionCapture);
                        lclsCommands = MoveToCommandsCreate(lclsMatch.Groups, lclsMoveToCommandCapture);

                        lclsFigureDescription.Commands.AddRange(lclsCommands);

                        // Draw commands are taken in text order, which the shared pen and control
                        // points depend on: a smooth curve must be built right after the command
                        // that precedes it.
                        foreach(Capture lclsDrawCommandCapture in InnerCapturesGet(lclsMatch.Groups["DrawCommand"].Captures, lclsFigureDescriptionCapture))
                        {
                            lclsCommands = new List<SCommand>();

                            // The first character of the DrawCommand capture selects the creator.
                            // S and C both yield SCubicBezierCommand, and T and Q both yield
                            // SQuadraticBezierCommand; they differ only in how the first control
                            // point is obtained. A character matching no case leaves the list
                            // empty, so that capture adds nothing.
                            switch(lclsDrawCommandCapture.Value[0])
                            {
                                case 'L':
                                case 'l':
                                    lclsCommands = CommandsCreate<SLineToCommand>(lclsMatch.Groups, "LineToCommand", "OnePointArgument", 
                                        lclsDrawCommandCapture, LineToCommandCreate);
                                    break;
                                case 'H':
                                case 'h':
                                    lclsCommands = CommandsCreate<SHorizontalLineToCommand>(lclsMatch.Groups, "HorizontalLineToCommand", 
                                        "HorizontalLineToArgument", lclsDrawCommandCapture, HorizontalLineToCommandCreate);
                                    break;
                                case 'V':
                                case 'v':
                                    lclsCommands = CommandsCreate<SVerticalLineToCommand>(lclsMatch.Groups, "VerticalLineToCommand",
                                        "VerticalLineToArgument", lclsDrawCommandCapture, VerticalLineToCommandCreate);
                                    break;
                                case 'A':
                                case 'a':
                                    lclsCommands = CommandsCreate<SArcCommand>(lclsMatch.Groups, "ArcCommand", "ArcArgument", lclsDrawCommandCapture, ArcCommandCreate);
                                    break;
                                case 'C':
                                case 'c':
                                    lclsCommands = CommandsCreate<SCubicBezierCommand>(lclsMatch.Groups, "CubicBezierCommand", "ThreePointArgument", 
                                        lclsDrawCommandCapture, CubicBezierCommandCreate);
                                    break;
                                case 'S':
                                case 's':
                                    lclsCommands = CommandsCreate<SCubicBezierCommand>(lclsMatch.Groups, "SmoothCubicBezierCommand", "TwoPointArgument",
                                        lclsDrawCommandCapture, SmoothCubicBezierCommandCreate);
                                    break;
                                case 'Q':
                                case 'q':
                                    lclsCommands = CommandsCreate<SQuadraticBezierCommand>(lclsMatch.Groups, "QuadraticBezierCommand", "TwoPointArgument",
                                        lclsDrawCommandCapture, QuadraticBezierCommandCreate);
                                    break;
                                case 'T':
                                case 't':
                                    lclsCommands = CommandsCreate<SQuadraticBezierCommand>(lclsMatch.Groups, "SmoothQuadraticBezierCommand", "OnePointArgument",
                                        lclsDrawCommandCapture, SmoothQuadraticBezierCommandCreate);
                                    break;
                            }

                            // Commands of each draw command are appended after the move commands,
                            // keeping text order within the figure.
                            lclsFigureDescription.Commands.AddRange(lclsCommands);
                        }

                        // Z does not move the pen or control point here; it only sets IsClosed,
                        // according to whether any close capture lies within the figure's span.
                        Capture lclsCloseCommandCapture = FirstInnerCaptureGet(lclsMatch.Groups["CloseCommand"].Captures, lclsFigureDescriptionCapture);

                        lclsFigureDescription.IsClosed = lclsCloseCommandCapture != null;
                    }
                }
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            return lclsResult;
        }

        /// <summary>
        /// Запоминает описание фигуры для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iKey">Ключ описания фигуры.</param>
        /// <param name="iPathData">Описание фигуры для отображения SVG-фигуры.</param>
        static void PathSerialize(string iKey, SPathData iPathData)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iKey", iKey }, { "iPathData", iPathData } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "PathSerialize(System.String, SolneDex.SPathData)";
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                // Serialization runs outside the inner try, so a failure here goes to the outer
                // catch and AfterBodyProcess, and no file is written.
                byte[] lpbyData = CSerializer.ObjectSerialize(iPathData, SerializationModesEnum.DataContract, null);

                // The file name is the hex key plus ".pth". Files are stored flat in the root
                // of local storage.
                string lstrFileName = iKey + EXTENSION;

                try
                {
                    // After the write, the name is added to the in-memory list so PathDeserialize
                    // finds it later in this run without listing storage again; the Contains check
                    // keeps a rewritten name from being listed twice.
                    CFileSystem.FileDataReplace(StorageTypesEnum.Local, lstrFileName, lpbyData);

                    if(!mlstFiles.Contains(lstrFileName))
                        mlstFiles.Add(lstrFileName);
                }
                catch(Exception)
                {
                    // On a failed write the file is deleted and its name dropped, so a partly
                    // written file is neither listed nor read back. Errors during this cleanup are
                    // ignored, and the caller still caches and returns its parsed result.
                    try
                    {
                        CFileSystem.FileDelete(StorageTypesEnum.Local, lstrFileName);

                        mlstFiles.Remove(lstrFileName);
                    }
                    catch
                    {
                    }
                }
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);
        }

        /// <summary>
        /// Извлекает описание фигуры для отображения SVG-фигуры.
        /// </summary>
        /// <param name="iKey">Ключ описания фигуры.</param>
        /// <param name="oResult">Описание фигуры для отображения SVG-фигуры.</param>
        /// <returns>Признак успешного извлечения описания фигуры.</returns>
        static bool PathDeserialize(string iKey, out SPathData oResult)
        {
            IExceptionHandle lclsExceptionHandleProxy = null;
            object[,] lpvdParameters = { { "iKey", iKey } };
            Type lclsType = typeof(CSVGParser);
            string lstrMethodname = "PathDeserialize(System.String, SolneDex.SPathData)";
            bool lblResult = false;
            SPathData lclsResult = null;
            Exception lclsProcessingException = null;
            CException lclsThrownException = null;
            CException lclsHandledException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                    lclsType, lstrMethodname, ref lclsHandledException);

                string lstrFileName = iKey + EXTENSION;

                // The files in the root of local storage are listed once, on the first call, and
                // kept in mlstFiles. Afterwards only PathSerialize and the cleanup below change
                // that list, so a file added to storage some other way later in the run is not
                // seen.
                if(mlstFiles == null)
                    mlstFiles = CFileSystem.FilesGet(StorageTypesEnum.Local, "");

                // A name missing from the list returns false without touching storage, and
                // InternalParse then parses the string.
                if(mlstFiles.Contains(lstrFileName))
                {
                    try
                    {
                        // Reading and DataContract deserialization both happen inside this try,
                        // and the result is marked as found only after both succeed.
                        lclsResult = CSerializer.SerializedObjectGet<SPathData>(CFileSystem.FileDataRead(StorageTypesEnum.Local, lstrFileName), SerializationModesEnum.DataContract, null);

                        lblResult = true;
                    }
                    catch
                    {
                        // A file that cannot be read or deserialized is removed from storage and
                        // from the list, so the next parse of the same string writes it again;
                        // errors during removal are ignored.
                        try
                        {
                            CFileSystem.FileDelete(StorageTypesEnum.Local, lstrFileName);

                            mlstFiles.Remove(lstrFileName);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch(Exception lclsException)
            {
                lclsProcessingException = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Forced, lclsExceptionHandleProxy,
                lclsProcessingException, lclsHandledException, lpvdParameters, lclsThrownException);

            // oResult is assigned after AfterBodyProcess and is null whenever the method returns
            // false.
            oResult = lclsResult;

            return lblResult;
        }

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// Parse results keyed by the hex SHA-256 of the path string. Entries are only ever added,
        /// so the dictionary grows with each distinct string for the life of the process.
        /// </summary>
        static Dictionary<string, SPathData> mdicPathDataCache;
        /// <summary>
        /// Source string for each key, used only to detect two strings sharing a key; it is filled
        /// together with the cache.
        /// </summary>
        static Dictionary<string, string> mdicPaths;
        /// <summary>
        /// Names of .pth files known to be in local storage; null until PathDeserialize lists
        /// storage on its first call.
        /// </summary>
        static List<string> mlstFiles;

        /// <summary>
        /// Absolute pen position while a path is parsed. Both Parse overloads reset it,
        /// MoveToCommandsCreate and CommandsCreate advance it after each command, and the smooth
        /// creators read it. Being static, it holds the state of one parse at a time.
        /// </summary>
        static SPoint mclsAbsoluteCurrentPoint;
        /// <summary>
        /// Absolute position of the last control point; each curve sets it, and after any other
        /// command it equals the pen. S and T reflect it through the pen to get their first control
        /// point.
        /// </summary>
        static SPoint mclsAbsoluteControlPoint;

        #endregion
    }
}
