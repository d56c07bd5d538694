/*
 * Root of a serializable path: a list of figures. The constructor starts the list empty so that
 * callers can add figures at once.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SolneDex
{
    [DataContract(IsReference = true)]
    public class SPathData
    {
        [DataMember]
        public List<SFigureDescription> FigureDescriptions;

        public SPathData()
        {
            FigureDescriptions = new List<SFigureDescription>();
        }
    }
}
