/*
 * Holds fixed identifiers for a metadata schema: six enumeration IDs, then nine object classes.
 * Each object class has a const name oName and a Guid oID, plus nested template classes with a
 * const cName, a Guid cID and CAttributeTemplateConst fields that pair a braced GUID string with
 * an attribute name. Names repeat across objects and templates ("Params", "Device", "DeviceID",
 * "OwnerID") while their GUIDs differ, so code that must pick one item should go by identifier and
 * owning class, not by name. No methods or call order are involved; each class's static fields are
 * set when that class is first used.
 */
using System;
using CALTARIOClientLibraryDecl1;

namespace GarviViaMetadataDecl1
{
    /// <summary>
    /// Слагаемые для перечисления CPGApplicationWorkMode
    /// </summary>
    public static class CPGApplicationWorkModeEnumConst
    {
        /// <summary>
        /// Each enumeration class carries only its Guid; no values of the enumeration are listed
        /// here. The Guid(string) constructor accepts this braced form. A malformed string would
        /// throw during type initialization, surfacing as TypeInitializationException on first
        /// access and leaving the class unusable for the rest of the process.
        /// </summary>
        public static Guid ID = new Guid("{63cc8bde-32f9-464f-a30a-43692b5aaae4}");
    }

    /// <summary>
    /// Слагаемые для перечисления CPGNavigationTreeNodeType
    /// </summary>
    public static class CPGNavigationTreeNodeTypeEnumConst
    {
        /// <summary>
        /// Like the other enumeration classes, this one is a separate type with its own
        /// initializer, so reading one enumeration ID does not initialize the others.
        /// </summary>
        public static Guid ID = new Guid("{eed1117c-307c-4d35-9d7f-9294765e66c3}");
    }

    /// <summary>
    /// Слагаемые для перечисления CPGNavigationTreeNodeParamType
    /// </summary>
    public static class CPGNavigationTreeNodeParamTypeEnumConst
    {
        public static Guid ID = new Guid("{2e6eb151-bc6f-4d92-a3f9-37ede492977f}");
    }

    /// <summary>
    /// Слагаемые для перечисления CPGFileType
    /// </summary>
    public static class CPGFileTypeEnumConst
    {
        public static Guid ID = new Guid("{9b9b58ff-2e29-4cf5-920c-9b2bbf1a8222}");
    }

    /// <summary>
    /// Слагаемые для перечисления CPGSerializationType
    /// </summary>
    public static class CPGSerializationTypeEnumConst
    {
        public static Guid ID = new Guid("{185f419e-1b56-44af-94db-c43e365be218}");
    }

    /// <summary>
    /// Слагаемые для перечисления CPGDeviceType
    /// </summary>
    public static class CPGDeviceTypeEnumConst
    {
        public static Guid ID = new Guid("{79305818-6b0b-48da-b9d0-c5a8611f744f}");
    }

    /// <summary>
    /// Слагаемые для объекта GarviViaPromoCode
    /// </summary>
    public static class CGarviViaPromoCodeConst
    {
        /// <summary>
        /// oName is const, so its text is copied into every compiled caller; changing it here has
        /// no effect on callers until they are rebuilt. oID is a static field and is read at run
        /// time.
        /// </summary>
        public const String oName = "GarviViaPromoCode";
        /// <summary>
        /// The object ID is built as a Guid when the class initializes. The nested template classes
        /// below are separate types, so touching oID does not initialize PromoCode's fields, and
        /// the reverse also holds.
        /// </summary>
        public static Guid oID = new Guid("{dc63a3b7-ab03-470c-b65c-71263b608bec}");

        /// <summary>
        /// Слагаемые для шаблона PromoCode
        /// </summary>
        public static class PromoCode
        {
            /// <summary>
            /// Template names are const like object names; the same name can appear under different
            /// objects, each with its own cID.
            /// </summary>
            public const String cName = "PromoCode";
            public static Guid cID = new Guid("{9d2160bb-49d0-42e7-bfaa-653665f29152}");
            /// <summary>
            /// Attribute identifiers are passed as braced strings to CAttributeTemplateConst,
            /// unlike oID and cID, which are stored here as Guid values; the second argument is the
            /// attribute's name.
            /// </summary>
            public static CAttributeTemplateConst aPayedOwnersCount = new CAttributeTemplateConst("{0306f610-a035-434f-8601-0ff856d07442}", "PayedOwnersCount");
            /// <summary>
            /// This attribute takes its name from cName rather than a literal, so its name is
            /// "PromoCode", the same as the template's. Renaming the template constant renames this
            /// attribute too, which is not true of any other attribute in this class.
            /// </summary>
            public static CAttributeTemplateConst aPromoCode = new CAttributeTemplateConst("{53b77d74-2c01-4b89-9ad0-279bb2f84c1d}", cName);
            public static CAttributeTemplateConst aBeginDate = new CAttributeTemplateConst("{0769e7d2-52b8-4fab-9694-5e3af29351a7}", "BeginDate");
            public static CAttributeTemplateConst aCreateDate = new CAttributeTemplateConst("{8575dff6-d139-4ea3-954b-87bb496e73e6}", "CreateDate");
            public static CAttributeTemplateConst aIsActive = new CAttributeTemplateConst("{8dbb9265-ef3a-4697-81c3-99a0f582024a}", "IsActive");
            public static CAttributeTemplateConst aEndDate = new CAttributeTemplateConst("{64ddeeb2-becb-4c36-8593-ae5e2bc9750b}", "EndDate");
            public static CAttributeTemplateConst aOwnerPhoneNumber = new CAttributeTemplateConst("{127ba819-72cd-48c5-a6fe-c4f61cab1c03}", "OwnerPhoneNumber");
            /// <summary>
            /// All eight attributes of this template share one pattern; the attribute name matches
            /// the field name without its leading "a".
            /// </summary>
            public static CAttributeTemplateConst aRemark = new CAttributeTemplateConst("{a036e1b4-e4ee-47fa-877d-f28b70743c3d}", "Remark");
        }
    }

    /// <summary>
    /// Слагаемые для объекта GarviViaSessionTransferLogicParams
    /// </summary>
    public static class CGarviViaSessionTransferLogicParamsConst
    {
        /// <summary>
        /// The three *TransferLogicParams objects each nest a template named "Params", and the
        /// three templates have different cIDs; only the owning class tells them apart.
        /// </summary>
        public const String oName = "GarviViaSessionTransferLogicParams";
        public static Guid oID = new Guid("{2bde7906-5a1a-478c-b5a7-c567a620d571}");

        /// <summary>
        /// Слагаемые для шаблона Params
        /// </summary>
        public static class Params
        {
            public const String cName = "Params";
            public static Guid cID = new Guid("{e2b4f995-4c15-48b6-a806-f068bbe1e917}");
            /// <summary>
            /// OwnerID appears in all three Params templates with three different GUIDs, so an
            /// OwnerID found by name alone cannot be mapped to one of them.
            /// </summary>
            public static CAttributeTemplateConst aOwnerID = new CAttributeTemplateConst("{a9929e4c-b613-46e5-b116-7801f2734568}", "OwnerID");
            /// <summary>
            /// DateFrom and DateTo occur here and in the DeviceTransferLogicParams template, again
            /// under distinct GUIDs.
            /// </summary>
            public static CAttributeTemplateConst aDateFrom = new CAttributeTemplateConst("{b2a0ea0c-a8ac-48fa-b12d-7af0a5970b32}", "DateFrom");
            public static CAttributeTemplateConst aDateTo = new CAttributeTemplateConst("{0cef6434-514c-4f04-b257-8c24228ff9a4}", "DateTo");
            public static CAttributeTemplateConst aDeviceID = new CAttributeTemplateConst("{a123699b-109c-474e-ac43-a61dd450c63e}", "DeviceID");
        }
    }

    /// <summary>
    /// Слагаемые для объекта GarviViaSyncDevices
    /// </summary>
    public static class CGarviViaSyncDevicesConst
    {
        /// <summary>
        /// This object groups three templates, more than any other object here except
        /// GarviViaSession's seventeen-attribute single template, which is larger in attributes but
        /// not in templates.
        /// </summary>
        public const String oName = "GarviViaSyncDevices";
        public static Guid oID = new Guid("{b68b4bf2-7d47-4e55-aed6-4afb420325b1}");

        /// <summary>
        /// Слагаемые для шаблона SyncCode
        /// </summary>
        public static class SyncCode
        {
            public const String cName = "SyncCode";
            public static Guid cID = new Guid("{35b28130-907b-461e-af79-8996a9a4b2d5}");
            /// <summary>
            /// The attribute names are "CodeDate" and "Code"; nothing in this class constrains
            /// their values.
            /// </summary>
            public static CAttributeTemplateConst aCodeDate = new CAttributeTemplateConst("{3fd357bd-8a19-42db-81e9-0026682fd83d}", "CodeDate");
            public static CAttributeTemplateConst aCode = new CAttributeTemplateConst("{c3081fc5-f9cb-4db5-a7da-1378173f868e}", "Code");
        }

        /// <summary>
        /// Слагаемые для шаблона Device
        /// </summary>
        public static class Device
        {
            /// <summary>
            /// The name "Device" is also used by a template in CGarviViaOwnerConst, with a
            /// different cID. The two are told apart only by their identifiers and their owning
            /// object.
            /// </summary>
            public const String cName = "Device";
            /// <summary>
            /// This cID belongs to the Device template under GarviViaSyncDevices; the Device
            /// template under GarviViaOwner uses its own cID, so the two must not be swapped when
            /// matching by name.
            /// </summary>
            public static Guid cID = new Guid("{a770f93f-a46b-422a-b1da-80ca212d6f54}");
            /// <summary>
            /// DeviceID is declared in seven templates in this file, each with its own GUID:
            /// SessionTransferLogicParams.Params, this one, File, PolyglotDevice, PolyglotSession,
            /// Owner.Device and FileTransferLogicParams.Params.
            /// </summary>
            public static CAttributeTemplateConst aDeviceID = new CAttributeTemplateConst("{a525b8d5-8af9-4fc1-8212-d865ba293fdc}", "DeviceID");
        }

        /// <summary>
        /// Слагаемые для шаблона PolyglotSyncDevices
        /// </summary>
        public static class PolyglotSyncDevices
        {
            /// <summary>
            /// This template declares only a name and an ID and no attribute constants.
            /// </summary>
            public const String cName = "PolyglotSyncDevices";
            public static Guid cID = new Guid("{91dba9b3-8292-4da7-a654-fe0b867e99c9}");
        }
    }

    /// <summary>
    /// Слагаемые для объекта GarviViaFile
    /// </summary>
    public static class CGarviViaFileConst
    {
        /// <summary>
        /// The File template's nested class is named File, so inside this namespace
        /// CGarviViaFileConst.File must be written qualified; an unqualified File could be confused
        /// with other types of that name that a caller has imported.
        /// </summary>
        public const String oName = "GarviViaFile";
        public static Guid oID = new Guid("{640a661b-cec9-48ca-b37d-4a54bfbe5137}");

        /// <summary>
        /// Слагаемые для шаблона File
        /// </summary>
        public static class File
        {
            public const String cName = "File";
            public static Guid cID = new Guid("{c4bc0854-bf4a-4c14-a5ef-e1c6353d5921}");
            /// <summary>
            /// Another DeviceID attribute; its GUID differs from the DeviceID in
            /// GarviViaDevice.PolyglotDevice, so the two are separate attributes even though they
            /// share a name.
            /// </summary>
            public static CAttributeTemplateConst aDeviceID = new CAttributeTemplateConst("{00272b84-0846-4433-8738-111674c34f67}", "DeviceID");
            public static CAttributeTemplateConst aSerializationType = new CAttributeTemplateConst("{109c3f03-a05e-40c1-9b7d-28d8a6b2507f}", "SerializationType");
            public static CAttributeTemplateConst aVersion = new CAttributeTemplateConst("{94891a12-f01d-46b3-95cb-4fa664851a66}", "Version");
            public static CAttributeTemplateConst aName = new CAttributeTemplateConst("{482d2c81-e88d-49f4-a960-87318060267e}", "Name");
            /// <summary>
            /// The attribute name is "ZIPBody"; this file defines only its identifier and name, not
            /// its content format.
            /// </summary>
            public static CAttributeTemplateConst aZIPBody = new CAttributeTemplateConst("{193b248f-2bbf-481d-98d2-ad8272ed0afc}", "ZIPBody");
            public static CAttributeTemplateConst aLastModificationDate = new CAttributeTemplateConst("{ebad0c4f-fc6f-40d6-811b-c7fb4d0e532a}", "LastModificationDate");
            public static CAttributeTemplateConst aSize = new CAttributeTemplateConst("{cd52f494-84da-48fb-8df5-cd817a468f2a}", "Size");
            /// <summary>
            /// Name and identifier are paired here for the attribute named
            /// "NameWithoutVersionAndExtension"; the relation to Name and Version is not expressed
            /// in this file.
            /// </summary>
            public static CAttributeTemplateConst aNameWithoutVersionAndExtension = new CAttributeTemplateConst("{0f9fadd7-58ac-45a4-b71f-e3a51e18a776}", "NameWithoutVersionAndExtension");
            public static CAttributeTemplateConst aCreationDate = new CAttributeTemplateConst("{24d4b353-dcbf-4d14-bc36-f647c1544796}", "CreationDate");
        }
    }

    /// <summary>
    /// Слагаемые для объекта GarviViaDevice
    /// </summary>
    public static class CGarviViaDeviceConst
    {
        /// <summary>
        /// The object has a single template, PolyglotDevice, holding nine attributes.
        /// </summary>
        public const String oName = "GarviViaDevice";
        public static Guid oID = new Guid("{8b944c09-d3ab-4155-a929-596994f6c0aa}");

        /// <summary>
        /// Слагаемые для шаблона PolyglotDevice
        /// </summary>
        public static class PolyglotDevice
        {
            public const String cName = "PolyglotDevice";
            public static Guid cID = new Guid("{5a83f580-f9ef-4894-8469-97e0e0aaba3c}");
            /// <summary>
            /// ApplicationVersion occurs here and in PolyglotSession with different GUIDs;
            /// LastIPAddress occurs here and in PolyglotOwner, also with different GUIDs.
            /// </summary>
            public static CAttributeTemplateConst aApplicationVersion = new CAttributeTemplateConst("{56b00084-1d42-40c0-b73c-258231854044}", "ApplicationVersion");
            public static CAttributeTemplateConst aLastActivityDate = new CAttributeTemplateConst("{84856a2c-4687-4aa2-bf40-2e9f5e7f46d2}", "LastActivityDate");
            public static CAttributeTemplateConst aDeviceID = new CAttributeTemplateConst("{cddffa8e-3397-4966-a65d-39f14dd5697e}", "DeviceID");
            public static CAttributeTemplateConst aLastIPAddress = new CAttributeTemplateConst("{77767616-a576-4945-9efb-52357d6a6cbe}", "LastIPAddress");
            public static CAttributeTemplateConst aSystemLanguage = new CAttributeTemplateConst("{3f16c4a2-9e9d-4921-ac99-8d938156cc5e}", "SystemLanguage");
            public static CAttributeTemplateConst aDeviceType = new CAttributeTemplateConst("{e3d10527-09e2-403b-a3fe-bac26490ddd0}", "DeviceType");
            public static CAttributeTemplateConst aScreenDiagonalInches = new CAttributeTemplateConst("{09234174-767d-4bb6-926f-c092a464b0fb}", "ScreenDiagonalInches");
            /// <summary>
            /// The attribute named "DeviceUniqueKey" sits beside a separate DeviceID attribute with
            /// its own GUID; this file keeps them as distinct attributes.
            /// </summary>
            public static CAttributeTemplateConst aDeviceUniqueKey = new CAttributeTemplateConst("{d0fe2242-c374-49d5-8711-c54210dddc79}", "DeviceUniqueKey");
            public static CAttributeTemplateConst aDeviceInfoXML = new CAttributeTemplateConst("{30121c6d-3635-44ba-b846-e9efa3f6412c}", "DeviceInfoXML");
        }
    }

    /// <summary>
    /// Слагаемые для объекта GarviViaSession
    /// </summary>
    public static class CGarviViaSessionConst
    {
        /// <summary>
        /// With seventeen attributes, PolyglotSession is the largest template in the file.
        /// </summary>
        public const String oName = "GarviViaSession";
        public static Guid oID = new Guid("{487de9c1-9de6-4c82-8c6f-418b81ee070d}");

        /// <summary>
        /// Слагаемые для шаблона PolyglotSession
        /// </summary>
        public static class PolyglotSession
        {
            public const String cName = "PolyglotSession";
            public static Guid cID = new Guid("{7b1b7ec5-e5a1-45d6-adeb-93a52245ad49}");
            /// <summary>
            /// The Max* attributes in this template are declared in no particular order; adding or
            /// reordering fields changes nothing for callers that reference them by field name.
            /// </summary>
            public static CAttributeTemplateConst aMaxRoamingFileSaveDuration = new CAttributeTemplateConst("{6bbedfaa-5a2f-441c-82e1-00beffdcc558}", "MaxRoamingFileSaveDuration");
            public static CAttributeTemplateConst aMaxInstalledFileLoadDuration = new CAttributeTemplateConst("{11cddd63-c029-4500-94b9-066691697f62}", "MaxInstalledFileLoadDuration");
            public static CAttributeTemplateConst aApplicationVersion = new CAttributeTemplateConst("{7ffa5a22-c4de-453e-a446-27f529e2f2fe}", "ApplicationVersion");
            public static CAttributeTemplateConst aMaxLocalFileSize = new CAttributeTemplateConst("{e1aee464-72b3-4c85-bb34-2ea355bf7154}", "MaxLocalFileSize");
            public static CAttributeTemplateConst aSessionDuration = new CAttributeTemplateConst("{5317b7c9-d0da-45de-bd9b-52379854ddb0}", "SessionDuration");
            public static CAttributeTemplateConst aLastUpdateDate = new CAttributeTemplateConst("{05a5c7fc-91e0-49f2-a5ae-708998710a12}", "LastUpdateDate");
            public static CAttributeTemplateConst aServerLastUpdateDate = new CAttributeTemplateConst("{a79795c5-4201-4948-bdf7-77d8e377446b}", "ServerLastUpdateDate");
            public static CAttributeTemplateConst aStartDate = new CAttributeTemplateConst("{ac31ae42-ee2d-4128-9e9e-89fe902ecfb9}", "StartDate");
            public static CAttributeTemplateConst aMaxLocalFileLoadDuration = new CAttributeTemplateConst("{32057517-df8e-4c48-9c0c-982f669c35bd}", "MaxLocalFileLoadDuration");
            /// <summary>
            /// Within this template DeviceID is one of seventeen attributes; its GUID differs from
            /// the DeviceID of every other template here.
            /// </summary>
            public static CAttributeTemplateConst aDeviceID = new CAttributeTemplateConst("{0dd3540f-f419-47b0-8157-9ef64cb9cf72}", "DeviceID");
            public static CAttributeTemplateConst aNavigationCount = new CAttributeTemplateConst("{e8af3f00-add9-4ecf-911b-a5ff9ac764e8}", "NavigationCount");
            public static CAttributeTemplateConst aMaxLocalFileSaveDuration = new CAttributeTemplateConst("{ec289c8e-33a0-488a-bb1d-aa4b3f895173}", "MaxLocalFileSaveDuration");
            public static CAttributeTemplateConst aMaxNavigationDuration = new CAttributeTemplateConst("{f96c323f-778d-4b67-a702-af6bf540a3b8}", "MaxNavigationDuration");
            public static CAttributeTemplateConst aMaxRoamingFileLoadDuration = new CAttributeTemplateConst("{5fb0dab7-bdbd-41ba-89de-b082ba167ff7}", "MaxRoamingFileLoadDuration");
            public static CAttributeTemplateConst aSessionActiveDuration = new CAttributeTemplateConst("{f49edc1c-4d95-4107-8824-c66e7b530958}", "SessionActiveDuration");
            /// <summary>
            /// The attribute named "IPAddress" here corresponds by name to neither LastIPAddress
            /// attribute; each of the three has its own GUID.
            /// </summary>
            public static CAttributeTemplateConst aIPAddress = new CAttributeTemplateConst("{be44a921-9a99-4b4e-95a7-df5234fd6b93}", "IPAddress");
            public static CAttributeTemplateConst aMaxRoamingFileSize = new CAttributeTemplateConst("{74c01864-8c13-492e-9b3b-f6b11647a1ea}", "MaxRoamingFileSize");
        }
    }

    /// <summary>
    /// Слагаемые для объекта GarviViaOwner
    /// </summary>
    public static class CGarviViaOwnerConst
    {
        /// <summary>
        /// GarviViaOwner holds two templates: a Device template that shares its cName with the one
        /// in GarviViaSyncDevices, and PolyglotOwner.
        /// </summary>
        public const String oName = "GarviViaOwner";
        public static Guid oID = new Guid("{6192cb4e-eee1-4152-bbd3-d5c04db0a8e9}");

        /// <summary>
        /// Слагаемые для шаблона Device
        /// </summary>
        public static class Device
        {
            public const String cName = "Device";
            /// <summary>
            /// This cID differs from the Device template's cID under GarviViaSyncDevices, so code
            /// that resolves "Device" must also know the owning object.
            /// </summary>
            public static Guid cID = new Guid("{29c01b92-4658-4dcd-9dfa-0fa8b97816de}");
            /// <summary>
            /// The DeviceID attribute of this template has its own GUID, distinct from the DeviceID
            /// in the other Device template.
            /// </summary>
            public static CAttributeTemplateConst aDeviceID = new CAttributeTemplateConst("{8f3b512a-5bec-4f2d-82c6-358b0115d7da}", "DeviceID");
        }

        /// <summary>
        /// Слагаемые для шаблона PolyglotOwner
        /// </summary>
        public static class PolyglotOwner
        {
            /// <summary>
            /// PolyglotOwner declares ten attributes.
            /// </summary>
            public const String cName = "PolyglotOwner";
            public static Guid cID = new Guid("{82c4424e-8aee-4aa0-9a56-8030cdf366fd}");
            public static CAttributeTemplateConst aLastApplicationVersion = new CAttributeTemplateConst("{238ca770-7032-494a-ab73-125f519bdec6}", "LastApplicationVersion");
            public static CAttributeTemplateConst aPromoted = new CAttributeTemplateConst("{1a180594-cacf-4ee8-a786-5562afd372a1}", "Promoted");
            public static CAttributeTemplateConst aLicenseInfoXML = new CAttributeTemplateConst("{bf3a2ee5-7341-4689-a678-55bfa52967d1}", "LicenseInfoXML");
            public static CAttributeTemplateConst aDevicesCount = new CAttributeTemplateConst("{d16fc311-af47-4074-a726-5f56c24cc66d}", "DevicesCount");
            public static CAttributeTemplateConst aLastActiveDate = new CAttributeTemplateConst("{d02cd0d4-d7e8-407c-9e46-619159f4a4d4}", "LastActiveDate");
            public static CAttributeTemplateConst aLastIPAddress = new CAttributeTemplateConst("{44a088f6-db7f-4739-9b87-6a38c99d7716}", "LastIPAddress");
            public static CAttributeTemplateConst aInstallDate = new CAttributeTemplateConst("{3a1229ec-7c7c-497d-9d32-b089299e6119}", "InstallDate");
            /// <summary>
            /// This attribute's name is "PromoCodeID"; this file defines only its identifier, and
            /// no field here links it to the GarviViaPromoCode object.
            /// </summary>
            public static CAttributeTemplateConst aPromoCodeID = new CAttributeTemplateConst("{0fe2f96d-db6a-42d6-800a-cbcab4e8a981}", "PromoCodeID");
            public static CAttributeTemplateConst aPurchaseDate = new CAttributeTemplateConst("{77218b69-cdb6-450e-bd20-cf49db408792}", "PurchaseDate");
            /// <summary>
            /// The attribute is named "ApplicationWorkMode"; the enumeration ID declared at the top
            /// of the file is not referenced by this field.
            /// </summary>
            public static CAttributeTemplateConst aApplicationWorkMode = new CAttributeTemplateConst("{7bbf4d99-6d03-493d-b162-cfbf7a2b77a8}", "ApplicationWorkMode");
        }
    }

    /// <summary>
    /// Слагаемые для объекта GarviViaFileTransferLogicParams
    /// </summary>
    public static class CGarviViaFileTransferLogicParamsConst
    {
        /// <summary>
        /// This object's Params template holds only OwnerID and DeviceID, fewer than the other two
        /// Params templates.
        /// </summary>
        public const String oName = "GarviViaFileTransferLogicParams";
        public static Guid oID = new Guid("{0dd4b668-4a3a-4f7a-96a4-f51e0400abde}");

        /// <summary>
        /// Слагаемые для шаблона Params
        /// </summary>
        public static class Params
        {
            /// <summary>
            /// The third "Params" cName in the file; only cID and the owning class separate it from
            /// the other two.
            /// </summary>
            public const String cName = "Params";
            public static Guid cID = new Guid("{1a7f7428-8ab2-49f9-942e-c7fe697437b5}");
            public static CAttributeTemplateConst aOwnerID = new CAttributeTemplateConst("{a05a2a6d-d940-498c-bab1-3b1ee544ec66}", "OwnerID");
            public static CAttributeTemplateConst aDeviceID = new CAttributeTemplateConst("{5cf1fa87-c083-4fa1-bcb4-5c35401f80fb}", "DeviceID");
        }
    }

    /// <summary>
    /// Слагаемые для объекта GarviViaDeviceTransferLogicParams
    /// </summary>
    public static class CGarviViaDeviceTransferLogicParamsConst
    {
        /// <summary>
        /// The last object; its Params template has DateFrom, OwnerID and DateTo but no DeviceID,
        /// unlike the GarviViaSessionTransferLogicParams one.
        /// </summary>
        public const String oName = "GarviViaDeviceTransferLogicParams";
        public static Guid oID = new Guid("{9f12d630-a2e0-45a2-94fa-6d61e8ad2cba}");

        /// <summary>
        /// Слагаемые для шаблона Params
        /// </summary>
        public static class Params
        {
            /// <summary>
            /// Same name as the other two Params templates, different cID.
            /// </summary>
            public const String cName = "Params";
            public static Guid cID = new Guid("{99994080-6126-47d3-86d3-92f270b58d15}");
            /// <summary>
            /// DateFrom and DateTo here have GUIDs distinct from the same-named attributes in
            /// GarviViaSessionTransferLogicParams.Params.
            /// </summary>
            public static CAttributeTemplateConst aDateFrom = new CAttributeTemplateConst("{1c1461ca-6e5a-4a73-9766-177b028d95ef}", "DateFrom");
            public static CAttributeTemplateConst aOwnerID = new CAttributeTemplateConst("{b0d77334-a37f-4cdc-9d60-53ee7a316534}", "OwnerID");
            public static CAttributeTemplateConst aDateTo = new CAttributeTemplateConst("{e80a4963-3156-4605-b5cb-90cee2c422ca}", "DateTo");
        }
    }
}
