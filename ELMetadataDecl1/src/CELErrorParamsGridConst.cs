/*
 * Assigns GUIDs to the parts of a tree grid: its columns and a ColumnTemplate node that repeats
 * column names under it, along with a SortTemplate. Every nested class sets its ID in its own
 * static constructor at first use. TypeColumn is defined three times and ValueColumn twice, at
 * different depths and with different GUIDs, so a caller must spell out the full path.
 */
using System;
using CALTARIOClientLibraryDecl1;
namespace ELMetadataDecl1
{
    public static class CELErrorParamsGridConst
    {
        public static Guid ID;
        static CELErrorParamsGridConst()
        {
            ELMetadataDecl1.CELErrorParamsGridConst.ID = new Guid("{d0451568-fafa-4934-b0e1-1c48fe9c0e82}");
        }
        public static class TreeGrid
        {
            public static Guid ID;
            static TreeGrid()
            {
                ELMetadataDecl1.CELErrorParamsGridConst.TreeGrid.ID = new Guid("{48f42820-ab5c-4af3-aaed-fe5b28573063}");
            }
            /// <summary>
            /// The grid-level TypeColumn. ColumnTemplate.TypeColumn and
            /// ColumnTemplate.SortTemplate.TypeColumn are separate types with their own GUIDs.
            /// </summary>
            public static class TypeColumn
            {
                public static Guid ID;
                static TypeColumn()
                {
                    ELMetadataDecl1.CELErrorParamsGridConst.TreeGrid.TypeColumn.ID = new Guid("{e668718d-dd0d-4537-9052-3bac6c6f5443}");
                }
            }
            /// <summary>
            /// Reading ColumnTemplate.SortTemplate.TypeColumn.ID initialises only that innermost
            /// class, not ColumnTemplate or SortTemplate.
            /// </summary>
            public static class ColumnTemplate
            {
                public static Guid ID;
                static ColumnTemplate()
                {
                    ELMetadataDecl1.CELErrorParamsGridConst.TreeGrid.ColumnTemplate.ID = new Guid("{96484fd8-14f2-4821-a646-31df9f4010d9}");
                }
                /// <summary>
                /// SortTemplate has one child, another TypeColumn, and, unlike ColumnTemplate
                /// itself, no ValueColumn.
                /// </summary>
                public static class SortTemplate
                {
                    public static Guid ID;
                    static SortTemplate()
                    {
                        ELMetadataDecl1.CELErrorParamsGridConst.TreeGrid.ColumnTemplate.SortTemplate.ID = new Guid("{d0cae8e9-ff8a-4623-ab67-0a66df0d33bd}");
                    }
                    public static class TypeColumn
                    {
                        public static Guid ID;
                        static TypeColumn()
                        {
                            ELMetadataDecl1.CELErrorParamsGridConst.TreeGrid.ColumnTemplate.SortTemplate.TypeColumn.ID = new Guid("{ddfe0b29-5be9-4bc8-abca-91e9ff4ed577}");
                        }
                    }
                }
                public static class TypeColumn
                {
                    public static Guid ID;
                    static TypeColumn()
                    {
                        ELMetadataDecl1.CELErrorParamsGridConst.TreeGrid.ColumnTemplate.TypeColumn.ID = new Guid("{da4c3766-80ab-4c22-82ed-5c80b0d458a8}");
                    }
                }
                public static class ValueColumn
                {
                    public static Guid ID;
                    static ValueColumn()
                    {
                        ELMetadataDecl1.CELErrorParamsGridConst.TreeGrid.ColumnTemplate.ValueColumn.ID = new Guid("{1d9dded8-1c8b-454f-a357-61192720b46b}");
                    }
                }
            }
            /// <summary>
            /// The grid-level ValueColumn, not ColumnTemplate.ValueColumn. RealValueColumn after it
            /// has no counterpart under ColumnTemplate.
            /// </summary>
            public static class ValueColumn
            {
                public static Guid ID;
                static ValueColumn()
                {
                    ELMetadataDecl1.CELErrorParamsGridConst.TreeGrid.ValueColumn.ID = new Guid("{e752b78f-fe32-4009-a9e8-a650f157f57c}");
                }
            }
            public static class RealValueColumn
            {
                public static Guid ID;
                static RealValueColumn()
                {
                    ELMetadataDecl1.CELErrorParamsGridConst.TreeGrid.RealValueColumn.ID = new Guid("{1e4716dc-c4ea-4b23-8ba1-de021e2e8344}");
                }
            }
        }
    }
}
