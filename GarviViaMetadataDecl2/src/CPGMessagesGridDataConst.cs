/*
 * Holds fixed Guid identifiers for a messages grid: the grid, a grid-level ApplicationID, one row
 * type and that row's columns, plus an outer ApplicationID that also carries a Name string.
 * Classes nest as grid, then row, then column, and the full class path picks a value, since names
 * such as ApplicationID recur at different levels. Each class sets its fields once in its own
 * static constructor and reads no other class, so there is no shared state or required order. All
 * eighteen Guids in the file are distinct from one another.
 */
using System;
namespace GarviViaMetadataDecl2
{
    /// <summary>
    /// Identifiers for the messages grid, its row and its columns. Every value differs from those
    /// in the ratings grid, even where the names match.
    /// </summary>
    public static class CPGMessagesGridDataConst
    {
        /// <summary>
        /// Identifier of the class as a whole. GridData.ID and the two ApplicationID values are
        /// separate Guids, not derived from this one.
        /// </summary>
        public readonly static System.Guid ID;

        static CPGMessagesGridDataConst()
        {
            // The second argument, 0xabef, is above the short range, so the call binds to the Guid
            // constructor overload taking uint, ushort and ushort.
            ID = new System.Guid(0x2caca23f, 0xabef, 0x4a89, 0xa8, 0x94, 0x64, 0x2e, 0xbe, 0xd1, 0x4d, 0xd1);
        }

        /// <summary>
        /// The grid node. Columns are reached through its MessageRow child, as
        /// GridData.MessageRow.TextColumn.ID for example.
        /// </summary>
        public static class GridData
        {
            public readonly static System.Guid ID;
            static GridData()
            {
                ID = new System.Guid(0x7b2304a6, 0xbf6c, 0x40a8, 0x9b, 0x0d, 0xeb, 0x5a, 0x46, 0x14, 0xa2, 0x31);
            }
            /// <summary>
            /// Grid-level ApplicationID with an ID only. The outer ApplicationID below has a
            /// different Guid.
            /// </summary>
            public static class ApplicationID
            {
                /// <summary>
                /// Reading this field does not initialize the outer ApplicationID, so the outer
                /// Name is not set as a side effect.
                /// </summary>
                public readonly static System.Guid ID;
                static ApplicationID()
                {
                    ID = new System.Guid(0xb0b607c7, 0xe9a4, 0x4b5e, 0xa9, 0x04, 0xdb, 0x21, 0xab, 0xbc, 0xc7, 0xfc);
                }
            }
            /// <summary>
            /// Message row. Its column Guids are distinct from the ratings row columns that share
            /// names, such as BeginDateColumn.
            /// </summary>
            public static class MessageRow
            {
                /// <summary>
                /// Names the row type. Each of the thirteen classes nested below holds one more
                /// identifier, and none of them reads this value.
                /// </summary>
                public readonly static System.Guid ID;
                static MessageRow()
                {
                    ID = new System.Guid(0xa7a447a6, 0x4fe2, 0x4d42, 0xaa, 0xe2, 0xb4, 0xe7, 0x6e, 0x9a, 0x88, 0xe4);
                }
                /// <summary>
                /// The only class in the row without a Column suffix. Like the others, it holds a
                /// single Guid.
                /// </summary>
                public static class MessageID
                {
                    public readonly static System.Guid ID;
                    static MessageID()
                    {
                        ID = new System.Guid(0xee8755a1, 0xeb90, 0x4ef0, 0x91, 0x4f, 0x8d, 0x31, 0x6a, 0x4f, 0x42, 0x0a);
                    }
                }
                /// <summary>
                /// BeginDate, EndDate and LastUpdateDate each have a display column and a System
                /// column. These are separate identifiers.
                /// </summary>
                public static class BeginDateSystemColumn
                {
                    public readonly static System.Guid ID;
                    static BeginDateSystemColumn()
                    {
                        // Example: BeginDateSystemColumn.ID begins 069b487b and BeginDateColumn.ID
                        // begins f631feee, so a check written against one never matches the other.
                        ID = new System.Guid(0x069b487b, 0x5150, 0x41f4, 0x80, 0x60, 0x00, 0x53, 0xac, 0x75, 0x1e, 0xfb);
                    }
                }
                public static class EndDateSystemColumn
                {
                    public readonly static System.Guid ID;
                    static EndDateSystemColumn()
                    {
                        ID = new System.Guid(0x9a17a7fe, 0xa385, 0x41de, 0xa5, 0x33, 0x01, 0xea, 0x1b, 0x01, 0x39, 0x2c);
                    }
                }
                public static class LastUpdateDateSystemColumn
                {
                    public readonly static System.Guid ID;
                    static LastUpdateDateSystemColumn()
                    {
                        ID = new System.Guid(0xe60b4133, 0x17c5, 0x474f, 0xab, 0xf4, 0x18, 0x5b, 0xaa, 0x87, 0x80, 0xb9);
                    }
                }
                public static class CaptionColumn
                {
                    public readonly static System.Guid ID;
                    static CaptionColumn()
                    {
                        ID = new System.Guid(0xf3560a15, 0x6a76, 0x48eb, 0xae, 0x4b, 0x3b, 0x29, 0xf5, 0x56, 0xca, 0x21);
                    }
                }
                /// <summary>
                /// The classes are not grouped by pair: LastUpdateDateColumn follows CaptionColumn,
                /// away from its System variant above. Declaration order has no effect on any
                /// value.
                /// </summary>
                public static class LastUpdateDateColumn
                {
                    public readonly static System.Guid ID;
                    static LastUpdateDateColumn()
                    {
                        ID = new System.Guid(0x2b61947a, 0x91c1, 0x4cc4, 0xab, 0xda, 0x3a, 0x78, 0x3f, 0x62, 0x96, 0x3c);
                    }
                }
                /// <summary>
                /// Like every column here, it holds one identifier and no name string. Only the
                /// outer ApplicationID pairs a Guid with a Name.
                /// </summary>
                public static class TextColumn
                {
                    public readonly static System.Guid ID;
                    static TextColumn()
                    {
                        ID = new System.Guid(0x4cb485f1, 0x66b3, 0x4f4a, 0x9c, 0x31, 0x2b, 0xb4, 0x65, 0x8d, 0x09, 0x14);
                    }
                }
                public static class BeginDateColumn
                {
                    public readonly static System.Guid ID;
                    static BeginDateColumn()
                    {
                        ID = new System.Guid(0xf631feee, 0x192d, 0x4189, 0xa1, 0x9e, 0x50, 0x5e, 0x59, 0x43, 0x2e, 0xa6);
                    }
                }
                public static class EndDateColumn
                {
                    public readonly static System.Guid ID;
                    static EndDateColumn()
                    {
                        ID = new System.Guid(0x0f200137, 0x8d5c, 0x4d86, 0x9a, 0x62, 0x56, 0x78, 0x40, 0xef, 0x75, 0x8d);
                    }
                }
                /// <summary>
                /// RecipientType, RepeatFrequency, EnforcedShow and RepeatType have no System
                /// variant, unlike the three date columns.
                /// </summary>
                public static class RecipientTypeColumn
                {
                    public readonly static System.Guid ID;
                    static RecipientTypeColumn()
                    {
                        ID = new System.Guid(0xd68b51e4, 0x994f, 0x48dd, 0xb1, 0xbf, 0xa2, 0x9a, 0x35, 0x67, 0x98, 0x4c);
                    }
                }
                public static class RepeatFrequencyColumn
                {
                    public readonly static System.Guid ID;
                    static RepeatFrequencyColumn()
                    {
                        ID = new System.Guid(0x467637ae, 0x45ed, 0x47ac, 0xac, 0x53, 0x9f, 0x63, 0xdb, 0x5c, 0xba, 0x01);
                    }
                }
                public static class EnforcedShowColumn
                {
                    public readonly static System.Guid ID;
                    static EnforcedShowColumn()
                    {
                        ID = new System.Guid(0x8185ce4c, 0x1c52, 0x48d4, 0xa3, 0xe2, 0xba, 0xe5, 0xf1, 0x28, 0xd2, 0x6e);
                    }
                }
                /// <summary>
                /// A separate Guid from RepeatFrequencyColumn despite the shared Repeat prefix. It
                /// is the last class in MessageRow.
                /// </summary>
                public static class RepeatTypeColumn
                {
                    public readonly static System.Guid ID;
                    static RepeatTypeColumn()
                    {
                        ID = new System.Guid(0x8a840278, 0x9484, 0x44f9, 0xb2, 0x50, 0xe9, 0x24, 0xaf, 0xd6, 0x97, 0xe3);
                    }
                }
            }
        }
        /// <summary>
        /// Код приложения
        /// </summary>
        public static class ApplicationID
        {
            /// <summary>
            /// Guids compare by value, so this matches only its own bytes and never
            /// GridData.ApplicationID.ID.
            /// </summary>
            public readonly static System.Guid ID;
            /// <summary>
            /// Static readonly, not const, so it cannot serve as a case label in a switch on
            /// strings.
            /// </summary>
            public readonly static string Name;
            static ApplicationID()
            {
                // This ID differs from CPGRatingsGridDataConst.ApplicationID, even though the Name
                // strings are equal.
                ID = new System.Guid(0xff292769, 0x081d, 0x4658, 0x90, 0xe6, 0x51, 0xe6, 0xd3, 0xa7, 0x67, 0x90);
                // Name is the only string in the file. Every other field is a Guid.
                Name = "ApplicationID";
            }
        }
    }
}
