using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    /// <summary>
    /// Lists file names only; the client keeps the files locally.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SHTMLDocument
    {
        [DataMember]
        public List<String> Files; // Storing file names, not contents for traffic saving. 
                                   // To leave files from client in subfolder of PGAppData\HTML
                                   
        [DataMember]
        public String RootDocumentName;


        public SHTMLDocument()
        {
            Files = new List<String>();
        }
    }
}
