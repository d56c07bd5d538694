/*
 * Serializable web view settings; FontScaling turns on scale-factor calls to the page.
 */
using System;
using System.Runtime.Serialization;
using AIPortableApplicationService1;

namespace XAWebView1
{
	[DataContract(IsReference = true)]
	public class SWebViewSettings : AComponentSettings
	{
		[DataMember]
		public Boolean FontScaling;
	}
}
