/*
 * Serializable per-content user progress: lessons, exams and dictionaries in three SGuid-keyed
 * maps, an exam statistics aggregation, and a nullable last-worked lesson ID and exam flag.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using AIPortableService2;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SUserContentLessonsData
	{
		[DataMember()]
		public string ContentShortID;
		[DataMember()]
		public System.Guid? LastWorkLessonID;
		[DataMember()]
		public bool? LastWorkExam;
		[DataMember()]
		public Dictionary<SGuid, SUserNewDictionary> Dictionaries;
		[DataMember()]
		public SUserLessonStatisticsAggregation ExamStatistics;
		[DataMember()]
		public Dictionary<SGuid, SUserLesson> Lessons;
		[DataMember()]
		public Dictionary<SGuid, SUserExam> Exams;

		/// <summary>
		/// Creates the three maps only; ExamStatistics stays null until assigned.
		/// </summary>
		public SUserContentLessonsData()
		{
			this.Lessons = new Dictionary<SGuid, SUserLesson>();
			this.Exams = new Dictionary<SGuid, SUserExam>();
			this.Dictionaries = new Dictionary<SGuid, SUserNewDictionary>();

		}
	}
}
