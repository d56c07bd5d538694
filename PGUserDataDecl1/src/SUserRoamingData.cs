/*
 * Holds everything about one user that travels between devices: sign-ins, answer settings, lesson,
 * exam and session progress, messages, purchases, content data, linked users, ratings and system
 * message shows. It also holds the file version, app version, user, device and dates. The eighteen
 * members with Orders 100 to 117 are written after all the unordered ones, in that order. The
 * constructor creates most of the collections, but Lessons, Exams and Dictionaries are not created
 * and start null.
 */
using System;
using System.Collections.Generic;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SUserRoamingData
    {
        [DataMember(Order = 100)]
        public Boolean LastApplicationVersionDoNotAskMe;

        [DataMember(Order = 101)]
        public SVersion LastApplicationVersionAskMe;

        [DataMember(Order = 102)]
        public Boolean? WriteReviewDoNotAskMe;

        [DataMember(Order = 103)]
        public DateTime? WriteReviewMessageLastShowDate;

        [DataMember(Order = 104)]
        public TimeSpan? GameTime;

        [DataMember(Order = 105)]
        public Guid? LastWorkLessonID;

        [DataMember(Order = 106)]
        public Boolean? LastWorkExam;

        [DataMember(Order = 107)]
        public Dictionary<SGuid, SUserNewDictionary> Dictionaries;

        [DataMember(Order = 108)]
        public Boolean? UseContraction;

        [DataMember(Order = 109)]
        public Boolean? HapticFeedback;

        [DataMember(Order = 110)]
        public SUserLessonStatisticsAggregation ExamStatistics;

        [DataMember(Order = 111)]
        public Dictionary<string, SUserContentLessonsData> ContentLessons;

        [DataMember(Order = 112)]
        public string LastWorkContentShortID;

        [DataMember(Order = 113)]
        public List<SLinkedUser> LinkedUserIDs;

        [DataMember(Order = 114)]
        public List<SLinkedUser> LinkUserToIDs;

        [DataMember(Order = 115)]
        public Dictionary<string, SUserContentDictionaryData> ContentDictionary;

        [DataMember(Order = 116)]
        public List<SUserRating> Ratings;

        [DataMember(Order = 117)]
        public List<SUserSystemMessageShow> SystemMessageShows;

        [DataMember]
        public Int64 FileVersion;

        [DataMember]
        public SVersion Version;

        [DataMember]
        public Guid UserID;

        [DataMember]
        public Guid DeviceID;

        [DataMember]
        public HashSet<SGuid> Polyglot1DeviceIDs;

        /// <summary>
        /// This is nullable, so null stays distinct from None (0).
        /// </summary>
        [DataMember]
        public Polyglot1ApplicationWorkModesEnum? Polyglot1ApplicationWorkMode;

        [DataMember]
        public DateTime LastEditDate;

        [DataMember]
        public DateTime CreateDate;

        [DataMember]
        public List<SAuthentication> Authentications;

        /// <summary>
        /// SAuthentication has IsReference, so if this is the same object as an item of
        /// Authentications, the serializer writes it once and both still share one object after
        /// reading.
        /// </summary>
        [DataMember]
        public SAuthentication LastAuthentication;

        [DataMember]
        public Boolean AutoGoToNextTask;

        [DataMember]
        public SayAnswerModesEnum SayAnswerMode;

        [DataMember]
        public Boolean SayAnswerTwice;

        /// <summary>
        /// Here lessons and exams are keyed only by SGuid, while SUser also keeps Guid-keyed forms.
        /// </summary>
        [DataMember]
        public Dictionary<SGuid, SUserLesson> Lessons;

        [DataMember]
        public Dictionary<SGuid, SUserExam> Exams;

        [DataMember]
        public Dictionary<SGuid, SUserSession> Sessions;

        [DataMember]
        public Dictionary<SGuid, SUserMessage> Messages;

        [DataMember]
        public Dictionary<SGuid, SUserPurchase> Purchases;

        /// <summary>
        /// A deserializer that skips this constructor leaves any collection missing from the data
        /// null, so these need a null check too.
        /// </summary>
        public SUserRoamingData()
        {
            Polyglot1DeviceIDs = new HashSet<SGuid>();
            Authentications = new List<SAuthentication>();
            Sessions = new Dictionary<SGuid, SUserSession>();
            Messages = new Dictionary<SGuid, SUserMessage>();
            Purchases = new Dictionary<SGuid, SUserPurchase>();
            ContentLessons = new Dictionary<string, SUserContentLessonsData>();
            LinkedUserIDs = new List<SLinkedUser>();
            LinkUserToIDs = new List<SLinkedUser>();
            ContentDictionary = new Dictionary<string, SUserContentDictionaryData>();
            Ratings = new List<SUserRating>();
            SystemMessageShows = new List<SUserSystemMessageShow>();
        }
    }
}
