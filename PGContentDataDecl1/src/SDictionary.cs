/*
 * Models dictionary content. An SDictionary holds main data, meaning placements, synonym sets,
 * words with their meanings, and pictures. The placement classes ending in Ins refer to meanings
 * and forms by SGuid and add a Position. The full SDictionaryWord, SDictionaryWordMeaning and
 * SDictionaryWordForm objects carry the actual data. These classes do not check that every ID used
 * in a placement or synonym set is present in a table.
 */
using System;
using System.Collections.Generic;

using AIPortableService2;

using System.Runtime.Serialization;


namespace PGContentDataDecl1
{
    /// <summary>
    /// One meaning of a word: a main form, a definition, a picture referenced by ID, and all forms
    /// keyed by SGuid. MainForm is a separate reference and is not looked up in WordForms. With
    /// IsReference, it may point at the same object as one of the entries.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SDictionaryWordMeaning
    {
        [DataMember]
        public SGuid ID;
        [DataMember]
        public SDictionaryWordForm MainForm;
        [DataMember]
        public String Definition;
        
        [DataMember]
        public SGuid PictureID;

        [DataMember]
        public Dictionary<SGuid, SDictionaryWordForm> WordForms;


        /// <summary>
        /// Starts WordForms empty, while MainForm stays null until assigned.
        /// </summary>
        public SDictionaryWordMeaning()
        {
            WordForms = new Dictionary<SGuid, SDictionaryWordForm>();
        }
    }


    /// <summary>
    /// Stores picture bytes inline under an ID; SDictionary.Pictures holds these keyed by SGuid,
    /// and a meaning's PictureID holds a value of the same type.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SPicture
    {
        [DataMember]
        public SGuid ID;
        [DataMember]
        public Byte[] PictureData;
    }

    /// <summary>
    /// Header of a dictionary: SGuid ID, short ID, name, description and a 64-bit Position.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SDictionaryMainData
    {
        [DataMember]
        public SGuid ID;
        [DataMember]
        public String ShortID;
        [DataMember]
        public String Name;
        [DataMember]
        public String Description;
        [DataMember]
        public Int64 Position;
    }

    /// <summary>
    /// Groups meanings as synonyms by listing their IDs; the list allows duplicates and keeps them
    /// in insertion order.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SSynonymSet
    {
        [DataMember]
        public SGuid ID;
        [DataMember]
        public List<SGuid> WordMeaningIDs;


        public SSynonymSet()
        {
            WordMeaningIDs = new List<SGuid>();
        }
    }

    [DataContract(IsReference = true)]
    public class SDictionary
    {
        [DataMember]
        public SDictionaryMainData MainData;

        /// <summary>
        /// Meaning placements keyed by SGuid; each value holds a meaning ID of its own, which
        /// nothing here keeps equal to its key.
        /// </summary>
        [DataMember]
        public Dictionary<SGuid, SDictionaryWordMeaningIns> WordMeanings;

        [DataMember]
        public List<SSynonymSet> SynonymSets;
        

        /// <summary>
        /// Full word data keyed by SGuid, with each word holding its meanings, again keyed by
        /// SGuid.
        /// </summary>
        [DataMember]
        public Dictionary<SGuid, SDictionaryWord> WordDatas;

        [DataMember]
        public Dictionary<SGuid, SPicture> Pictures;


        /// <summary>
        /// Creates the four collections empty, while MainData stays null until assigned.
        /// </summary>
        public SDictionary()
        {        
            WordMeanings = new Dictionary<SGuid, SDictionaryWordMeaningIns>();
            SynonymSets = new List<SSynonymSet>();
            WordDatas = new Dictionary<SGuid, SDictionaryWord>();
            Pictures = new Dictionary<SGuid, SPicture>();
        }
    }


    /// <summary>
    /// Placement of one meaning: its ID, a Position and a list of form placements in list order.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SDictionaryWordMeaningIns
    {
        [DataMember]
        public SGuid WordMeaningID;
        [DataMember]
        public Int64 Position;
        [DataMember]
        public List<SDictionaryWordFormIns> WordForms;


        public SDictionaryWordMeaningIns()
        {
            WordForms = new List<SDictionaryWordFormIns>();
        }
    }

    /// <summary>
    /// Placement of one form by ID, with a Position and an IsTrain flag.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SDictionaryWordFormIns
    {
        [DataMember]
        public SGuid WordFormID;
        [DataMember]
        public Int64 Position;

        // новое. Поэтому - полноценное поле, без нормализации типа pgdb_content.tb_pt_word_definition_word_forms
        [DataMember]
        public Boolean IsTrain;
    }

    [DataContract(IsReference = true)]
    public class SDictionaryWord
    {
        [DataMember]
        public SGuid ID;
        [DataMember]
        public Dictionary<SGuid, SDictionaryWordMeaning> WordMeanings;

        public SDictionaryWord()
        {
            WordMeanings = new Dictionary<SGuid, SDictionaryWordMeaning>();
        }
    }

    /// <summary>
    /// Full data of one word form: its type, original text, transcription, and a full and a short
    /// translation.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SDictionaryWordForm
    {
        [DataMember]
        public SGuid ID;
        [DataMember]
        public WordFormTypesEnum Type;
        [DataMember]
        public String OriginalValue;

        [DataMember]
        public String Transcription;
        [DataMember]
        public String FullTranslation;
        [DataMember]
        public String ShortTranslation;

    }
}
