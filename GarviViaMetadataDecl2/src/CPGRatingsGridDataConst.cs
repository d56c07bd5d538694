/*
 * Supplies fixed Guid identifiers for a ratings grid: the grid, a GridData.ApplicationID entry,
 * and a RatingRow holding RatingID plus thirteen column classes. Four columns come in plain and
 * System pairs: BeginDate, EndDate, HistoryPeriodsCount and PeriodItemsCount, each with its own
 * Guid. A top-level ApplicationID pairs a Guid with a Name string and is separate from
 * GridData.ApplicationID. Every value is a static readonly field set by its class's static
 * constructor the first time that class is used.
 */
using System;
namespace GarviViaMetadataDecl2
{
    public static class CPGRatingsGridDataConst
    {
        /// <summary>
        /// Text form example: this value prints as 8b19afd8-2fac-44a6-aeb3-0e69f6005e7e, the
        /// constructor's literal groups in order.
        /// </summary>
        public readonly static System.Guid ID;

        static CPGRatingsGridDataConst()
        {
            ID = new System.Guid(0x8b19afd8, 0x2fac, 0x44a6, 0xae, 0xb3, 0x0e, 0x69, 0xf6, 0x00, 0x5e, 0x7e);
        }

        public static class GridData
        {
            /// <summary>
            /// GridData.ID is independent of the container ID above and of every row and column ID
            /// below it.
            /// </summary>
            public readonly static System.Guid ID;
            static GridData()
            {
                ID = new System.Guid(0xe1d29c20, 0x587c, 0x447e, 0xa3, 0xbe, 0xfb, 0xf4, 0xd0, 0x47, 0x85, 0x21);
            }
            /// <summary>
            /// GridData.ApplicationID and the top-level CPGRatingsGridDataConst.ApplicationID share
            /// a name but hold different Guids. Only the top-level one has a Name field, so a
            /// reference using .Name compiles only against that one.
            /// </summary>
            public static class ApplicationID
            {
                public readonly static System.Guid ID;
                static ApplicationID()
                {
                    ID = new System.Guid(0x465af785, 0xd111, 0x4173, 0xac, 0xd5, 0x8d, 0x16, 0x80, 0xcb, 0xf8, 0xcf);
                }
            }
            /// <summary>
            /// The column classes nest inside RatingRow, so a column path reads
            /// CPGRatingsGridDataConst.GridData.RatingRow.&lt;column&gt;.ID. Reading one column
            /// does not initialize RatingRow itself.
            /// </summary>
            public static class RatingRow
            {
                public readonly static System.Guid ID;
                static RatingRow()
                {
                    ID = new System.Guid(0x9e310577, 0xfd97, 0x4aec, 0x9c, 0xc2, 0xf9, 0x75, 0x3b, 0x83, 0x2f, 0x2e);
                }
                /// <summary>
                /// RatingID lacks the Column suffix of its siblings but is declared the same way: a
                /// class with one Guid field.
                /// </summary>
                public static class RatingID
                {
                    public readonly static System.Guid ID;
                    static RatingID()
                    {
                        ID = new System.Guid(0x4095b684, 0xaf5d, 0x46a0, 0x9b, 0x82, 0xd8, 0xf1, 0x1d, 0x70, 0x13, 0x22);
                    }
                }
                public static class TypeColumn
                {
                    public readonly static System.Guid ID;
                    static TypeColumn()
                    {
                        ID = new System.Guid(0xbdef9d0c, 0x508b, 0x44e9, 0x8f, 0xcb, 0x17, 0xf9, 0x9b, 0xb9, 0x1a, 0x0a);
                    }
                }
                public static class NameColumn
                {
                    public readonly static System.Guid ID;
                    static NameColumn()
                    {
                        ID = new System.Guid(0x6206b7bc, 0x5cd7, 0x4aca, 0x9c, 0x12, 0x3a, 0x8b, 0x4e, 0xba, 0xc0, 0x7f);
                    }
                }
                /// <summary>
                /// BeginDateSystemColumn and BeginDateColumn below are separate classes with
                /// different Guids. The System suffix is the only thing that tells them apart in a
                /// reference.
                /// </summary>
                public static class BeginDateSystemColumn
                {
                    public readonly static System.Guid ID;
                    static BeginDateSystemColumn()
                    {
                        ID = new System.Guid(0x0f7b8c55, 0xab99, 0x4e8a, 0xa8, 0x1b, 0x3e, 0x8f, 0xfe, 0xc7, 0xfb, 0x5e);
                    }
                }
                /// <summary>
                /// PeriodItemTypeColumn has no System twin, unlike the four paired columns.
                /// </summary>
                public static class PeriodItemTypeColumn
                {
                    public readonly static System.Guid ID;
                    static PeriodItemTypeColumn()
                    {
                        ID = new System.Guid(0xd3a323b9, 0x1a8e, 0x4e88, 0x8a, 0x14, 0x64, 0x03, 0x51, 0xd9, 0xf9, 0xda);
                    }
                }
                public static class RemarkColumn
                {
                    public readonly static System.Guid ID;
                    static RemarkColumn()
                    {
                        ID = new System.Guid(0x3d279805, 0xc325, 0x43b8, 0xb5, 0xf2, 0x76, 0x90, 0x13, 0xf9, 0x30, 0x9f);
                    }
                }
                /// <summary>
                /// HistoryPeriodsCountColumn and the HistoryPeriodsCountSystemColumn after it form
                /// a pair with different values. Swapping them compiles without complaint, because
                /// both expose a Guid ID.
                /// </summary>
                public static class HistoryPeriodsCountColumn
                {
                    public readonly static System.Guid ID;
                    static HistoryPeriodsCountColumn()
                    {
                        ID = new System.Guid(0x4e786d30, 0x06ac, 0x444a, 0x8b, 0x78, 0x37, 0xc4, 0x11, 0x53, 0x81, 0x5e);
                    }
                }
                public static class HistoryPeriodsCountSystemColumn
                {
                    public readonly static System.Guid ID;
                    static HistoryPeriodsCountSystemColumn()
                    {
                        ID = new System.Guid(0xb0bb4208, 0x30e8, 0x480b, 0x9e, 0x15, 0x54, 0x1b, 0x5b, 0xd9, 0xcf, 0x4a);
                    }
                }
                /// <summary>
                /// The plain half of the BeginDate pair; its Guid differs from
                /// BeginDateSystemColumn.ID.
                /// </summary>
                public static class BeginDateColumn
                {
                    public readonly static System.Guid ID;
                    static BeginDateColumn()
                    {
                        ID = new System.Guid(0x6cff2d05, 0x6d13, 0x40d0, 0x90, 0xa9, 0x94, 0x91, 0xe6, 0xa4, 0xf2, 0x96);
                    }
                }
                public static class EndDateColumn
                {
                    public readonly static System.Guid ID;
                    static EndDateColumn()
                    {
                        ID = new System.Guid(0x6c8dc025, 0xaf9c, 0x43ec, 0xbd, 0x03, 0xd0, 0x40, 0xe7, 0xca, 0x5c, 0xa5);
                    }
                }
                /// <summary>
                /// Paired with PeriodItemsCountSystemColumn further down. The two are declared
                /// apart, but source order has no effect on either value.
                /// </summary>
                public static class PeriodItemsCountColumn
                {
                    public readonly static System.Guid ID;
                    static PeriodItemsCountColumn()
                    {
                        ID = new System.Guid(0x86036789, 0x558d, 0x443a, 0xb8, 0x1b, 0xc3, 0x3e, 0x7d, 0x18, 0x2a, 0xce);
                    }
                }
                /// <summary>
                /// ContentColumn is a single column with no System counterpart.
                /// </summary>
                public static class ContentColumn
                {
                    public readonly static System.Guid ID;
                    static ContentColumn()
                    {
                        ID = new System.Guid(0xb9f9acf8, 0xe1a8, 0x4675, 0xa0, 0x6b, 0xbb, 0x91, 0x8e, 0x1d, 0xaf, 0x4b);
                    }
                }
                public static class PeriodItemsCountSystemColumn
                {
                    public readonly static System.Guid ID;
                    static PeriodItemsCountSystemColumn()
                    {
                        ID = new System.Guid(0x3e1b267a, 0x656d, 0x4e3f, 0xa2, 0xaa, 0x95, 0x2c, 0x84, 0x0e, 0xb9, 0x8f);
                    }
                }
                /// <summary>
                /// EndDateSystemColumn is declared last, far from EndDateColumn. Its Guid is fixed
                /// by its own constructor, regardless of where it appears.
                /// </summary>
                public static class EndDateSystemColumn
                {
                    public readonly static System.Guid ID;
                    static EndDateSystemColumn()
                    {
                        ID = new System.Guid(0xf86b3f36, 0x74ad, 0x465b, 0x87, 0xaa, 0xfe, 0xf4, 0xe9, 0xcb, 0x37, 0x26);
                    }
                }
            }
        }
        /// <summary>
        /// Код приложения
        /// </summary>
        public static class ApplicationID
        {
            public readonly static System.Guid ID;
            /// <summary>
            /// Name repeats the class name as a literal, so renaming the class leaves this string
            /// unchanged.
            /// </summary>
            public readonly static string Name;
            static ApplicationID()
            {
                // ID and Name are assigned together, so the first access to either one sets both.
                ID = new System.Guid(0x6d7b98ca, 0xc87a, 0x481e, 0xaa, 0x82, 0x1c, 0x35, 0x94, 0xe9, 0x64, 0x8d);
                Name = "ApplicationID";
            }
        }
    }
}
