/*
 * Holds one lesson's content as a data-contract object graph whose public fields the serializer
 * reads and writes directly. The constructor gives every member an empty container or object,
 * except DictionaryID, MainData and HasLongTasks, which keep their type defaults.
 */
namespace PGContentDataDecl1
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using PGContentDataDecl1;
    using AIPortableService2;

    /// <summary>
    /// IsReference=true makes DataContractSerializer write each SLesson instance once and emit
    /// references for later occurrences, so shared or cyclic references to a lesson survive a round
    /// trip.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class SLesson
    {
        /// <summary>
        /// These defaults apply to objects made with new. DataContractSerializer does not run this
        /// constructor when it reads a lesson, so each member then gets whatever the stream holds.
        /// </summary>
        public SLesson()
        {
            this.TaskAnswerRewardRules = new PGContentDataDecl1.SLessonAnswerRewardRules();
            this.SynopsisMetadata = new SHTMLDocument();
            this.DictionaryTasks = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.STask>();
            this.Tasks = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.STask>();
            this.SemanticGroups = new List<SSemanticGroup>();
            this.SimilarTaskTags = new HashSet<PGContentDataDecl1.TagTypesEnum>();
            this.WordSets = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SWordSet>();
            this.SynonymSets = new List<AIPortableService2.SGuid>();
            this.DictionaryAdditionalWordForms = new List<PGContentDataDecl1.SDictionaryAdditionalWordForm>();
        }
        /// <summary>
        /// This member has Order=100 and every other member keeps the default order. The others are
        /// therefore written first, alphabetically, and this one is written after all of them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=100)]
        public PGContentDataDecl1.SLessonAnswerRewardRules TaskAnswerRewardRules;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AIPortableService2.SGuid DictionaryID;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PGContentDataDecl1.SLessonMainPageData MainData;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasLongTasks;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SHTMLDocument SynopsisMetadata;
        [System.Runtime.Serialization.DataMemberAttribute]
        public Dictionary<AIPortableService2.SGuid, STask> DictionaryTasks;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dictionary<AIPortableService2.SGuid, STask> Tasks;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<PGContentDataDecl1.SSemanticGroup> SemanticGroups;
        /// <summary>
        /// This is a set, so a tag added twice is stored once. The same holds for a tag added under
        /// two aliases of one value, such as Image and Tense1 (both 9).
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public HashSet<PGContentDataDecl1.TagTypesEnum> SimilarTaskTags;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SWordSet> WordSets;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<AIPortableService2.SGuid> SynonymSets;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<PGContentDataDecl1.SDictionaryAdditionalWordForm> DictionaryAdditionalWordForms;
    }
}
