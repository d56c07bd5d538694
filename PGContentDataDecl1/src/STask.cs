/*
 * Represents a single task: name, answer check type, ending text, hint and translation logic IDs,
 * elements, tags and contractions. The hint and logic are held by SGuid rather than as objects.
 * Choice variant exclusions are also kept as a list of SGuid values.
 */
using AIPortableService2;

using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class STask
    {
        [DataMember]
        public List<SGuid> ChoiceVariantExclusions;

        [DataMember]
        public SGuid ID;
        [DataMember]
        public String Name;

        [DataMember]
        public QuestionAnswerCheckTypesEnum AnswerCheckType;
        [DataMember]
        public String TaskEnd;

        // tb_pt_tasks.HintID
        [DataMember]
        public SGuid HintID;

        [DataMember]
        public SGuid TranslationLogicID;

        [DataMember]
        public List<STaskElement> TaskElements;

        /// <summary>
        /// Keyed by TagTypesEnum, so a task holds at most one tag per type. STag also stores its
        /// own Type, which nothing here keeps equal to the key.
        /// </summary>
        [DataMember]
        public Dictionary<TagTypesEnum, STag> Tags;

        [DataMember]
        // Sequentially ordered by Position
        public List<SContractionInstance> Contractions;


        /// <summary>
        /// Creates all four collections empty, while ID, HintID and TranslationLogicID keep their
        /// default values.
        /// </summary>
        public STask()
        {
            ChoiceVariantExclusions = new List<SGuid>();
            TaskElements = new List<STaskElement>();
            Tags = new Dictionary<TagTypesEnum, STag>();
            Contractions = new List<SContractionInstance>();
        }
    }
}
