/*
 * Serializable description of a user session, covering identity, login, client address, HTML
 * document and referrer, package and application addresses, and local domain. UserID is typed as
 * Object, so any value can be stored there.
 */
using System;
using System.Runtime.Serialization;

namespace CALTARIOClientStartupDecl2
{
[DataContract(IsReference = true)]
  public class SUserSessionInfo
    {
    [DataMember]
    public Object UserID;
    [DataMember]
    public String UserSettingsKey;
    [DataMember]
    public Guid SessionID;
    [DataMember]
    public DateTime Date;
    [DataMember]
    public String IPAddress;
    [DataMember]
    public String Login;
    [DataMember]
    public String Description;
    [DataMember]
    public String HTMLDocument;
    [DataMember]
    public String HTMLDocumentRefferer;
    [DataMember]
    public string XAPURL;
    [DataMember]
    public string ApplicationURL;
    [DataMember]
    public String LocalSiteDomain;

    public SUserSessionInfo()
        {
        }
    /// <summary>
    /// Copies only IPAddress, the two HTML document fields, XAPURL and ApplicationURL from
    /// iOldSession, and every other field keeps its default. Passing null throws
    /// NullReferenceException.
    /// </summary>
    public SUserSessionInfo(SUserSessionInfo iOldSession)
        {
        IPAddress = iOldSession.IPAddress;
        HTMLDocument = iOldSession.HTMLDocument;
        HTMLDocumentRefferer = iOldSession.HTMLDocumentRefferer;
        XAPURL = iOldSession.XAPURL;
        ApplicationURL = iOldSession.ApplicationURL;
        }
    }
}
