/*
 * Declares no members, so it carries only what AUserAnswer declares.
 */
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SDictionaryUserAnswer : AUserAnswer
    {
    }
}
