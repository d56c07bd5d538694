/*
 * Picks the next task of a lesson from the user's answer history and builds a new, unsaved answer
 * record for it. It finds the latest answer, counts answers per task and per semantic-group tag
 * key, and narrows the lesson's tasks to those least practised both overall and in every semantic
 * group. Among those it prefers tasks that share no similar-task tag value with the latest task.
 * Outside an exam, a latest answer with a grammar or word error brings the same task back with the
 * same word forms; otherwise a candidate is drawn at random and each word-set element gets a
 * random word form. Tag keys are memoized in a caller-owned cache that persists across calls.
 */
using System;
using System.Collections.Generic;
using AIPortableService2;
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;

namespace PGQuestionPage1
{
    internal static class CCommon
    {
        #region methods

        public static void NewQuestionByTagsGet(
            Guid iDeviceID, Random iRandomGenerator, SLesson iLessonData,
            Dictionary<SGuid, SUserAnswerData> iAnswers, bool iIsExam,
            Dictionary<STask, Dictionary<SSemanticGroup, string>> iTagsKeyCache, out STask oTaskData, out SUserAnswerData oAnswerData)
        {
            STask ltmpTmpTaskData = null;
            SUserAnswerData ltmpAnswerData = null;

            #region All tasks

            // Indexes the lesson's tasks by ID; Dictionary.Add throws ArgumentException if two
            // tasks share an ID. Answers for tasks missing from this map are ignored below.
            Dictionary<SGuid, STask> ltmpAllTasks = new Dictionary<SGuid, STask>();

            foreach (STask ltmpTask in iLessonData.Tasks.Values)
            {
                ltmpAllTasks.Add(ltmpTask.ID, ltmpTask);
            }

            #endregion All tasks



            #region Last answer, last tagesk, filtered answers

            //Fill last answer end last tasks
            SUserAnswerData ltmpTopAnswer = null;
            STask ltmpTopTask = null;
            List<SUserAnswerData> ltmpFilteredAnswer = new List<SUserAnswerData>();

            foreach (SUserAnswerData ltmpAnswerItem in
                iAnswers.Values)
            {
                // Answers whose task is not in this lesson are skipped entirely, so they neither
                // count as practice nor become the latest answer.
                if (ltmpAllTasks.ContainsKey(new SGuid(ltmpAnswerItem.TaskID)))
                {
                    // In an exam every answer counts as practice; otherwise only answers with
                    // neither a grammar nor a word error do, so a wrong answer leaves its task as
                    // under-practised as before.
                    if (iIsExam || (!ltmpAnswerItem.GrammaticError
                        && !ltmpAnswerItem.WordError))
                        ltmpFilteredAnswer.Add(ltmpAnswerItem);

                    // The latest answer is taken from all lesson answers, erroneous ones included,
                    // comparing BeginDate in UTC; because the comparison is strict, the first
                    // answer seen keeps its place when two dates are equal.
                    if (null == ltmpTopAnswer
                        || ltmpAnswerItem.BeginDate.ToUniversalTime()
                            > ltmpTopAnswer.BeginDate.ToUniversalTime())
                        ltmpTopAnswer = ltmpAnswerItem;
                }
            }

            // The latest task stays null when there is no answer for this lesson, which turns off
            // both the similarity filter and the repeat-after-error path below.
            if (null != ltmpTopAnswer)
            {
                ltmpTopTask = ltmpAllTasks[new SGuid(ltmpTopAnswer.TaskID)];
            }

            #endregion Last answer, last tagesk, filtered answers



            #region semantic groups corellation

            // Per-task tally of the filtered answers, keyed by task ID. The second loop adds empty
            // tallies for tasks never answered, so they enter the minimum-count search with a
            // count of zero.
            Dictionary<SGuid, STaskAnswers> ltmpTasksAnswersCounts =
                new Dictionary<SGuid, STaskAnswers>();

            STaskAnswers ltptmpTaskAnswers;
            foreach (SUserAnswerData ltmpAnswerItem in
                ltmpFilteredAnswer)
            {
                if (!ltmpTasksAnswersCounts.TryGetValue(new SGuid(ltmpAnswerItem.TaskID), out ltptmpTaskAnswers))
                {
                    ltptmpTaskAnswers = new STaskAnswers();
                    ltptmpTaskAnswers.Task = ltmpAllTasks[new SGuid(ltmpAnswerItem.TaskID)];
                    ltmpTasksAnswersCounts.Add(ltptmpTaskAnswers.Task.ID, ltptmpTaskAnswers);
                }

                ltptmpTaskAnswers.Answers.Add(ltmpAnswerItem);
            }

            STaskAnswers ltTmpTaskAnswers;

            foreach (STask ltmpTask in ltmpAllTasks.Values)
            {
                if (!ltmpTasksAnswersCounts.TryGetValue(ltmpTask.ID, out ltTmpTaskAnswers))
                {
                    ltTmpTaskAnswers = new STaskAnswers();
                    ltTmpTaskAnswers.Task = ltmpTask;
                    ltmpTasksAnswersCounts.Add(ltTmpTaskAnswers.Task.ID, ltTmpTaskAnswers);
                }
            }


            // Within each semantic group, tasks are bucketed by the key TagsKeyGet builds from
            // that group's tag values, so tasks with equal values on all of the group's tags share
            // a bucket. Each task lands in exactly one bucket per group.
            Dictionary<SSemanticGroup, Dictionary<string, SSemanticGroupInfo>> ltmpCorellation =
                new Dictionary<SSemanticGroup, Dictionary<string, SSemanticGroupInfo>>();

            Dictionary<string, SSemanticGroupInfo> ltptmpSemanticGroupData;

            string ltmpSemanticKey;
            SSemanticGroupInfo ltptmpSemanticGroupKeyData;

            foreach (STask ltmpTaskData2 in ltmpAllTasks.Values)
            {
                foreach (SSemanticGroup ltmpSemanticGroups in iLessonData.SemanticGroups)
                {
                    if (!ltmpCorellation.TryGetValue(ltmpSemanticGroups, out ltptmpSemanticGroupData))
                    {
                        ltptmpSemanticGroupData = new Dictionary<string, SSemanticGroupInfo>();
                        ltmpCorellation.Add(ltmpSemanticGroups, ltptmpSemanticGroupData);
                    }

                    ltmpSemanticKey = TagsKeyGet(iTagsKeyCache, ltmpSemanticGroups, ltmpTaskData2);

                    if (!ltptmpSemanticGroupData.TryGetValue(ltmpSemanticKey, out ltptmpSemanticGroupKeyData))
                    {
                        ltptmpSemanticGroupKeyData = new SSemanticGroupInfo();
                        ltptmpSemanticGroupKeyData.SemanticKey = ltmpSemanticKey;
                        ltptmpSemanticGroupData.Add(ltptmpSemanticGroupKeyData.SemanticKey,
                            ltptmpSemanticGroupKeyData);
                    }

                    ltptmpSemanticGroupKeyData.Tasks.Add(ltmpTaskData2);
                }
            }


            STask ltmpFilteredTaskDate;
            Dictionary<string, SSemanticGroupInfo> ltmptmpSemanticGroupData;

            string ltTmpSemanticKey;
            SSemanticGroupInfo ltptmpSemanticGroupKeyInfo;
            // Each filtered answer is credited to its task's bucket in every semantic group, so a
            // bucket's count is the practice across all tasks sharing that tag combination. The
            // lookups find the group and key created above, since keys come from the same cache.
            foreach (SUserAnswerData ltmpAnswerData2 in ltmpFilteredAnswer)
            {
                ltmpFilteredTaskDate = ltmpAllTasks[new SGuid(ltmpAnswerData2.TaskID)];

                foreach (SSemanticGroup ltmpSemanticGroups in iLessonData.SemanticGroups)
                {
                    if (ltmpCorellation.TryGetValue(ltmpSemanticGroups, out ltmptmpSemanticGroupData))
                    {
                        ltTmpSemanticKey =
                            TagsKeyGet(iTagsKeyCache, ltmpSemanticGroups, ltmpFilteredTaskDate);

                        if (ltmptmpSemanticGroupData.TryGetValue(ltTmpSemanticKey,
                                out ltptmpSemanticGroupKeyInfo))
                        {
                            ltptmpSemanticGroupKeyInfo.Answers.Add(ltmpAnswerData2);
                        }
                    }
                }
            }

            #endregion semantic groups corellation



            #region similar tasks off

            // With no latest task every task stays eligible. Otherwise a task is dropped when, for
            // any tag type in SimilarTaskTags, the latest task has a non-null value equal to that
            // task's value. The latest task itself is dropped in this way whenever it has a
            // non-null value for one of those tags.
            Dictionary<SGuid, STask> ltmpTransedTasks;
            if (null == ltmpTopTask)
            {
                ltmpTransedTasks =
                    new Dictionary<SGuid, STask>(ltmpAllTasks);
            }
            else
            {
                ltmpTransedTasks =
                    new Dictionary<SGuid, STask>();

                bool lblnIsSameTag;
                object ltmpTopValue;
                STag ltmpSimilarValue;
                object ltmpTransedValue;
                STag ltmpTransedData;
                foreach (STask ltmpTransedTask in
                    ltmpAllTasks.Values)
                {
                    lblnIsSameTag = false;

                    foreach (TagTypesEnum ltmpType in iLessonData.SimilarTaskTags)
                    {
                        ltmpTopValue = null;

                        if (ltmpTopTask.Tags.TryGetValue(ltmpType,
                                out ltmpSimilarValue))
                        {
                            ltmpTopValue = ltmpSimilarValue.Value;
                        }

                        ltmpTransedValue = null;

                        if (ltmpTransedTask.Tags.TryGetValue(ltmpType,
                                out ltmpTransedData))
                        {
                            ltmpTransedValue = ltmpTransedData.Value;
                        }

                        // Equals is called on the latest task's value, so a missing or null value
                        // there never matches, while a missing value on the other task simply
                        // fails the comparison.
                        if ((null != ltmpTopValue)
                            && ltmpTopValue.Equals(ltmpTransedValue))
                        {
                            lblnIsSameTag = true;

                            break;
                        }
                    }

                    if (!lblnIsSameTag)
                    {
                        ltmpTransedTasks.Add(ltmpTransedTask.ID,
                            ltmpTransedTask);
                    }
                }
            }

            #endregion similar tasks off



            #region best by semantic groups

            // Sorts ascending by answer count, and the loop then keeps the leading run of equal
            // counts: counts 0, 0, 1, 3 keep the two tasks with 0. The sort is not stable, but
            // only which tasks are in that run matters.
            List<STaskAnswers> ltmpOrdered = new List<STaskAnswers>(
                ltmpTasksAnswersCounts.Values);
            ltmpOrdered.Sort(
                delegate(STaskAnswers iFirstValue, STaskAnswers iSecondValue)
                {
                    return iFirstValue.Answers.Count.CompareTo(
                        iSecondValue.Answers.Count);
                });

            Dictionary<SGuid, STask> ltmpFirstCategory =
                new Dictionary<SGuid, STask>();

            for (int ltmpIndex = 0; ltmpIndex < ltmpOrdered.Count; ltmpIndex++)
            {
                STaskAnswers ltmpTaskValue = ltmpOrdered[ltmpIndex];

                if (ltmpIndex > 0)
                {
                    if (ltmpTaskValue.Answers.Count
                        != ltmpOrdered[ltmpIndex - 1].Answers.Count)
                        break;
                }

                ltmpFirstCategory.Add(ltmpTaskValue.Task.ID, ltmpTaskValue.Task);
            }

            // Same minimum-run selection for each semantic group, applied to tag-key buckets: with
            // bucket counts 2, 2, 5, all tasks of both 2-count buckets join that group's category.
            // Adding a group twice throws, so SemanticGroups must not repeat a group.
            Dictionary<SSemanticGroup, Dictionary<SGuid, STask>> ltmpBestBySemantic =
                new Dictionary<SSemanticGroup, Dictionary<SGuid, STask>>();

            Dictionary<SGuid, STask> ltmpFirstCategorySemantic = null;

            Dictionary<string, SSemanticGroupInfo> ltmpSemanticGroupData;

            foreach (SSemanticGroup ltmpSemanticGroup in iLessonData.SemanticGroups)
            {
                if (ltmpCorellation.TryGetValue(ltmpSemanticGroup, out ltmpSemanticGroupData))
                {
                    Dictionary<SGuid, STask> ltmpSemanticCategory =
                        new Dictionary<SGuid, STask>();
                    ltmpBestBySemantic.Add(ltmpSemanticGroup, ltmpSemanticCategory);

                    // The category of the first semantic group in lesson order is kept as the
                    // fallback candidate set.
                    if (null == ltmpFirstCategorySemantic)
                        ltmpFirstCategorySemantic = ltmpSemanticCategory;

                    List<SSemanticGroupInfo> ltmpSubOrdered = new List<SSemanticGroupInfo>(
                        ltmpSemanticGroupData.Values);
                    ltmpSubOrdered.Sort(
                        delegate(SSemanticGroupInfo iFirstValue,
                            SSemanticGroupInfo iSecondValue)
                        {
                            return iFirstValue.Answers.Count.CompareTo(
                                iSecondValue.Answers.Count);
                        });

                    for (int ltmpIndex = 0; ltmpIndex < ltmpSubOrdered.Count;
                        ltmpIndex++)
                    {
                        SSemanticGroupInfo ltmpTaskValue = ltmpSubOrdered[ltmpIndex];

                        if (ltmpIndex > 0)
                        {
                            if (ltmpTaskValue.Answers.Count
                                != ltmpSubOrdered[ltmpIndex - 1].Answers.Count)
                                break;
                        }

                        foreach (STask ltmpTaskDate in ltmpTaskValue.Tasks)
                        {
                            ltmpSemanticCategory.Add(ltmpTaskDate.ID, ltmpTaskDate);
                        }
                    }
                }
            }

            // Keeps the tasks that are least answered overall and also sit in the least-answered
            // bucket of every semantic group; with no semantic groups the inner loop is empty and
            // every least-answered task passes.
            Dictionary<SGuid, STask> ltmpCommonFirstCategory =
                new Dictionary<SGuid, STask>();
            foreach (STask ltmpTask in
                ltmpFirstCategory.Values)
            {
                bool lblnAdd = true;

                foreach (
                    Dictionary<SGuid, STask> ltmpCategories in
                    ltmpBestBySemantic.Values)
                {
                    if (!ltmpCategories.ContainsKey(ltmpTask.ID))
                    {
                        lblnAdd = false;

                        break;
                    }
                }

                if (lblnAdd)
                {
                    ltmpCommonFirstCategory.Add(ltmpTask.ID, ltmpTask);
                }
            }

            // If no task passes both tests, the first semantic group's category is used as it is,
            // without the similarity filter. Otherwise the common set is intersected with the
            // non-similar tasks, and if that leaves nothing the whole common set is used.
            List<STask> ltmpTasksCandidates;
            if (ltmpCommonFirstCategory.Count == 0)
            {
                ltmpTasksCandidates = new List<STask>(
                    ltmpFirstCategorySemantic.Values);
            }
            else
            {
                Dictionary<SGuid, STask> ltmpCross = new Dictionary<SGuid, STask>();

                foreach (STask ltmpTask in
                    ltmpCommonFirstCategory.Values)
                {
                    if (ltmpTransedTasks.ContainsKey(ltmpTask.ID))
                        ltmpCross.Add(ltmpTask.ID, ltmpTask);
                }

                if (ltmpCross.Count == 0)
                    ltmpTasksCandidates = new List<STask>(ltmpCommonFirstCategory.Values);
                else
                    ltmpTasksCandidates = new List<STask>(
                        ltmpCross.Values);
            }

            #endregion best by semantic groups



            #region New Task

            bool lblnFound = false;

            // Outside an exam, an erroneous latest answer brings back the same task with the same
            // word form for each task element, copied into a new record; in an exam this path is
            // skipped and the pick is random.
            if (!iIsExam && null != ltmpTopAnswer)
            {
                if (ltmpTopAnswer.GrammaticError || ltmpTopAnswer.WordError)
                {
                    ltmpTmpTaskData = ltmpTopTask;

                    // The new record gets a fresh ID, the device ID, a UTC start time and
                    // SaveToStorage set to false. Only task element IDs and word form IDs are
                    // copied from the old answer, not its error flags.
                    ltmpAnswerData = new SUserAnswerData();
                    ltmpAnswerData.ID = Guid.NewGuid();
                    ltmpAnswerData.DeviceID = iDeviceID;
                    ltmpAnswerData.SaveToStorage = false;
                    ltmpAnswerData.BeginDate = DateTime.UtcNow;
                    ltmpAnswerData.TaskID = ltmpTmpTaskData.ID.Value;

                    foreach (
                        KeyValuePair<SGuid, SUserAnswerTaskElementData> ltmpAnswerTaskElement
                        in ltmpTopAnswer.TaskElements)
                    {
                        SUserAnswerTaskElementData ltmpAnswerTaskData =
                            new SUserAnswerTaskElementData();

                        ltmpAnswerTaskData.TaskElementID = ltmpAnswerTaskElement.Value.TaskElementID;
                        ltmpAnswerTaskData.WordFormID = ltmpAnswerTaskElement.Value.WordFormID;

                        ltmpAnswerData.TaskElements.Add(
                            new SGuid(ltmpAnswerTaskData.TaskElementID),
                            ltmpAnswerTaskData);
                    }

                    lblnFound = true;
                }
            }

            if (!lblnFound)
            {
                // Random.Next(n) returns a value from 0 to n-1, so the candidate list must hold at
                // least one task for this pick.
                int ltmpIndex2 = iRandomGenerator.Next(ltmpTasksCandidates.Count);
                ltmpTmpTaskData = ltmpTasksCandidates[ltmpIndex2];

                ltmpAnswerData = new SUserAnswerData();
                ltmpAnswerData.ID = Guid.NewGuid();
                ltmpAnswerData.DeviceID = iDeviceID;
                ltmpAnswerData.SaveToStorage = false;
                ltmpAnswerData.BeginDate = DateTime.UtcNow;
                ltmpAnswerData.TaskID = ltmpTmpTaskData.ID.Value;

                // Only elements bound to a word set get an answer entry. Each gets a word form
                // picked uniformly from the set's items, indexed in the order Items.Values
                // enumerates them.
                foreach (STaskElement ltmpTaskElement in ltmpTmpTaskData.TaskElements)
                {
                    if (null != ltmpTaskElement.WordSetID)
                    {
                        SWordSet ltmpWordSetData =
                            iLessonData.WordSets[ltmpTaskElement.WordSetID];
                        int ltmpWordFormIndex = iRandomGenerator.Next(ltmpWordSetData.Items.Count);
                        List<SWordIns> ltmpWordFormValue = new List<SWordIns>(
                            ltmpWordSetData.Items.Values);

                        SUserAnswerTaskElementData ltmpAnswerTaskData =
                            new SUserAnswerTaskElementData();

                        ltmpAnswerTaskData.TaskElementID = ltmpTaskElement.ID.Value;
                        ltmpAnswerTaskData.WordFormID = ltmpWordFormValue[ltmpWordFormIndex].WordFormID.Value;

                        ltmpAnswerData.TaskElements.Add(
                            new SGuid(ltmpAnswerTaskData.TaskElementID),
                            ltmpAnswerTaskData);
                    }
                }
            }

            #endregion New Task



            oTaskData = ltmpTmpTaskData;

            oAnswerData = ltmpAnswerData;
        }

        /// <summary>
        /// Returns the key describing a task's values on a semantic group's tags, memoized per task
        /// and group in iTagsKeyCache; a task seen for the first time gets an empty inner map added
        /// to the cache.
        /// </summary>
        private static string TagsKeyGet(
            Dictionary<STask, Dictionary<SSemanticGroup, string>> iTagsKeyCache,
            SSemanticGroup iSemanticGroup, STask iTask)
        {
            string lstrResult = null;

            Dictionary<SSemanticGroup, string> ltptmpTaskCorellationData;
            if (iTagsKeyCache.TryGetValue(iTask, out ltptmpTaskCorellationData))
            {
                ltptmpTaskCorellationData.TryGetValue(iSemanticGroup, out lstrResult);
            }
            else
            {
                ltptmpTaskCorellationData = new Dictionary<SSemanticGroup, string>();
                iTagsKeyCache.Add(iTask, ltptmpTaskCorellationData);
            }

            // Tag types are sorted by enum value and joined as Type=value pairs separated by "_",
            // and a missing or null value is written as null. For example, group tags B and A,
            // where A sorts first, on a task with A=5 and no B give "A=5_B=null".
            if (null == lstrResult)
            {
                List<TagTypesEnum> ltmpTags =
                    new List<TagTypesEnum>(iSemanticGroup.Tags);
                ltmpTags.Sort();

                lstrResult = string.Empty;

                for (int ltmpCounter = 0; ltmpCounter < ltmpTags.Count; ltmpCounter++)
                {
                    TagTypesEnum ltmpTagType = ltmpTags[ltmpCounter];

                    lstrResult = lstrResult + ltmpTagType.ToString() + "=";

                    object ltmpTagValue = null;

                    STag ltmpTagData;
                    if (iTask.Tags.TryGetValue(ltmpTagType, out ltmpTagData))
                    {
                        ltmpTagValue = ltmpTagData.Value;
                    }

                    if (null == ltmpTagValue)
                    {
                        lstrResult += "null";
                    }
                    else
                    {
                        lstrResult += ltmpTagValue.ToString();
                    }

                    if (ltmpCounter < ltmpTags.Count - 1)
                        lstrResult += "_";
                }

                ltptmpTaskCorellationData.Add(iSemanticGroup, lstrResult);
            }

            return lstrResult;
        }


        #endregion methods
    }
}
