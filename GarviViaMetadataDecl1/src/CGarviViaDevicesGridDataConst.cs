/*
 * Holds Guid identifiers for a grid and its two row kinds, each column nested under the row it
 * belongs to. It also holds four parameters that pair a Guid with a Name string. Callers resolve a
 * value by its full class path. Many column names repeat across Polyglot1DeviceRow and DeviceRow
 * with different Guids, so the row class in the path decides which value is read. Each nested
 * class parses its Guid when it is first accessed, independently of its parents.
 */
using System;

namespace GarviViaMetadataDecl1
{
    public static class CGarviViaDevicesGridDataConst
    {
        public static Guid ID = new Guid("72f0e7a6-eb40-4aee-8698-fe48a10f236d");

        public static class GridData
        {
            public static Guid ID = new Guid("fc51fda5-5cbc-4f0e-804f-2e6db0363984");

            /// <summary>
            /// Lists its own column set; DeviceUniqueKeyColumn appears only here, and the Install*,
            /// OSVersion, AdvertisingID and LicenseInfoXML columns appear only in DeviceRow.
            /// </summary>
            public static class Polyglot1DeviceRow
            {
                public static Guid ID = new Guid("e2238fe8-25ed-4ea6-bbf4-403573902ac0");

                /// <summary>
                /// DeviceID, without the Column suffix, holds a different Guid from DeviceIDColumn
                /// below; swapping the two reads another identifier.
                /// </summary>
                public static class DeviceID
                {
                    public static Guid ID = new Guid("cd2eb064-4ec6-49a8-a79b-b908dcb89443");
                }

                public static class DeviceIDColumn
                {
                    public static Guid ID = new Guid("3318a38b-92b8-47bc-996e-02f7a7f7d839");
                }

                public static class DeviceTypeColumn
                {
                    public static Guid ID = new Guid("056246ad-63d7-4bc1-bf6a-105c2320cd67");
                }

                public static class ApplicationVersionColumn
                {
                    public static Guid ID = new Guid("a1716bb3-79cf-4171-aaa8-13cd23e82cc8");
                }

                public static class IPAddressColumn
                {
                    public static Guid ID = new Guid("265453a7-5e8b-4c48-a6a9-2733cccded32");
                }

                /// <summary>
                /// LastActiveDateSystemColumn and LastActiveDateColumn are two distinct
                /// identifiers, not aliases of one another.
                /// </summary>
                public static class LastActiveDateSystemColumn
                {
                    public static Guid ID = new Guid("0f434292-4fd1-4af1-8102-3b5a8b907206");
                }

                public static class DeviceInfoXMLColumn
                {
                    public static Guid ID = new Guid("4afc8aff-3762-4e35-b92c-2af170820eb3");
                }

                public static class IDColumn
                {
                    /// <summary>
                    /// IDColumn differs from DeviceIDColumn and from DeviceID; each of the three
                    /// has its own Guid.
                    /// </summary>
                    public static Guid ID = new Guid("53ee32bd-2f83-4bab-b589-4585eb44a3a6");
                }

                public static class DeviceUniqueKeyColumn
                {
                    public static Guid ID = new Guid("881c1124-2f0b-4fdb-b04a-4d17c300584d");
                }

                public static class CountryColumn
                {
                    public static Guid ID = new Guid("abfd24d6-8f23-486d-88cc-4269c4d690fd");
                }

                public static class ScreenDiagonalInchesColumn
                {
                    public static Guid ID = new Guid("49c0aafd-757b-4fa4-a474-9b1147a279e7");
                }

                public static class LastActiveDateColumn
                {
                    public static Guid ID = new Guid("0e6683b3-4faf-4451-ab52-7723ad2abe32");
                }

                public static class SystemLanguageColumn
                {
                    public static Guid ID = new Guid("e1b8623d-7cb5-467c-ac82-749f980f849a");
                }

                public static class CityColumn
                {
                    public static Guid ID = new Guid("d4644f0c-5d80-4b7b-8c8e-ff6ca93f9516");
                }
            }

            /// <summary>
            /// Shares many column class names with Polyglot1DeviceRow, yet every Guid here differs.
            /// For example, CityColumn.ID under DeviceRow is not the same value as CityColumn.ID
            /// under Polyglot1DeviceRow.
            /// </summary>
            public static class DeviceRow
            {
                public static Guid ID = new Guid("8a242304-2e70-48f4-bce1-47098de26f95");

                /// <summary>
                /// As in Polyglot1DeviceRow, DeviceID and DeviceIDColumn are separate identifiers
                /// with separate values.
                /// </summary>
                public static class DeviceID
                {
                    public static Guid ID = new Guid("692eee24-4089-43ac-8af9-24728194b5fa");
                }

                public static class IDColumn
                {
                    public static Guid ID = new Guid("03be8ae9-e50a-4c79-87af-282e55deee63");
                }

                public static class ApplicationVersionColumn
                {
                    public static Guid ID = new Guid("e12563d1-68e3-4afc-86d5-1748e7b1e199");
                }

                public static class DeviceIDColumn
                {
                    public static Guid ID = new Guid("13e10850-b089-4531-9fc1-26f3d08324fc");
                }

                /// <summary>
                /// InstallInfoSystemCreationTimestampColumn and InstallInfoCreationTimestampColumn
                /// are paired the same way as the LastActiveDate and InstallDate System/non-System
                /// columns, each with its own Guid.
                /// </summary>
                public static class InstallInfoSystemCreationTimestampColumn
                {
                    public static Guid ID = new Guid("5964b6f7-1adf-407d-b407-17a866361470");
                }

                public static class CityColumn
                {
                    public static Guid ID = new Guid("81207de4-a238-4bf5-b5f1-48b2350ee21f");
                }

                public static class OSVersionColumn
                {
                    public static Guid ID = new Guid("2cdbebe3-6d4e-4a0c-a5b8-3394d4170915");
                }

                public static class AdvertisingIDColumn
                {
                    public static Guid ID = new Guid("6ccbb768-918a-4289-b5f7-510aaddbdfa3");
                }

                public static class InstallInfoCreationTimestampColumn
                {
                    public static Guid ID = new Guid("4b11cd73-54e1-4a8f-9910-6071773a4332");
                }

                public static class CountryColumn
                {
                    public static Guid ID = new Guid("a0112112-57df-4867-bcb6-8cfe95b951ba");
                }

                public static class DeviceTypeColumn
                {
                    public static Guid ID = new Guid("5ddf7eaf-201f-43c0-9eb7-c29da64483ef");
                }

                public static class SystemLanguageColumn
                {
                    public static Guid ID = new Guid("bc861520-c253-44ba-8e3f-9e998923eeda");
                }

                public static class DeviceInfoXMLColumn
                {
                    public static Guid ID = new Guid("0e1b5346-7ce5-4b4a-b6b2-bfcfbf0ca9a2");
                }

                public static class ScreenDiagonalInchesColumn
                {
                    public static Guid ID = new Guid("0ded54cc-ddc7-4f60-a273-7fa9d5ca42f2");
                }

                public static class LastActiveDateSystemColumn
                {
                    public static Guid ID = new Guid("f7132604-163b-48ef-8b6f-b28b420494e3");
                }

                public static class IPAddressColumn
                {
                    public static Guid ID = new Guid("c22ecfdb-33e3-49a8-ab4b-cb8b055f97ee");
                }

                public static class LastActiveDateColumn
                {
                    public static Guid ID = new Guid("6914d720-e243-48ac-b5c9-a2440853e8f1");
                }

                /// <summary>
                /// InstallDateSystemColumn and InstallDateColumn are two separate identifiers.
                /// </summary>
                public static class InstallDateSystemColumn
                {
                    public static Guid ID = new Guid("ae12232e-fa78-4237-9e1a-88b7f7264b9c");
                }

                public static class InstallDateColumn
                {
                    public static Guid ID = new Guid("8bf93d53-86f0-4aee-b5e8-a63c57fce896");
                }

                public static class InstallInfoFirstAppVersionColumn
                {
                    public static Guid ID = new Guid("c6f1925a-4d8e-402d-854e-b24935be880a");
                }

                public static class InstallInfoLimitAdvertisingIDUsageColumn
                {
                    public static Guid ID = new Guid("8558bf66-ae3e-42a0-bc25-6cef41e874f1");
                }

                public static class LicenseInfoXMLColumn
                {
                    public static Guid ID = new Guid("6e63530e-1fcb-42d5-80e9-e959c7d69b1f");
                }
            }
        }

        /// <summary>
        /// The four parameter classes below sit directly under CGarviViaDevicesGridDataConst,
        /// outside GridData. Each carries a Name string alongside its Guid.
        /// </summary>
        public static class DateFrom
        {
            public static Guid ID = new Guid("a88cbc0d-af61-446d-9804-1910a65a9c12");
            /// <summary>
            /// Name is a literal that matches the class name. It is a separate field, so renaming
            /// the class leaves this string unchanged, and code that looks the value up by text
            /// still sees "DateFrom".
            /// </summary>
            public static string Name = "DateFrom";
        }

        public static class ApplicationID
        {
            public static Guid ID = new Guid("ab0244b8-3377-4a25-834c-61a36ce68708");
            /// <summary>
            /// Literal copy of the class name. Any lookup by this text must match it exactly, since
            /// nothing ties it to the class.
            /// </summary>
            public static string Name = "ApplicationID";
        }

        public static class OwnerID
        {
            public static Guid ID = new Guid("ddb3449f-97db-4f39-ac68-acfe1a629baa");
            /// <summary>
            /// Same pattern: a string matching the class name, kept next to the Guid.
            /// </summary>
            public static string Name = "OwnerID";
        }

        public static class DateTo
        {
            public static Guid ID = new Guid("670d3e12-313f-4b4c-9339-fdc3ef126a47");
            /// <summary>
            /// Pairs with DateFrom; both are reached as siblings under the outer class, not under
            /// GridData.
            /// </summary>
            public static string Name = "DateTo";
        }
    }
}
