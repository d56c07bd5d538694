/*
 * Holds fixed Guid identifiers in nested static classes, each with one public static ID field, so
 * a caller picks a value by its dotted path, for example
 * CGarviViaFilesGridConst.TreeGrid.MainDataTemplate.BySizeSortTemplate.SizeColumn.ID. The nesting
 * is the only link between entries, since no methods read or combine them. Each ID is built by its
 * class's static initializer the first time that class is used.
 */
using System;

namespace GarviViaMetadataDecl1
{
	public static class CGarviViaFilesGridConst
	{
		/// <summary>
		/// Identifier of the outermost level; none of the nested values is derived from it.
		/// </summary>
		public static Guid ID = new Guid("{fd0a2b37-772a-490f-ab52-a18f66747aec}");

		public static class TreeGrid
		{
			/// <summary>
			/// TreeGrid encloses every other class in the file, and its own ID is separate from the
			/// ID of each class inside it.
			/// </summary>
			public static Guid ID = new Guid("{5f60a523-6167-477e-bda5-51642d0a363e}");
			/// <summary>
			/// Classes ending in SystemColumn sit beside same-stem classes without the suffix, such
			/// as LastModificationDateColumn further down, and each of the pair has its own Guid.
			/// </summary>
			public static class LastModificationDateSystemColumn
			{
				public static Guid ID = new Guid("{e8be901c-d943-4d59-9bd4-02e8cc4ffa19}");
			}
			/// <summary>
			/// VersionColumn also appears inside MainDataGroup and MainDataTemplate with other
			/// values, so a reference must name the full path to get this one.
			/// </summary>
			public static class VersionColumn
			{
				public static Guid ID = new Guid("{2b4792d9-45e0-4176-93e0-0b29d10487f9}");
			}
			public static class NameSystemColumn
			{
				public static Guid ID = new Guid("{d1f03460-1dd9-468c-b256-2f01fde30068}");
			}
			public static class CreationDateSystemColumn
			{
				public static Guid ID = new Guid("{8746c00a-e17e-47e1-b0ff-66bd1c2a46bc}");
			}
			/// <summary>
			/// Every column name nested here also occurs at the TreeGrid level with a different
			/// Guid, so moving a class between levels changes which value callers receive.
			/// </summary>
			public static class MainDataGroup
			{
				public static Guid ID = new Guid("{15f49ca1-9832-4d11-b1c7-7e0e809b19d1}");
				public static class SerializationTypeColumn
				{
					public static Guid ID = new Guid("{ed7567dd-23b4-49a1-aeaf-10a2a7bbfc0f}");
				}
				public static class SizeColumn
				{
					public static Guid ID = new Guid("{38cbe82c-2ae1-48bf-811e-25513b25bb97}");
				}
				public static class VersionColumn
				{
					public static Guid ID = new Guid("{95e5b4bb-f4bb-47ff-ac67-77a18212ad49}");
				}
				public static class NameColumn
				{
					public static Guid ID = new Guid("{d00ae9a8-260a-4456-9140-b779f99ab0e0}");
				}
				public static class CreationDateColumn
				{
					public static Guid ID = new Guid("{fac27e30-c108-49ed-9c72-fbeb8ca28596}");
				}
				public static class LastModificationDateColumn
				{
					public static Guid ID = new Guid("{879003e2-4b71-426b-8d5e-e968d02978b5}");
				}
			}
			public static class NameColumn
			{
				public static Guid ID = new Guid("{a18141c6-5270-4cdd-97e3-514ee2044d69}");
			}
			public static class SerializationTypeColumn
			{
				public static Guid ID = new Guid("{5f87c711-95c1-4435-bda4-67b1717f9481}");
			}
			public static class MainDataTemplate
			{
				public static Guid ID = new Guid("{cc041bb3-71e4-4a7b-8b4b-ca845e293fd2}");
				public static class SerializationTypeColumn
				{
					public static Guid ID = new Guid("{05c24682-71b7-4211-9e89-2824e72709e0}");
				}
				/// <summary>
				/// Four classes in the file are named LastModificationDateColumn: under TreeGrid,
				/// MainDataGroup, MainDataTemplate and here. Each has its own Guid.
				/// </summary>
				public static class ByLastUpdateDateSortTemplate
				{
					public static Guid ID = new Guid("{745fb474-31d8-42cb-8205-310dc327a543}");
					public static class LastModificationDateColumn
					{
						public static Guid ID = new Guid("{19e797d2-a8dd-46c5-a0d6-4390793137f1}");
					}
				}
				public static class ByNameSortTemplate
				{
					public static Guid ID = new Guid("{e7f9c03c-abd1-46ec-b31e-7648ee5d70d9}");
					public static class NameColumn
					{
						public static Guid ID = new Guid("{bfd0fd28-57c2-4c77-83eb-41a3a7897950}");
					}
				}
				public static class NameColumn
				{
					public static Guid ID = new Guid("{3e02145a-40a6-44e6-90d4-84024a5fe9bf}");
				}
				public static class CreationDateColumn
				{
					public static Guid ID = new Guid("{ac942056-26a9-4023-b4aa-67f925949ede}");
				}
				/// <summary>
				/// Follows the shape of the other two sort templates: one template ID plus one
				/// nested column ID.
				/// </summary>
				public static class BySizeSortTemplate
				{
					public static Guid ID = new Guid("{f785adb2-9035-4cc1-9a91-8aa02186cedf}");
					public static class SizeColumn
					{
						public static Guid ID = new Guid("{a3a9fc48-9b69-4414-8576-badc613391e8}");
					}
				}
				public static class VersionColumn
				{
					public static Guid ID = new Guid("{9a9f1f0c-6a46-4be1-91ce-ee2a5bcc471f}");
				}
				public static class LastModificationDateColumn
				{
					public static Guid ID = new Guid("{fe8f83ff-80e8-429a-b2ea-e3a400623d1c}");
				}
				public static class SizeColumn
				{
					public static Guid ID = new Guid("{7e79352a-b47a-4ec8-9f3d-9f5186f2d349}");
				}
			}
			public static class CreationDateColumn
			{
				public static Guid ID = new Guid("{ccb56620-db79-412c-89d7-e88ee748650c}");
			}
			public static class SizeColumn
			{
				public static Guid ID = new Guid("{f8354003-c21c-4d6f-a70e-b82d44db0c67}");
			}
			public static class LastModificationDateColumn
			{
				public static Guid ID = new Guid("{c5886373-cbbf-48ee-8982-d815cf818809}");
			}
		}
	}
}
