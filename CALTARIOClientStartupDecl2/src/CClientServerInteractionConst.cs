/*
 * Holds the fixed strings and codes used to address and interpret requests. These cover response
 * stream status codes, request document names, query parameter names and simple assembly names.
 * They also cover a response part name, a package file name, short startup parameter keys and
 * streaming manifest suffixes. Every member is const, so C# copies each value into any assembly
 * that uses it, and changing one means rebuilding those assemblies. The other side of each
 * exchange must also use exactly the same text.
 */
namespace CALTARIOClientStartupDecl2
{
    public class CClientServerInteractionConst
    {
        /// <summary>
        /// The three status values 1, 2 and 3 must stay distinct, because the statuses are told
        /// apart only by this number.
        /// </summary>
        public const long RESPONSE_STREAM_OK = 1;
        public const long RESPONSE_STREAM_ERROR = 2;
        public const long RESPONSE_STREAM_ERROR_WITH_MESSAGE = 3;

        /// <summary>
        /// Request names carry no host or leading slash, so each is a bare document name rather
        /// than a full address.
        /// </summary>
        public const string SYSTEMASSEMBLIES_REQUEST_URL = "SystemAssembliesLoadRequest.vax";

        public const string APPLICATIONEXIT_REQUEST_URL = "ApplicationExitRequest.vax";
        /// <summary>
        /// This has the same text as FILELOADREQUEST_SESSIONID_PARAMNAME, but it is a separate
        /// constant, so renaming one leaves the other unchanged.
        /// </summary>
        public const string APPLICATIONEXIT_SESSEIONID_PARAMNAME = "SessionID";

        public const string STARTUPEXCEPTION_REQUEST_URL = "StartUpExceptionSendRequest.vax";
        public const string STANDART_REQUEST_URL = "StandartRequest.vax";
        public const string STANDART_PROTOBUFBINARY_REQUEST_URL = "StandartProtoBufBinaryRequest.vax";
        public const string STANDART_PROTOBUFBINARY2_REQUEST_URL = "StandartProtoBufBinary2Request.vax";
		/// <summary>
		/// This differs from STANDART_PROTOBUFBINARY2_REQUEST_URL only by the Zipped suffix.
		/// </summary>
		public const string STANDART_PROTOBUFBINARY2_REQUEST_WITH_GZIP_URL = "StandartProtoBufBinary2RequestZipped.vax";
        public const string ENCODER_TO_RETRANSMITTER_REQUEST_URL = "EncoderToRetransmitterRequest.vax";
        public const string PLAYER_TO_RETRANSMITTER_REQUEST_URL = "PlayerToRetransmitterRequest.vax";
        public const string APPLICATION_EMBED_SCRIPT_REQUEST_URL = "ApplicationEmbedRequest.vax";
        public const string REQUEST_DOCUMENT_NAME_PAGE_AUTHENTICATION = @"PageAuthenticationRequest.vax";

        public const string UNIQUE_REQUEST_URL = @"UniqueRequest.vax";

        public const string ADS_TRACKING_URL = @"adstracking.vax";
        public const string LOG_URL = @"log.vax";

        public const string MAIN2_SCRIPT_URL = "main2.js";

        // Common file request
        public const string FILELOAD_REQUEST_URL = "FileLoadRequest.vax";
        public const string FILELOADREQUEST_SESSIONID_PARAMNAME = "SessionID";
        public const string FILELOADREQUEST_OBJECTID_PARAMNAME = "ObjectID";
        public const string FILELOADREQUEST_CLUSTERID_PARAMNAME = "ClusterID";
        public const string FILELOADREQUEST_FILEBODYATTRIBUTETEMPLATEID_PARAMNAME = "FileBodyAttributeTemplateID";
        public const string FILELOADREQUEST_FILENAMEATTRIBUTETEMPLATEID_PARAMNAME = "FileNameAttributeTemplateID";
        public const string FILELOADREQUEST_FROMDRAFT_PARAMNAME = "FromDraft";

        /// <summary>
        /// These are simple assembly names with no version, culture or file extension; the last two
        /// name the protobuf-net and Newtonsoft.Json libraries.
        /// </summary>
        public const string ASSEMBLY_EXCEPTIONSERVICE = "GalroRio";
        public const string ASSEMBLY_CLIENTEXCEPTIONSERVICE = "AIClientExceptionService1";
        public const string ASSEMBLY_CLIENTLIBRARY = "CALTARIOClientLibrary3";
        public const string ASSEMBLY_CLIENTLIBRARYDECL = "CALTARIOClientLibraryDecl1";
        public const string ASSEMBLY_GENERALSERVICE = "AIClientGeneralServices2";
        public const string ASSEMBLY_THREADING_MANAGER = "AIThreadingManager1";
        public const string ASSEMBLY_PORTABLE_TIMER = "AIPortableTimer1";
        public const string ASSEMBLY_PORTABLESERVICE_1 = "AIPortableService1";
        public const string ASSEMBLY_PORTABLESERVICE_2 = "AIPortableService2";
        public const string ASSEMBLY_PROTOBUF = "protobuf-net";
        public const string ASSEMBLY_NEWTONSOFT_JSON = "Newtonsoft.Json";

        public const string PACKET_PART_NAME_RESPONSE = "NormalResponse";

        public const string XAPFILE_REQUEST_URL = @"CALTARIOClientStartup3.xap";

        public const string XAPPARAMS_KEY = "XAPParams";

        /// <summary>
        /// The startup parameter keys are deliberately short, and each key must be unique within
        /// the set, since a duplicate key would make two values indistinguishable.
        /// </summary>
        public const string JS_PARAMETER_KEY_SESSION_ID = "sid";
        public const string JS_PARAMETER_KEY_RESOLUTION_X = "rx";
        public const string JS_PARAMETER_KEY_RESOLUTION_Y = "ry";
        public const string JS_PARAMETER_KEY_APPLICATION_WIDTH = "aw";
        public const string JS_PARAMETER_KEY_APPLICATION_HEIGHT = "ah";
        public const string JS_PARAMETER_HOST_URL = "hu";
        public const string JS_PARAMETER_APPLICATION_URL = "au";
        public const string JS_PARAMETER_CLIENT_AREA_WIDTH = "caw";
        public const string JS_PARAMETER_CLIENT_AREA_HEIGHT = "cah";

        /// <summary>
        /// Both suffixes start with a slash so they can be appended directly to a publishing point
        /// path. The transport-stream suffix embeds the same text as REQUEST_FORMAT_HLS, so change
        /// the two together.
        /// </summary>
        public const string PUBLISHING_POINT_MANIFEST_REQUEST_SUFFIX_SMOOTH_STREAMING = @"/manifest";
        public const string PUBLISHING_POINT_MANIFEST_REQUEST_SUFFIX_TRANSPORT_STREAM = @"/manifest(format=m3u8-aapl).m3u8";
        public const string REQUEST_FORMAT_HLS = @"format=m3u8-aapl";
                
    } // CClientServerInteractionConst
}
