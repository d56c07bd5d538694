/*
 * Defines data-contract enums and settings classes that describe message boxes and buttons for
 * serialization. Each enum lists its serialized members first, marked with EnumMember, then plain
 * aliases that reuse those numeric values. Any alias therefore compares equal to its target, and a
 * switch cannot tell them apart. SMessageBoxButtonSettings pairs a button type with a position,
 * and SMessageBoxParameter pairs a position with an arbitrary value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AIPortableService2
{
    /// <summary>
    /// Implicit values run None 0, Info 1, Warning 2, Error 3; each alias below takes one of these,
    /// so MessageBoxTypesEnum.Question == MessageBoxTypesEnum.Info holds.
    /// </summary>
    [DataContract]
    public enum MessageBoxTypesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        Info,
        [EnumMember]
        Warning,
        [EnumMember]
        Error,
        // Names the parts use for the types above (the skin colours the box by type).
        Common = Info,
        Confirmation = Info,
        Default = Info,
        Information = Info,
        Information_OK = Info,
        Question = Info,
        Attention = Warning,
        YellowWarning = Warning,
        RedError = Error,
        TWORETRYBUTTONS = Error,
    }

    /// <summary>
    /// Values run None 0 through Premium 10 in declaration order; an alias such as YesNo equals OK
    /// (1), so a check for YesNo is also true for OK, Yes and every other alias of 1.
    /// </summary>
    [DataContract]
    public enum MessageBoxButtonsEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        OK,
        [EnumMember]
        Cancel,
        [EnumMember]
        Purchase,
        [EnumMember]
        Update,
        [EnumMember]
        DoNotAskMe,
        [EnumMember]
        WriteReview,
        [EnumMember]
        RememberLater,
        [EnumMember]
        Delete,
        [EnumMember]
        Lesson,
        [EnumMember]
        Premium,
        // Names the parts use for the buttons above (the message box captions the button by type,
        // the pages tell the pressed button by type).
        AdRemove = OK,
        Button1 = OK,
        Button3 = OK,
        Left = OK,
        LeftButton = OK,
        Ok = OK,
        OkCancel = OK,
        Yes = OK,
        YES = OK,
        YesNo = OK,
        Buy = Purchase,
        LessonBuy = Purchase,
        LessonBuyByInternalCurrency = Purchase,
        Other = Purchase,
        YesToAll = Purchase,
        NO = DoNotAskMe,
        Resource1 = DoNotAskMe,
    }

    /// <summary>
    /// Public fields with no initializers, so Position starts at 0 and Value at null.
    /// </summary>
    public class SMessageBoxParameter
    {
        public int Position;
        public object Value;
    }

    /// <summary>
    /// IsReference makes the serializer write a shared instance once and refer to it elsewhere
    /// instead of copying it. Deserialization skips field initializers, but an absent member still
    /// ends up None or 0 because both equal the type defaults.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SMessageBoxButtonSettings
    {
        [DataMember]
        public MessageBoxButtonsEnum ButtonType = MessageBoxButtonsEnum.None;

        [DataMember]
        public int Position = 0;
    }

    /// <summary>
    /// Values run None 0, Simple 1, Default 2, Cancel 3; PositiveButton equals Default and every
    /// other alias below equals Simple.
    /// </summary>
    [DataContract]
    public enum ButtonTypesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        Simple,
        [EnumMember]
        Default,
        [EnumMember]
        Cancel,
        // Names the parts use for the types above (SButtonSettings.ButtonType is only stored).
        CommandButton = Simple,
        FULL = Simple,
        Image = Simple,
        Multi = Simple,
        Normal = Simple,
        Secondary = Simple,
        Skinned = Simple,
        STANDARD = Simple,
        Tap = Simple,
        Text = Simple,
        TEXT = Simple,
        ToolBarButton = Simple,
        UserButton = Simple,
        PositiveButton = Default,
    }

    /// <summary>
    /// Implicit values run None 0 through Disabled 5; Checked, Enabled and NormalSelected continue
    /// at 6, 7 and 8 and stay distinct, while every alias below shares one of 1 to 5.
    /// </summary>
    [DataContract]
    public enum ButtonStatesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        Normal,
        [EnumMember]
        Hot,
        [EnumMember]
        Pressed,
        [EnumMember]
        HotPressed,
        [EnumMember]
        Disabled,
        // States that only some skins' switches tell apart from Normal (an alias would repeat a case label there).
        [EnumMember]
        Checked = 6,
        [EnumMember]
        Enabled = 7,
        [EnumMember]
        NormalSelected = 8,
        // Names the parts use for the states above.
        Active = Normal,
        BaseState = Normal,
        enabled = Normal,
        Idle = Normal,
        Leaving = Normal,
        NonActive = Normal,
        NORMAL = Normal,
        NORMAL_THEME = Normal,
        NormalNotSelected = Normal,
        Unpressed = Normal,
        Up = Normal,
        wfbsNormalState = Normal,
        Focused = Hot,
        FocusedBaseState = Hot,
        focussed = Hot,
        HOT = Hot,
        MouseOver = Hot,
        wfbsHotState = Hot,
        Disallowed = Pressed,
        MouseDown = Pressed,
        pressed = Pressed,
        PRESSED = Pressed,
        PressedSelected = Pressed,
        Pushed = Pressed,
        Selected = Pressed,
        wfbsPressedState = Pressed,
        FocusedPushed = HotPressed,
        Highlighted = HotPressed,
        HotAndPressed = HotPressed,
        MouseOverSelected = HotPressed,
        selected = HotPressed,
        wfbsHotPressedState = HotPressed,
        disabled = Disabled,
        DISABLED = Disabled,
        wfbsDisabledState = Disabled,
    }
}
