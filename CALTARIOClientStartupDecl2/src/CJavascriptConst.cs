/*
 * Names the JavaScript variables, constructors, functions, structures and element ids that managed
 * code refers to in page script. JavaScript identifiers are case-sensitive, so each value must
 * match the script's spelling exactly. All members are const strings, so any change requires
 * rebuilding the code that uses them.
 */
namespace CALTARIOClientStartupDecl2
{
    public class CJavascriptConst
    {
        public const string JS_VARIABLE_NAME_USER_AGENT = @"mclsUserAgentInfo";
        public const string JS_CONSTRUCTOR_NAME_USER_AGENT = @"UserAgentInfo";
        public const string JS_CONSTRUCTOR_NAME_POINT2D = @"Point2D";

        /// <summary>
        /// These are opaque id strings. They must match the ids used by the page and its scripts
        /// exactly, so change both sides together.
        /// </summary>
        public const string JS_PAGE_CONTAINER_ID_MAIN = @"A0ADD4DAE6E454e3089BBF6847EE70692";
        public const string JS_APPLICATION_MAIN_SCRIPT_ID = @"51151FA726724434A8661B66F31E89C6";
        public const string JS_APPLICATION_EMBED_SCRIPT_ID = @"A8B4C48F61D74e1aB93B5041D2FD5E64";

        // JS function names
        public const string JS_FUNCTION_NAME_EMBED_STARTUP_INIT = "EmbedStartupInit";
        /// <summary>
        /// Unlike most neighbouring names, this one starts with a lowercase letter, so keep that
        /// case when matching the script.
        /// </summary>
        public const string JS_FUNCTION_NAME_ON_SILVERLIGHT_ERROR = @"onSilverlightError";

        public const string JS_FUNCTION_NAME_APPLICATION_WINDOW_OPEN = @"ApplicationWindowOpen";
        public const string JS_VARIABLE_NAME_APPLICATION_URL_BASE = @"mstrApplicationURLBase";
        public const string JS_FUNCTION_NAME_APPLICATION_EMBED = @"ApplicationEmbed";

        public const string JS_SCRIPT_NAME_SPECIAL = @"JS_SPECIAL";
        /// <summary>
        /// The script name startup is lowercase while JS_SCRIPT_NAME_SPECIAL is uppercase, so do
        /// not normalise their case.
        /// </summary>
        public const string JS_SCRIPT_NAME_INITIALIZATION = @"startup";
        public const string JS_FUNCTION_NAME_WINDOW_SIZE_SET = @"WindowSizeSet";
        public const string JS_FUNCTION_NAME_WINDOW_POSITION_SET = @"WindowPositionSet";

        public const string JS_VARIABLE_NAME_PAGE_AUTHENTICATION_SESSION_ID = @"mstrSessionID";

        // DMX
        public const string JS_FUNCTION_NAME_TRANSMISSION_OPEN_FOR_MOBILE = @"TransmissionOpenForMobile";

        // Player
        public const string JS_STRUCTURE_SSCRIPT_PLAYER_CONNECT_PARAMS = @"SScriptPlayerConnectParams";
        /// <summary>
        /// The connect and session-commit structures come as params and result pairs, while session
        /// close has only a params structure.
        /// </summary>
        public const string JS_STRUCTURE_SSCRIPT_PLAYER_CONNECT_RESULT = @"SScriptPlayerConnectResult";
        public const string JS_STRUCTURE_SSCRIPT_PLAYER_SESSION_COMMIT_PARAMS = @"SScriptPlayerSessionCommitParams";
        public const string JS_STRUCTURE_SSCRIPT_PLAYER_SESSION_COMMIT_RESULT = @"SScriptPlayerSessionCommitResult";
        public const string JS_STRUCTURE_SSCRIPT_PLAYER_SESSION_CLOSE_PARAMS = @"SScriptPlayerSessionCloseParams";

        /// <summary>
        /// This holds the function names paired with the session-commit and session-close
        /// structures above.
        /// </summary>
        public const string JS_FUNCTION_NAME_PLAYER_SESSION_COMMIT_SUBSCRIBE = @"PlayerSessionCommitSubscribe";
        public const string JS_FUNCTION_NAME_PLAYER_SESSION_CLOSE = @"PlayerSessionClose";

        // Window page unload event
        public const string JS_FUNCTION_NAME_ON_UNLOAD_HANDLER_APPEND = "UnloadEventHandlerAppend";


        // Player size adjust
        public const string JS_VARIABLE_NAME_VIDEO_NORMAL_SIZE = "mclsVideoNormalSize";
        /// <summary>
        /// This names the function that goes with the size variable above, and JS_STRUCTURE_SIZE
        /// names the structure type.
        /// </summary>
        public const string JS_FUNCTION_NAME_VIDEO_SIZE_ADJUST = "VideoSizeAdjust";

        public const string JS_STRUCTURE_SIZE = @"Size";

        public const string JS_STRUCTURE_UNIQUE_REQUEST = @"SUniqueRequest";
        /// <summary>
        /// This names the function that goes with the JS_STRUCTURE_UNIQUE_REQUEST structure.
        /// </summary>
        public const string JS_FUNCTION_NAME_UNIQUE_REQUEST_EXECUTE = @"UniqueRequestExecute";
    } // CJavascriptConst
}
