/*
 * Lesson content package, holding SGuid-keyed tables for translation logics, words, word forms,
 * hints and lesson page data, plus binary blobs keyed by name. The same file declares the small
 * types those tables hold. A word owns a list of its forms. WordForms indexes forms directly, and
 * WordsByWordFormID maps a form ID back to its word. So one SWord or SWordForm object can sit in
 * several tables, and IsReference keeps it a single object after a serialization round trip.
 */
using System;

using System.Collections.Generic;

using AIPortableService2;

using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SContentLessonsData
    {
        /// <summary>
        /// Ordered member, so it is written after all unordered ones. It is nullable here, unlike
        /// the Int64 version in SContentDictionaryData.
        /// </summary>
        [DataMember(Order = 100)]
        public Nullable<Int64> InternalCurrencyVersion;

        // tb_pc_lessons
        [DataMember]
        public String ContentShortID;

        // tb_pt_translation_logics
        [DataMember]
        public Dictionary<SGuid, STranslationLogic> TranslationLogics;

        // tb_pt_words
        [DataMember]
        public Dictionary<SGuid, SWord> Words;
        /// <summary>
        /// Filled separately from the per-word WordForms lists inside Words; nothing in these
        /// classes keeps the two in step.
        /// </summary>
        [DataMember]
        public Dictionary<SGuid, SWordForm> WordForms;

        // Link wordforms to words to show how to get words by wordform ID.
        [DataMember]
        public Dictionary<SGuid, SWord> WordsByWordFormID;

        // tb_pt_hints
        [DataMember]
        public Dictionary<SGuid, SHint> Hints;

        // tb_pt_lessons
        [DataMember]
        public Dictionary<SGuid, SLessonMainPageData> LessonMainPageData;

        /// <summary>
        /// Byte arrays are written inline in the serialized package, so every entry here adds its
        /// full size to it.
        /// </summary>
        [DataMember]
        public Dictionary<String, Byte[]> ContentBinaries;


        /// <summary>
        /// Creates all seven dictionaries empty, while ContentShortID and InternalCurrencyVersion
        /// stay null until assigned.
        /// </summary>
        public SContentLessonsData()
        {
            Words = new Dictionary<SGuid, SWord>();
            Hints = new Dictionary<SGuid, SHint>();
            LessonMainPageData = new Dictionary<SGuid, SLessonMainPageData>();
            TranslationLogics = new Dictionary<SGuid, STranslationLogic>();
            WordsByWordFormID = new Dictionary<SGuid, SWord>();
            WordForms = new Dictionary<SGuid, SWordForm>();
            ContentBinaries = new Dictionary<String, Byte[]>();
        }
    }


    /// <summary>
    /// Names an assembly and a class by string for one translation logic with its ID; nothing in
    /// this code loads or checks them.
    /// </summary>
    [DataContract(IsReference = true)]
    public class STranslationLogic
    {
        [DataMember]
        public SGuid ID;
        [DataMember]
        public String LogicAssemblyName;
        [DataMember]
        public String LogicClassName;
    }

    /// <summary>
    /// Hint record that names a logic assembly and class and carries an HTML document as its
    /// metadata.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SHint
    {
        [DataMember]
        public SGuid ID;

        [DataMember]
        public String LogicAssemblyName;
        [DataMember]
        public String LogicClassName;

        [DataMember]
        public SHTMLDocument Metadata;


        /// <summary>
        /// Gives a newly built hint an empty document to fill; deserialization skips this
        /// constructor, so Metadata comes only from the incoming data.
        /// </summary>
        public SHint()
        {
            Metadata = new SHTMLDocument();
        }
    }

    /// <summary>
    /// Pairs a tag type with a string value. STask keys its tags by that same type, so a task holds
    /// at most one tag per type.
    /// </summary>
    [DataContract(IsReference = true)]
    public class STag
    {
        [DataMember]
        public TagTypesEnum Type;

        [DataMember]
        public String Value;
    }

    /// <summary>
    /// Word set whose items are form placements keyed by SGuid, each carrying its own Position.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SWordSet
    {
        [DataMember]
        public SGuid ID;

        // tb_pt_word_sets.Position
        [DataMember]
        public Dictionary<SGuid, SWordIns> Items;


        /// <summary>
        /// Starts Items empty, so a new set has no placements.
        /// </summary>
        public SWordSet()
        {
            Items = new Dictionary<SGuid, SWordIns>();
        }
    }

    /// <summary>
    /// Refers to a word form only by ID and gives it a Position; it holds no form text itself.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SWordIns
    {
        [DataMember]
        public SGuid WordFormID;
        [DataMember]
        public Int64 Position;
    }


    /// <summary>
    /// One written variant of a word, identified by ID; the same object can be shared between
    /// SWord.WordForms and the lookup tables of SContentLessonsData.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SWordForm
    {
        [DataMember]
        public SGuid ID;

        // Если для WordForm не указан тип, то тип будет брать из Word, которому она принадлежит.
        // Чтобы найти Word по SGuid словоформы - пользуйся полем SContentLessonsData.WordsByWordFormID
        [DataMember]
        public Nullable<WordFormTypesEnum> FormType;

        [DataMember]
        public String Value;
    }

    [DataContract(IsReference = true)]
    public class SWord
    {
        [DataMember]
        public SGuid ID;
        [DataMember]
        // Возможные варианты написания слова 
        public List<SWordForm> WordForms;


        /// <summary>
        /// Starts WordForms empty, so a new word has no variants.
        /// </summary>
        public SWord()
        {
            WordForms = new List<SWordForm>();
        }
    }
}
