/*
 * Supplies GUIDs for a grid data layout: a root, a GridData node with a single ErrorRow child,
 * nineteen row entries under ErrorRow, and three root-level entries, DateTo, DateFrom and
 * ErrorType, that also carry a Name string. Every nested class parses its ID from a braced string
 * in its own static constructor, so IDs are created one class at a time as code first reads them
 * and do not depend on any outer class. A malformed string would surface as
 * TypeInitializationException from whichever member was being read, and that class would stay
 * unusable afterwards.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace ELMetadataDecl1
{
    public static class CELErrorsGridDataConst
    {
        public static Guid ID;
        static CELErrorsGridDataConst()
        {
            ELMetadataDecl1.CELErrorsGridDataConst.ID = new Guid("{2d808737-b74f-4aae-bd94-bb5c464df7b8}");
        }
        /// <summary>
        /// GridData holds only ErrorRow, and its own ID is separate from the row's.
        /// </summary>
        public static class GridData
        {
            public static Guid ID;
            static GridData()
            {
                ELMetadataDecl1.CELErrorsGridDataConst.GridData.ID = new Guid("{5c5c0287-9d4e-477c-937a-467cd267de67}");
            }
            /// <summary>
            /// Each of the nineteen nested entries below holds only an ID and none reads another,
            /// so reordering or adding one changes no other value.
            /// </summary>
            public static class ErrorRow
            {
                public static Guid ID;
                static ErrorRow()
                {
                    ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.ID = new Guid("{6bc6c60d-95bc-404e-b0ac-220e6c9a103e}");
                }
                /// <summary>
                /// The row-level ErrorID, unrelated to the ErrorID classes in
                /// CELErrorEditWizardFormConst, which carry different GUIDs.
                /// </summary>
                public static class ErrorID
                {
                    public static Guid ID;
                    static ErrorID()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.ErrorID.ID = new Guid("{2c3f4e89-b9a3-413b-8940-5b0784a1a8b8}");
                    }
                }
                /// <summary>
                /// Several entries here, such as LeafErrorsCount, IPAddress and UserAgent, share
                /// names with ELParamTypesEnum members, yet this file does not refer to that enum
                /// and each GUID here stands on its own.
                /// </summary>
                public static class LeafErrorsCount
                {
                    public static Guid ID;
                    static LeafErrorsCount()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.LeafErrorsCount.ID = new Guid("{44ac04bd-5c7c-475a-8252-0119eef550db}");
                    }
                }
                public static class Message
                {
                    public static Guid ID;
                    static Message()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.Message.ID = new Guid("{2e84d1c8-0ab9-4787-ba4c-4e026ed18bfb}");
                    }
                }
                public static class ErrorAssemblyName
                {
                    public static Guid ID;
                    static ErrorAssemblyName()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.ErrorAssemblyName.ID = new Guid("{3d305c3f-e767-448a-a888-6f5eadcdcc99}");
                    }
                }
                public static class HTMLDocumentReferrer
                {
                    public static Guid ID;
                    static HTMLDocumentReferrer()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.HTMLDocumentReferrer.ID = new Guid("{af79a892-1be7-4d61-8869-59423b4756db}");
                    }
                }
                public static class HTMLDocumentURL
                {
                    public static Guid ID;
                    static HTMLDocumentURL()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.HTMLDocumentURL.ID = new Guid("{867ad352-b970-4f5d-b944-88bfdfb8b3c5}");
                    }
                }
                public static class IPAddress
                {
                    public static Guid ID;
                    static IPAddress()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.IPAddress.ID = new Guid("{c9f0622b-eea2-4bcd-b209-601c23e679bd}");
                    }
                }
                /// <summary>
                /// TimeSystemColumn, Time and ClientTime are three separate entries with their own
                /// GUIDs, so choosing one by a similar name gives a different value.
                /// </summary>
                public static class TimeSystemColumn
                {
                    public static Guid ID;
                    static TimeSystemColumn()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.TimeSystemColumn.ID = new Guid("{37438b24-c5f6-42e6-924c-6a81fb91ca01}");
                    }
                }
                /// <summary>
                /// Some entries end in Column and some do not. The suffix is only part of the class
                /// name and changes nothing about how ID is set.
                /// </summary>
                public static class ComputerNameColumn
                {
                    public static Guid ID;
                    static ComputerNameColumn()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.ComputerNameColumn.ID = new Guid("{691696e7-7135-4f1d-bb18-57ef6548380e}");
                    }
                }
                public static class CustomColumn
                {
                    public static Guid ID;
                    static CustomColumn()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.CustomColumn.ID = new Guid("{a1bfd499-67a0-4276-9413-790ee9b49e9b}");
                    }
                }
                public static class ExeFileColumn
                {
                    public static Guid ID;
                    static ExeFileColumn()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.ExeFileColumn.ID = new Guid("{01fe6fa7-fb8f-4359-8e8d-9ebe5f93918d}");
                    }
                }
                public static class Time
                {
                    public static Guid ID;
                    static Time()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.Time.ID = new Guid("{ca7b5536-0a9a-400b-bb64-e8cca6f57431}");
                    }
                }
                public static class XAPURL
                {
                    public static Guid ID;
                    static XAPURL()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.XAPURL.ID = new Guid("{cad3feb3-7f96-418b-bd01-f81cd812a098}");
                    }
                }
                public static class RequestURL
                {
                    public static Guid ID;
                    static RequestURL()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.RequestURL.ID = new Guid("{bb1e536d-7dac-4270-b6bb-b4ac9e18715e}");
                    }
                }
                public static class UserAgent
                {
                    public static Guid ID;
                    static UserAgent()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.UserAgent.ID = new Guid("{ba83d5a2-140c-4699-8a91-f8df41f017b7}");
                    }
                }
                public static class RootAssemblyName
                {
                    public static Guid ID;
                    static RootAssemblyName()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.RootAssemblyName.ID = new Guid("{2a63d99e-49bf-4e2d-8e7f-c6105aaa5f01}");
                    }
                }
                /// <summary>
                /// The row-level ErrorType, a different class from the root-level ErrorType further
                /// down; only the root one has a Name.
                /// </summary>
                public static class ErrorType
                {
                    public static Guid ID;
                    static ErrorType()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.ErrorType.ID = new Guid("{509cbf62-adfa-4f9d-8c1d-b47d1e837823}");
                    }
                }
                public static class XMLFileNameColumn
                {
                    public static Guid ID;
                    static XMLFileNameColumn()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.XMLFileNameColumn.ID = new Guid("{d7ff9056-56e4-40ad-82ad-ca1466731a0f}");
                    }
                }
                /// <summary>
                /// The last row entry. Another entry would follow the same pattern: a nested class
                /// whose static constructor sets its ID.
                /// </summary>
                public static class ClientTime
                {
                    public static Guid ID;
                    static ClientTime()
                    {
                        ELMetadataDecl1.CELErrorsGridDataConst.GridData.ErrorRow.ClientTime.ID = new Guid("{c76ba861-6fd5-496c-aa8a-b39094c71256}");
                    }
                }
            }
        }
        /// <summary>
        /// DateTo, DateFrom and ErrorType each hold an ID plus a Name that the static constructor
        /// sets to the class's own name, so DateTo.Name is "DateTo".
        /// </summary>
        public static class DateTo
        {
            public static Guid ID;
            /// <summary>
            /// A static field rather than a const like the oName fields elsewhere, so its value is
            /// read from this assembly at run time.
            /// </summary>
            public static string Name;
            static DateTo()
            {
                ELMetadataDecl1.CELErrorsGridDataConst.DateTo.ID = new Guid("{9909f074-b245-473a-bd79-4a300426ed79}");
                ELMetadataDecl1.CELErrorsGridDataConst.DateTo.Name = "DateTo";
            }
        }
        /// <summary>
        /// These three names match the DateFrom, DateTo and ErrorType attributes in
        /// CELErrorsContextTransferLogicParamsConst.Param, but the GUIDs here differ from those, so
        /// one set cannot stand in for the other.
        /// </summary>
        public static class DateFrom
        {
            public static Guid ID;
            public static string Name;
            static DateFrom()
            {
                ELMetadataDecl1.CELErrorsGridDataConst.DateFrom.ID = new Guid("{2e66beaf-0aa3-41a3-a288-4d3a3bda0f68}");
                ELMetadataDecl1.CELErrorsGridDataConst.DateFrom.Name = "DateFrom";
            }
        }
        /// <summary>
        /// Both ID and Name are set together in one constructor, which runs before the first read
        /// of either, so a normal read never sees one set without the other.
        /// </summary>
        public static class ErrorType
        {
            public static Guid ID;
            public static string Name;
            static ErrorType()
            {
                ELMetadataDecl1.CELErrorsGridDataConst.ErrorType.ID = new Guid("{1bc44f05-d60b-4c67-b72d-dc8dfe3e0fb1}");
                ELMetadataDecl1.CELErrorsGridDataConst.ErrorType.Name = "ErrorType";
            }
        }
    }
}
