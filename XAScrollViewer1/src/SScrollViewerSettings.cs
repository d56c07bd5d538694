/*
 * Serializable settings holding a dynamic reference to the skin manager.
 */
using AIPortableService2;
using System.Runtime.Serialization;

namespace XAScrollViewer1
{
	[DataContract(IsReference = true)]
	public class SScrollViewerSettings
	{
		[DataMember]
		public SDynamicReference SkinManager = null;
	}
}
