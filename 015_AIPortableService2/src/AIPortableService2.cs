using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AIPortableService2
{
    /// <summary>
    /// EnumMember values are written by name, so renaming a member breaks exchange with existing
    /// data; None comes first so it is the zero default.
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
    }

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
    }

    public class SMessageBoxParameter
    {
        public int Position;
        public object Value;
    }

    [DataContract(IsReference = true)]
    public class SMessageBoxButtonSettings
    {
        [DataMember]
        public MessageBoxButtonsEnum ButtonType = MessageBoxButtonsEnum.None;

        [DataMember]
        public int Position = 0;
    }

    /// <summary>
    /// IsReference keeps object identity through serialization, so DefaultButton and CancelButton
    /// can point at entries of Buttons and still be those same instances after a round trip rather
    /// than separate copies.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SMessageBoxSettings
    {
        [DataMember]
        public SDynamicReference SkinManager;

        [DataMember]
        public MessageBoxTypesEnum MessageBoxType = MessageBoxTypesEnum.None;
        
        [DataMember]
        public string Caption = null;
        
        [DataMember]
        public string Message;
        
        [DataMember]
        public List<SMessageBoxButtonSettings> Buttons = new List<SMessageBoxButtonSettings>();
        
        /// <summary>
        /// Null means no default button is set; when set, it is expected to be one of the objects
        /// in Buttons.
        /// </summary>
        [DataMember]
        public SMessageBoxButtonSettings DefaultButton = null;
        
        [DataMember]
        public SMessageBoxButtonSettings CancelButton = null;

        /// <summary>
        /// Null by default, unlike Buttons, so readers must check for null before iterating.
        /// </summary>
        [DataMember]
        public List<SMessageBoxParameter> Parameters = null;
    }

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
    }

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
    }
}
