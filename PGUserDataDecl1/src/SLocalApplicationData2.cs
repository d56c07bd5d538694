/*
 * Serializable per-device application state holding application, device, current and default user
 * IDs, file version, edit time, version records, store products and product lists, special offers,
 * two kinds of notifications with their show records, ratings, and two string-to-Guid maps. Simple
 * and special-offer notifications both use SNotificationShow for their show lists. With
 * IsReference set, DataContractSerializer writes an object reached twice once and refers back to
 * it.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using AIPortableService2;

namespace PGUserDataDecl1
{
	/// <summary>
	/// Контейнер пользовательских данных
	/// </summary>
	[DataContract(IsReference = true)]
	public class SLocalApplicationData2
	{
		/// <summary>
		/// Версия программы последнего запуска
		/// </summary>
		[DataMember(Order = 100)]
		public SVersion LastApplicationVersion;
		[DataMember(Order = 101)]
		public List<SStoreProduct> StoreProducts;
		[DataMember(Order = 102)]
		public List<SStoreProductsList> StoreProductsLists;
		/// <summary>
		/// Nullable, so an unset offset stays distinct from a zero TimeSpan.
		/// </summary>
		[DataMember(Order = 103)]
		public TimeSpan? ServerDateMinusClientDate;
		[DataMember(Order = 104)]
		public SVersion OldestApplicationVersion;
		[DataMember(Order = 105)]
		public List<SVersion> CriticalApplicationVersions;
		[DataMember(Order = 106)]
		public List<SSpecialOffer> SpecialOffers;
		[DataMember(Order = 107)]
		public List<SSimpleNotification> SimpleNotifications;
		[DataMember(Order = 108)]
		public List<SNotificationShow> SimpleNotificationShows;
		[DataMember(Order = 109)]
		public List<SSpecialOfferNotification> SpecialOfferNotifications;
		[DataMember(Order = 110)]
		public List<SNotificationShow> SpecialOfferNotificationShows;
		[DataMember(Order = 111)]
		public DateTime? InstallDate;
		[DataMember(Order = 112)]
		public List<SRating> Ratings;
		/// <summary>
		/// Unordered members come first, alphabetically (ApplicationID, Authentications,
		/// CurrentUserID, DefaultUserID, DeviceID, FileVersion, LastEditDate, ServerFiles,
		/// Version), then LastApplicationVersion at Order 100 through Ratings at 112.
		/// </summary>
		[DataMember()]
		public System.Guid ApplicationID;
		[DataMember()]
		public System.Guid DeviceID;
		[DataMember()]
		public System.Guid CurrentUserID;
		/// <summary>
		/// Nullable, unlike CurrentUserID, so no default user can be recorded.
		/// </summary>
		[DataMember()]
		public System.Guid? DefaultUserID;
		[DataMember()]
		public long FileVersion;
		[DataMember()]
		public DateTime LastEditDate;
		[DataMember()]
		public SVersion Version;
		[DataMember()]
		public Dictionary<string, System.Guid> ServerFiles;
		[DataMember()]
		public Dictionary<string, System.Guid> Authentications;

		/// <summary>
		/// Every list and dictionary is created here; the SVersion fields and nullable values keep
		/// their defaults.
		/// </summary>
		public SLocalApplicationData2()
		{
			this.StoreProducts = new List<SStoreProduct>();
			this.StoreProductsLists = new List<SStoreProductsList>();
			this.ServerFiles = new Dictionary<string, System.Guid>();
			this.Authentications = new Dictionary<string, System.Guid>();
			this.CriticalApplicationVersions = new List<SVersion>();
			this.SpecialOffers = new List<SSpecialOffer>();
			this.SimpleNotifications = new List<SSimpleNotification>();
			this.SimpleNotificationShows = new List<SNotificationShow>();
			this.SpecialOfferNotifications = new List<SSpecialOfferNotification>();
			this.SpecialOfferNotificationShows = new List<SNotificationShow>();
			this.Ratings = new List<SRating>();

		}
	}
}
