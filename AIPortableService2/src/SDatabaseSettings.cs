using System;
using System.Runtime.Serialization;


using GalroRio;


namespace AIPortableService2
{
	/// <summary>Класс описывающий параметры подключения к СУБД и прочие необходимыепараметры</summary>
	[DataContract(IsReference = true)]
	public class SDatabaseSettings
	{
		/// <summary>Имя атрибута содержащего имя сервера СУБД</summary>
		public const string ATTRIBUTE_SERVER			= "ServerName";

		/// <summary>Имя атрибута содержащего имя базы данных</summary>
		public const string ATTRIBUTE_DATABASE			= "DatabaseName";

		/// <summary>Имя атрибута содержащего размер TCP-пакета</summary>
		public const string ATTRIBUTE_TCPPACKAGESIZE		= "TCPPackageSize";

		/// <summary>Имя атрибута содержащего имя библиотеки сети</summary>
		public const string ATTRIBUTE_NETWORKLIBRARY		= "NetworkLibrary";

		/// <summary>Имя атрибута содержащего номер порта сервера СУБД</summary>
		public const string ATTRIBUTE_PORTNUMBER		= "PortNumber";

		/// <summary>Имя атрибута содержащего версию системы типизации</summary>
		public const string ATTRIBUTE_TYPESYSTEMVERSION	= "TypeSystemVersion";

		/// <summary>Имя атрибута содержащего логин пользователя СУБД</summary>
		public const string ATTRIBUTE_USERNAME			= "UserName";

		/// <summary>Имя атрибута содержащего пароль пользователя СУБД</summary>
		public const string ATTRIBUTE_PASSWORD			= "Password";

		/// <summary>Имя атрибута содержащего двоичный признак отсутствия необходимости ручной авторизации</summary>
		public const string ATTRIBUTE_INTEGRATEDAUTHENTICATION	= "IntegratedAuthentication";

		/// <summary>Имя атрибута содержащего время установления соединения с сервером</summary>
		public const string ATTRIBUTE_CONNECTION_TIMEOUT		= "ConnectionTimeout";

		/// <summary>Имя атрибута содержащего максимальное для выполнения запросов</summary>
		public const string ATTRIBUTE_COMMAND_TIMEOUT		= "CommandTimeout";


		/// <summary>Имя сервера СУБД</summary>
		[DataMember]
		public string ServerName;

		/// <summary>Имя базы данных СУБД</summary>
		[DataMember]
		public string DatabaseName;

		/// <summary>Размер TCP-пакета</summary>
		[DataMember]
		public int TCPPackageSize;

		/// <summary>Имя библиотеки сети</summary>
		[DataMember]
		public string NetworkLibrary;

		/// <summary>Имя порта сервера СУБД</summary>
		[DataMember]
		public int PortNumber;

		/// <summary>Версия системы типизации</summary>
		[DataMember]
		public string TypeSystemVersion;

		/// <summary>Имя пользователя СУБД</summary>
		[DataMember]
		public string UserName;

		/// <summary>Пароль пользователя СУБД</summary>
		[DataMember]
		public string Password;

		/// <summary>Двоичный признак отсутствия необходимости ручной авторизации</summary>
		[DataMember]
		public bool IntegratedAuthentication;

		/// <summary>Время установления соединения с сервером</summary>
		[DataMember]
		public TimeSpan ConnectionTimeout;

		/// <summary>Максимальное время выполнения запросов</summary>
		[DataMember]
		public TimeSpan CommandTimeout;
	}
}
