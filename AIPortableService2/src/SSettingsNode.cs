using System.Runtime.Serialization;

using System.Collections.Generic;


namespace AIPortableService2
{
	/// <summary>Узел описании структуры настроек приложения</summary>
	[DataContract]
	public class SSettingsNode
	{
		/// <summary>Имя узла</summary>
		[DataMember]
		public string Name;

		/// <summary>Список параметров узла</summary>
		[DataMember]
		public Dictionary<string, string> Params;

		/// <summary>Список дочерних узлов</summary>
		[DataMember]
		public Dictionary<string, List<SSettingsNode>> Children;

		/// <summary>Значение узла</summary>
		[DataMember]
		public string Value;


		/// <summary>Конструктор</summary>
		public SSettingsNode()
		{
			// Both collections are created here so readers never meet null after construction; a
			// DataContract deserializer skips constructors, leaving them null unless the data
			// supplies them.
			this.Params		= new Dictionary<string, string>();
			this.Children	= new Dictionary<string, List<SSettingsNode>>();
		}
	}
}
