/*
 * Publishes Guids for a grid-data entry and the columns of two row layouts, SessionRow and
 * Polyglot1SessionRow. Five top-level entries (DateFrom, DeviceID, DateTo, ApplicationID, OwnerID)
 * also each carry a Name. Every class assigns its fields in an explicit static constructor, which
 * runs once just before first access to that class's statics; nested classes initialize
 * independently of their parents. Both rows share many column names, but same-named columns always
 * hold different Guids, so code must reach each value through its full row path. Within a row,
 * each date and duration column has a separate SystemColumn twin with its own Guid; columns such
 * as NavigationCountColumn, CityColumn and MaxLocalFileSizeColumn have none.
 */
using System;
namespace GarviViaMetadataDecl1
{
    public static class CGarviViaSessionsGridDataConst
    {
        /// <summary>
        /// Guid has no const form, so each ID is a static field assigned here; this also keeps
        /// these values out of case labels and attribute arguments. A malformed literal makes the
        /// Guid constructor throw. The runtime wraps that in TypeInitializationException, and every
        /// later access to the class throws again.
        /// </summary>
        static CGarviViaSessionsGridDataConst()
        {
            ID = new Guid("{171b5aaa-6049-4fbc-9d9f-6a36ea235563}");
        }
        public static Guid ID;
        /// <summary>
        /// GridData.ID identifies the grid entry itself. Reading a row's or column's ID runs only
        /// that nested class's constructor, leaving GridData.ID and the outer ID unparsed until
        /// they are read.
        /// </summary>
        public static class GridData
        {
            static GridData()
            {
                ID = new Guid("{4817aef0-37b5-437a-8284-4f08e6073fe2}");
            }
            public static Guid ID;
            /// <summary>
            /// Row layout whose ID differs from Polyglot1SessionRow.ID. Only this row has
            /// InternalCurrency, InternalCurrencyVersion, RewardVideoInternalCurrency and
            /// AnswerInternalCurrency columns. It lacks the MaxRoamingFile and MaxInstalledFile
            /// columns of the other row.
            /// </summary>
            public static class SessionRow
            {
                static SessionRow()
                {
                    ID = new Guid("{9f174aae-4384-45d9-8231-2bb668627634}");
                }
                public static Guid ID;
                /// <summary>
                /// Row key entry; the other row names its key PolyglotSessionID. Neither key has a
                /// Column suffix or a System twin, and the two hold different Guids.
                /// </summary>
                public static class SessionID
                {
                    static SessionID()
                    {
                        ID = new Guid("{a10d0083-0bed-4bf5-ba8d-a76649bd24db}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Its twin EndDateSystemColumn is declared further down. Twins are not kept
                /// adjacent, so when adding or renaming a date or duration column, search the row
                /// for both names.
                /// </summary>
                public static class EndDateColumn
                {
                    static EndDateColumn()
                    {
                        ID = new Guid("{9a32778b-3464-496b-862d-0700110321c7}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// System twin of MaxNavigationDurationColumn, declared here ahead of the column it
                /// pairs with; the two Guids differ.
                /// </summary>
                public static class MaxNavigationDurationSystemColumn
                {
                    static MaxNavigationDurationSystemColumn()
                    {
                        ID = new Guid("{9805d1a3-4783-43f4-adca-287c5518c4ee}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Twin of ServerLastUpdateDateColumn. Polyglot1SessionRow declares the same pair
                /// with its own two Guids, so SessionRow's values cannot stand in for that row's.
                /// </summary>
                public static class ServerLastUpdateDateSystemColumn
                {
                    static ServerLastUpdateDateSystemColumn()
                    {
                        ID = new Guid("{5fdb7399-4add-4549-92d7-183d7e494547}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Its twin is MaxLocalFileSaveDurationSystemColumn; the MaxLocalFileLoadDuration
                /// pair follows the same naming.
                /// </summary>
                public static class MaxLocalFileSaveDurationColumn
                {
                    static MaxLocalFileSaveDurationColumn()
                    {
                        ID = new Guid("{7bd56225-1b1a-4576-9def-280bc5f62d7f}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Has no System twin, and Polyglot1SessionRow has no class of this name, so code
                /// written for both rows finds no such column there.
                /// </summary>
                public static class InternalCurrencyColumn
                {
                    static InternalCurrencyColumn()
                    {
                        ID = new Guid("{4ebfc17a-45cb-45b3-9829-337457a6481c}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// StartDateColumn and StartDateSystemColumn are one of the pairs declared side by
                /// side. Both Guids differ from the StartDate pair in Polyglot1SessionRow.
                /// </summary>
                public static class StartDateColumn
                {
                    static StartDateColumn()
                    {
                        ID = new Guid("{924ad91a-e46e-4f38-abf4-73d8c4cb3629}");
                    }
                    public static Guid ID;
                }
                public static class StartDateSystemColumn
                {
                    static StartDateSystemColumn()
                    {
                        ID = new Guid("{afeaa692-ba36-4967-bba3-47aee797626e}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// A count column: like the other columns that are neither dates nor durations, it
                /// has no System twin in either row.
                /// </summary>
                public static class NavigationCountColumn
                {
                    static NavigationCountColumn()
                    {
                        ID = new Guid("{ad5aab79-f051-4ac5-86c3-55a019b118b2}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// The same name exists in Polyglot1SessionRow with a different Guid; no System
                /// twin.
                /// </summary>
                public static class ApplicationVersionColumn
                {
                    static ApplicationVersionColumn()
                    {
                        ID = new Guid("{ab29a22a-445a-4b72-8e48-49344d2cc965}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Declared just before SessionActiveDurationColumn, its pair; reading one does not
                /// initialize the other.
                /// </summary>
                public static class SessionActiveDurationSystemColumn
                {
                    static SessionActiveDurationSystemColumn()
                    {
                        ID = new Guid("{0768e405-4bc1-4728-af41-6cafb069b396}");
                    }
                    public static Guid ID;
                }
                public static class SessionActiveDurationColumn
                {
                    static SessionActiveDurationColumn()
                    {
                        ID = new Guid("{bf5eece8-32e8-4703-bab6-4ea3a2263e05}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Size column without a System twin. This row has no roaming counterpart; only
                /// Polyglot1SessionRow declares MaxRoamingFileSizeColumn.
                /// </summary>
                public static class MaxLocalFileSizeColumn
                {
                    static MaxLocalFileSizeColumn()
                    {
                        ID = new Guid("{d91618de-43ea-4ad7-8983-51f904ff52f9}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Pairs with MaxLocalFileLoadDurationSystemColumn, declared lower in this row.
                /// </summary>
                public static class MaxLocalFileLoadDurationColumn
                {
                    static MaxLocalFileLoadDurationColumn()
                    {
                        ID = new Guid("{d86cb357-860e-41be-be98-45ee9345f634}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Exists only in SessionRow, as do the other three currency columns.
                /// </summary>
                public static class InternalCurrencyVersionColumn
                {
                    static InternalCurrencyVersionColumn()
                    {
                        ID = new Guid("{39d558fb-df12-4d2f-87a8-61d3b598db54}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// No System twin; the IPAddressColumn of Polyglot1SessionRow has a separate Guid.
                /// </summary>
                public static class IPAddressColumn
                {
                    static IPAddressColumn()
                    {
                        ID = new Guid("{168d8fed-3e9d-4ac4-9e40-cd01d26c0197}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// CountryColumn and CityColumn have no System twins and differ in Guid from the
                /// same names in the other row.
                /// </summary>
                public static class CountryColumn
                {
                    static CountryColumn()
                    {
                        ID = new Guid("{a1372eaa-e4cf-4bc0-ad01-95b701fbe8ce}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Column half of the MaxNavigationDuration pair whose System half is declared
                /// above.
                /// </summary>
                public static class MaxNavigationDurationColumn
                {
                    static MaxNavigationDurationColumn()
                    {
                        ID = new Guid("{baf30b49-8645-47de-8531-b44a1e981268}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Twin of EndDateColumn. The SystemColumn suffix is the only difference between
                /// the two paths, so writing one for the other compiles and yields the other Guid.
                /// </summary>
                public static class EndDateSystemColumn
                {
                    static EndDateSystemColumn()
                    {
                        ID = new Guid("{04a9e25a-d74a-4804-bdab-d9597f344aed}");
                    }
                    public static Guid ID;
                }
                public static class ServerLastUpdateDateColumn
                {
                    static ServerLastUpdateDateColumn()
                    {
                        ID = new Guid("{56321fb7-e7cb-4dd1-a661-daaa7bac90cb}");
                    }
                    public static Guid ID;
                }
                public static class CityColumn
                {
                    static CityColumn()
                    {
                        ID = new Guid("{712222b8-afe2-4aca-9dfa-7c348c8fa5ff}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// System twin of MaxLocalFileSaveDurationColumn. It sits beside the next class,
                /// though the two belong to different pairs.
                /// </summary>
                public static class MaxLocalFileSaveDurationSystemColumn
                {
                    static MaxLocalFileSaveDurationSystemColumn()
                    {
                        ID = new Guid("{91915f13-d33a-4b96-bf3a-e431c73b2431}");
                    }
                    public static Guid ID;
                }
                public static class MaxLocalFileLoadDurationSystemColumn
                {
                    static MaxLocalFileLoadDurationSystemColumn()
                    {
                        ID = new Guid("{d2324442-c660-4acd-ad4e-e0b86849c5d9}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Not the same entry as the top-level DeviceID class at the end of this file,
                /// which carries its own Guid and a Name string.
                /// </summary>
                public static class DeviceIDColumn
                {
                    static DeviceIDColumn()
                    {
                        ID = new Guid("{32522b11-27a9-463f-b125-a429041240fe}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Declared beside SessionDurationColumn, its pair. SessionActiveDuration is a
                /// separate pair with separate Guids.
                /// </summary>
                public static class SessionDurationSystemColumn
                {
                    static SessionDurationSystemColumn()
                    {
                        ID = new Guid("{12b51144-0dbd-44fa-85a9-b0315ddaf4d0}");
                    }
                    public static Guid ID;
                }
                public static class SessionDurationColumn
                {
                    static SessionDurationColumn()
                    {
                        ID = new Guid("{f7699c1d-826b-4b1c-9aba-7b5ba168d744}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// RewardVideoInternalCurrencyColumn and the next class close the row; both exist
                /// only here and have no System twins.
                /// </summary>
                public static class RewardVideoInternalCurrencyColumn
                {
                    static RewardVideoInternalCurrencyColumn()
                    {
                        ID = new Guid("{cdb24b00-eafe-4ed7-bf8b-ce17ba5ea224}");
                    }
                    public static Guid ID;
                }
                public static class AnswerInternalCurrencyColumn
                {
                    static AnswerInternalCurrencyColumn()
                    {
                        ID = new Guid("{37665a3e-e2a6-49b7-a2e1-819519a75625}");
                    }
                    public static Guid ID;
                }
            }
            /// <summary>
            /// Second row layout, keyed by PolyglotSessionID. It adds MaxRoamingFile and
            /// MaxInstalledFile columns and omits the four currency columns of SessionRow. Every
            /// column it shares by name with SessionRow has a different Guid.
            /// </summary>
            public static class Polyglot1SessionRow
            {
                static Polyglot1SessionRow()
                {
                    ID = new Guid("{19fc823d-7fd5-4408-9256-d93fcfee1318}");
                }
                public static Guid ID;
                /// <summary>
                /// Key entry of this row, parallel to SessionRow.SessionID but named and valued
                /// differently.
                /// </summary>
                public static class PolyglotSessionID
                {
                    static PolyglotSessionID()
                    {
                        ID = new Guid("{c0ce5cb9-633e-4fac-803f-1486914c3854}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Declared first among this row's columns, while its System twin sits much lower.
                /// The order here differs from SessionRow's and has no effect on initialization.
                /// </summary>
                public static class SessionActiveDurationColumn
                {
                    static SessionActiveDurationColumn()
                    {
                        ID = new Guid("{7a870338-97e4-41c5-9622-02e7811a4d85}");
                    }
                    public static Guid ID;
                }
                public static class ApplicationVersionColumn
                {
                    static ApplicationVersionColumn()
                    {
                        ID = new Guid("{9d2c6f4d-82f2-4269-9111-06c35a579fff}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// First of the roaming entries, found only in this row. The save and load
                /// durations each have a System twin; MaxRoamingFileSizeColumn has none.
                /// </summary>
                public static class MaxRoamingFileSaveDurationSystemColumn
                {
                    static MaxRoamingFileSaveDurationSystemColumn()
                    {
                        ID = new Guid("{b1718e80-4a5d-4f4d-b543-259cecbc2d26}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// The MaxInstalledFile group holds only a load duration and its System twin; there
                /// is no installed size or save entry.
                /// </summary>
                public static class MaxInstalledFileLoadDurationSystemColumn
                {
                    static MaxInstalledFileLoadDurationSystemColumn()
                    {
                        ID = new Guid("{bb961452-ee75-4a0e-9991-24384a0664a2}");
                    }
                    public static Guid ID;
                }
                public static class MaxInstalledFileLoadDurationColumn
                {
                    static MaxInstalledFileLoadDurationColumn()
                    {
                        ID = new Guid("{7c140e5f-6cda-48b1-b6f9-294ecb5a8c4a}");
                    }
                    public static Guid ID;
                }
                public static class CityColumn
                {
                    static CityColumn()
                    {
                        ID = new Guid("{ed28d47c-8b5c-43c5-92e3-20f1042d1f54}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// The MaxLocalFileLoadDuration pair appears in both rows. This column and its
                /// System twin below use Guids distinct from SessionRow's.
                /// </summary>
                public static class MaxLocalFileLoadDurationColumn
                {
                    static MaxLocalFileLoadDurationColumn()
                    {
                        ID = new Guid("{37a0229c-5716-434e-9cc1-50a68703506c}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// No System twin; its Guid differs from SessionRow.MaxLocalFileSizeColumn.
                /// </summary>
                public static class MaxLocalFileSizeColumn
                {
                    static MaxLocalFileSizeColumn()
                    {
                        ID = new Guid("{7c51faa8-acd2-4031-9ffd-73b3de199ad3}");
                    }
                    public static Guid ID;
                }
                public static class StartDateColumn
                {
                    static StartDateColumn()
                    {
                        ID = new Guid("{845c351a-1fb0-483a-81c4-3c1cec54b69e}");
                    }
                    public static Guid ID;
                }
                public static class MaxLocalFileLoadDurationSystemColumn
                {
                    static MaxLocalFileLoadDurationSystemColumn()
                    {
                        ID = new Guid("{cf6d39a7-461f-401d-a5d8-378eb4e9e772}");
                    }
                    public static Guid ID;
                }
                public static class StartDateSystemColumn
                {
                    static StartDateSystemColumn()
                    {
                        ID = new Guid("{32d79685-d8cf-44a8-9860-3b0eb396551a}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Count column with no System twin; its Guid differs from
                /// SessionRow.NavigationCountColumn.
                /// </summary>
                public static class NavigationCountColumn
                {
                    static NavigationCountColumn()
                    {
                        ID = new Guid("{e050f2a0-38a4-4625-861c-3f12fb392418}");
                    }
                    public static Guid ID;
                }
                public static class SessionDurationColumn
                {
                    static SessionDurationColumn()
                    {
                        ID = new Guid("{435e3ffe-835b-4119-8456-6ffc5f08f13c}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Its Guid differs from both SessionRow.DeviceIDColumn and the top-level DeviceID
                /// entry.
                /// </summary>
                public static class DeviceIDColumn
                {
                    static DeviceIDColumn()
                    {
                        ID = new Guid("{2f358888-5d89-46d4-99f3-6d254b9075ef}");
                    }
                    public static Guid ID;
                }
                public static class SessionActiveDurationSystemColumn
                {
                    static SessionActiveDurationSystemColumn()
                    {
                        ID = new Guid("{e28b82fa-427f-45d6-88db-50e6c90c91c7}");
                    }
                    public static Guid ID;
                }
                public static class CountryColumn
                {
                    static CountryColumn()
                    {
                        ID = new Guid("{0b40d201-a240-44f4-b769-6863e4def688}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Its twin EndDateSystemColumn comes later in this row.
                /// </summary>
                public static class EndDateColumn
                {
                    static EndDateColumn()
                    {
                        ID = new Guid("{c8fbded4-3c62-4739-809e-9d7724f75380}");
                    }
                    public static Guid ID;
                }
                public static class MaxRoamingFileLoadDurationSystemColumn
                {
                    static MaxRoamingFileLoadDurationSystemColumn()
                    {
                        ID = new Guid("{d7cfccf1-6de2-40f7-a0fc-79ce14a4de4b}");
                    }
                    public static Guid ID;
                }
                public static class MaxRoamingFileSaveDurationColumn
                {
                    static MaxRoamingFileSaveDurationColumn()
                    {
                        ID = new Guid("{320b1851-a6b1-42f2-adf2-8228d6a164cc}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// The only size column in the roaming group, so it has no SystemColumn twin,
                /// matching MaxLocalFileSizeColumn.
                /// </summary>
                public static class MaxRoamingFileSizeColumn
                {
                    static MaxRoamingFileSizeColumn()
                    {
                        ID = new Guid("{98620287-5f64-4d2b-b4ef-d059e5d67e8f}");
                    }
                    public static Guid ID;
                }
                public static class SessionDurationSystemColumn
                {
                    static SessionDurationSystemColumn()
                    {
                        ID = new Guid("{9b211921-9c39-4b51-a83a-b92520ce468b}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Its twin MaxNavigationDurationSystemColumn is declared further down.
                /// </summary>
                public static class MaxNavigationDurationColumn
                {
                    static MaxNavigationDurationColumn()
                    {
                        ID = new Guid("{8c26ee3b-78b8-4313-83ae-91269502296e}");
                    }
                    public static Guid ID;
                }
                public static class MaxLocalFileSaveDurationColumn
                {
                    static MaxLocalFileSaveDurationColumn()
                    {
                        ID = new Guid("{402e2e9a-740a-42f5-b43b-dc104370ddb1}");
                    }
                    public static Guid ID;
                }
                public static class EndDateSystemColumn
                {
                    static EndDateSystemColumn()
                    {
                        ID = new Guid("{7a658a9e-d7d7-44e0-8f46-f03222c642e2}");
                    }
                    public static Guid ID;
                }
                public static class MaxNavigationDurationSystemColumn
                {
                    static MaxNavigationDurationSystemColumn()
                    {
                        ID = new Guid("{70577cc1-5389-454f-bfc9-cd8360b1099e}");
                    }
                    public static Guid ID;
                }
                public static class MaxRoamingFileLoadDurationColumn
                {
                    static MaxRoamingFileLoadDurationColumn()
                    {
                        ID = new Guid("{edb2a2f7-28d5-458b-b2c8-7df120384de0}");
                    }
                    public static Guid ID;
                }
                public static class MaxLocalFileSaveDurationSystemColumn
                {
                    static MaxLocalFileSaveDurationSystemColumn()
                    {
                        ID = new Guid("{eb27e913-9611-4ebf-ae9d-88bb86a4d419}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// No System twin; separate Guid from SessionRow.IPAddressColumn.
                /// </summary>
                public static class IPAddressColumn
                {
                    static IPAddressColumn()
                    {
                        ID = new Guid("{490beaaf-c262-4ff1-8e26-e7e7d550d8a2}");
                    }
                    public static Guid ID;
                }
                public static class ServerLastUpdateDateColumn
                {
                    static ServerLastUpdateDateColumn()
                    {
                        ID = new Guid("{08dd26df-6ca1-468a-98e8-e8a239481ee0}");
                    }
                    public static Guid ID;
                }
                /// <summary>
                /// Last column of this row and twin of ServerLastUpdateDateColumn just above it.
                /// </summary>
                public static class ServerLastUpdateDateSystemColumn
                {
                    static ServerLastUpdateDateSystemColumn()
                    {
                        ID = new Guid("{a0d2158d-c3ff-4d74-93bc-ff33e30c588e}");
                    }
                    public static Guid ID;
                }
            }
        }
        /// <summary>
        /// First of five top-level entries that pair an ID with a Name. Name is a string literal
        /// equal to the class name, not nameof, so renaming the class leaves Name as it was.
        /// </summary>
        public static class DateFrom
        {
            static DateFrom()
            {
                ID = new Guid("{55872d95-993b-4fec-836a-059f714a9b2a}");
                Name = "DateFrom";
            }
            public static Guid ID;
            public static string Name;
        }
        /// <summary>
        /// Separate from the DeviceIDColumn entries in both rows: its Guid is different, and only
        /// this class has a Name.
        /// </summary>
        public static class DeviceID
        {
            static DeviceID()
            {
                ID = new Guid("{22d43072-5bd6-4cc1-907b-08733b12719c}");
                Name = "DeviceID";
            }
            public static Guid ID;
            public static string Name;
        }
        /// <summary>
        /// Counterpart of DateFrom by name; the two hold distinct Guids and Names.
        /// </summary>
        public static class DateTo
        {
            static DateTo()
            {
                ID = new Guid("{6fee1f08-d09c-476e-82e2-2d598836a662}");
                Name = "DateTo";
            }
            public static Guid ID;
            public static string Name;
        }
        /// <summary>
        /// Has no matching column in either row. Like its siblings, it sets ID and Name in one
        /// static constructor, so reading either one runs both assignments.
        /// </summary>
        public static class ApplicationID
        {
            static ApplicationID()
            {
                ID = new Guid("{bbcf4cff-0709-4d53-91b2-7519b262151f}");
                Name = "ApplicationID";
            }
            public static Guid ID;
            public static string Name;
        }
        /// <summary>
        /// Last top-level entry; OwnerID appears nowhere else in this file.
        /// </summary>
        public static class OwnerID
        {
            static OwnerID()
            {
                ID = new Guid("{3c15c266-8a30-4273-b41e-db40548afc6c}");
                Name = "OwnerID";
            }
            public static Guid ID;
            public static string Name;
        }
    }
}
