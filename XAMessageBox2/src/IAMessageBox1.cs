/*
 * Declares the abstract skin manager, which hands out one skin per message box part, with each
 * button skin made from its own SSkinButtonSettings. It also holds the settings types these share,
 * and SButtonInfo ties a button's message box settings, skin settings and created skin together.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;

namespace XAMessageBox2
{
    public abstract class ASkinManager : ABaseSkinManager
    {
        public abstract ABackgroundSkin BackgroundSkinGet();
        public abstract AContainerSkin ContainerSkinGet();
        public abstract ACaptionSkin CaptionSkinGet();
        public abstract AMessageSkin MesageSkinGet();
        public abstract AButtonSkin ButtonSkinGet(SSkinButtonSettings iButtonSettings);
        public abstract void SettingsApply(SSkinManagerSettings iSettings);

        public abstract SOffsets OffsetsGet();

    }

    public class SSkinManagerSettings
    {
        public MessageBoxTypesEnum MessageBoxType;
        public List<SSkinButtonSettings> Buttons;

        public SSkinManagerSettings()
        {
            // The list starts empty so buttons can be added without a null check.
            Buttons = new List<SSkinButtonSettings>();
        }
    }

    public class SSkinButtonSettings
    {
        public MessageBoxButtonsEnum Type;
        public string Caption;
        public bool IsDefault;
        public bool IsCancel;
    }

    internal class SButtonInfo
    {
        public SMessageBoxButtonSettings ButtonSettings;
        public SSkinButtonSettings ButtonSkinSettings;
        public AButtonSkin ButtonSkin;
    }
}
