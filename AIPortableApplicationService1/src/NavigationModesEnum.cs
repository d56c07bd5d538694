using System.Runtime.Serialization;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// How a page was reached (CApplicationService.OnNavigatedTo).
    /// </summary>
    [DataContract]
    public enum NavigationModesEnum
    {
        /// <summary>
        /// Not set.
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// Forward navigation to a new page.
        /// </summary>
        [EnumMember]
        Navigation = 1,
        /// <summary>
        /// Return to the previous page.
        /// </summary>
        [EnumMember]
        Back = 2,
        /// <summary>
        /// A page shown without a real navigation step.
        /// </summary>
        [EnumMember]
        Fake = 3,
        /// <summary>
        /// The name CApplicationService uses for Fake.
        /// </summary>
        Fictitious = Fake
    }
}
