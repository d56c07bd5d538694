/*
 * Defines the serializable records that hold one user's progress. An SUser owns lessons and exams,
 * each keyed by Guid. A lesson holds rounds whose parts collect answers, plus its own dictionary
 * answers and per-word statistics, and an exam nests exam lessons and their parts the same way.
 * Every class is a DataContract with IsReference set, so DataContractSerializer writes a shared
 * object once and refers to it by id afterwards. Constructors create the collections and
 * statistics, but that serializer does not run constructors, so a member absent from the stored
 * data stays null after reading.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarviViaLogicDecl1
{
    #region Statistics
    /// <summary>
    /// Running totals reused at every level: user exams, exam lessons, rounds, parts and both
    /// lesson tallies. On a new instance all three counters are zero and Duration is TimeSpan.Zero.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SStatistics
    {
        [DataMember]
        public Int64 TasksCount;
        [DataMember]
        public Int64 WordErrorsCount;
        [DataMember]
        public Int64 GrammaticErrorsCount;
        [DataMember]
        public TimeSpan Duration;
    }

    /// <summary>
    /// Per-word record stored in SUserLesson.WordStatistics, which is keyed by Guid.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SWordStatistics
    {
        [DataMember]
        public Guid WordFormID;
        [DataMember]
        public Int64 EvveVosInARowCount;
    }
    #endregion

    [DataContract(IsReference = true)]
    public class SUserExamLessonPart
    {
        [DataMember]
        public Guid LessonPartID;

        [DataMember]
        public SStatistics Statistics;
        /// <summary>
        /// Carries no DataMember attribute, so it is never written out, and a deserialized part has
        /// null here because the constructor is skipped.
        /// </summary>
        public List<SUserAnswer> Answers;

        /// <summary>
        /// Starts with an empty list and zeroed statistics so callers can add answers and bump
        /// counters without null checks.
        /// </summary>
        public SUserExamLessonPart()
        {
            Answers = new List<SUserAnswer>();
            Statistics = new SStatistics();
        }
    }

    [DataContract(IsReference = true)]
    public class SUserLessonRound
    {
        [DataMember]
        public Guid RoundID;

        [DataMember]
        public Int64 Position;
        [DataMember]
        public Int64 CurrentRate;
        [DataMember]
        public DateTime BeginDate;
        /// <summary>
        /// Nullable, so a round can be saved before an end date is set.
        /// </summary>
        [DataMember]
        public DateTime? EndDate;

        [DataMember]
        public SStatistics Statistics;
        /// <summary>
        /// Indexing this dictionary with a key it lacks throws KeyNotFoundException, so check with
        /// TryGetValue or ContainsKey first.
        /// </summary>
        [DataMember]
        public Dictionary<Guid, SUserLessonPart> LessonParts;

        public SUserLessonRound()
        {
            LessonParts = new Dictionary<Guid, SUserLessonPart>();
            Statistics = new SStatistics();
        }
    }


    [DataContract(IsReference = true)]
    public class SUserLessonPart
    {
        [DataMember]
        public Guid LessonPartID;

        [DataMember]
        public SStatistics Statistics;
        /// <summary>
        /// Like the exam part's list, this is not a data member and is lost on a save-and-load
        /// round trip.
        /// </summary>
        public List<SUserAnswer> Answers;
        public SUserLessonPart()
        {
            Answers = new List<SUserAnswer>();
            Statistics = new SStatistics();
        }
    }

    [DataContract(IsReference = true)]
    public class SUser
    {
        [DataMember]
        public Guid ID;
        [DataMember]
        public String Name;
        [DataMember]
        public Boolean AutoGoToNextTask;
        [DataMember]
        public Boolean SayAnswer;
        [DataMember]
        public Dictionary<Guid, SUserLesson> Lessons;
        [DataMember]
        public Dictionary<Guid, SUserExam> Exams;

        /// <summary>
        /// Only the two dictionaries are created; Name stays null and both flags stay false until
        /// set.
        /// </summary>
        public SUser()
        {
            Lessons = new Dictionary<Guid, SUserLesson>();
            Exams = new Dictionary<Guid, SUserExam>();
        }
    }

    [DataContract(IsReference = true)]
    public class SUserExam
    {
        [DataMember]
        public Guid ID;

        [DataMember]
        public DateTime BeginDate;
        [DataMember]
        public DateTime? EndDate;
        [DataMember]
        public SStatistics Statistics;

        [DataMember]
        public Dictionary<Guid, SUserExamLesson> ExamLessons;
        /// <summary>
        /// EndDate stays null and BeginDate stays DateTime.MinValue until assigned.
        /// </summary>
        public SUserExam()
        {
            ExamLessons = new Dictionary<Guid, SUserExamLesson>();
            Statistics = new SStatistics();
        }
    }

    [DataContract(IsReference = true)]
    public class SUserExamLesson
    {
        [DataMember]
        public Guid LessonID;
        [DataMember]
        public SStatistics Statistics;

        [DataMember]
        public Dictionary<Guid, SUserExamLessonPart> LessonParts;
        public SUserExamLesson()
        {
            LessonParts = new Dictionary<Guid, SUserExamLessonPart>();
            Statistics = new SStatistics();
        }
    }

    [DataContract(IsReference = true)]
    public class SUserAnswerElement
    {
        [DataMember]
        public Int64 Position;
        [DataMember]
        public Guid WordFormID;
    }

    [DataContract(IsReference = true)]
    public class SUserAnswerTaskElement
    {
        [DataMember]
        public Guid TaskElementID;
        [DataMember]
        public Guid WordFormID;
    }

    /// <summary>
    /// Unlike the part classes' Answers lists, both collections here are data members, so they are
    /// saved with the answer.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SUserAnswer
    {
        [DataMember]
        public Guid TaskID;

        // время начала and время ответа
        [DataMember]
        public DateTime BeginDate;
        [DataMember]
        public DateTime? EndDate;

        [DataMember]
        public Guid LessonPartID;

        [DataMember]
        public Boolean WordError;       // неверный ответ
        [DataMember]
        public Boolean GrammaticError;  // сделал ошибку

        [DataMember]
        public Dictionary<Guid, SUserAnswerTaskElement> TaskElements;
        [DataMember]
        public List<SUserAnswerElement> AnswerElements;
        public SUserAnswer()
        {
            TaskElements = new Dictionary<Guid, SUserAnswerTaskElement>();
            AnswerElements = new List<SUserAnswerElement>();
        }
    }

    [DataContract(IsReference = true)]
    public class SUserLesson
    {
        [DataMember]
        public Guid LessonID;

        [DataMember]
        public Boolean ConspectRead;

        [DataMember]
        public Dictionary<Guid, SWordStatistics> WordStatistics;

        [DataMember]
        public List<SUserAnswer> DictionaryAnswers;
        /// <summary>
        /// Nullable, so it has three states (null, true or false) and starts as null.
        /// </summary>
        [DataMember]
        public Boolean? DictionaryFinish;
        [DataMember]
        public SStatistics DictionaryStatistics;

        // статистика урока
        [DataMember]
        public SStatistics LessonStatistics;

        [DataMember]
        public Dictionary<Guid, SUserLessonRound> LessonRounds;
        /// <summary>
        /// Creates all five reference members. LessonID, ConspectRead and DictionaryFinish keep
        /// their defaults: Guid.Empty, false and null.
        /// </summary>
        public SUserLesson()
        {
            DictionaryAnswers = new List<SUserAnswer>();
            WordStatistics = new Dictionary<Guid, SWordStatistics>();
            LessonRounds = new Dictionary<Guid, SUserLessonRound>();
            LessonStatistics = new SStatistics();
            DictionaryStatistics = new SStatistics();
        }
    }
}
