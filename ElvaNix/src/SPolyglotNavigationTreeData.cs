namespace ElvaNix
{
  using System; 
  using System.Collections.Generic; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  using CALTARIOClientLibraryDecl1; 
  
  /// <summary>
  /// ChildNodes is keyed by SGuid, so each child ID can appear only once at the top level.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SPolyglotNavigationTreeData
  {
/// <summary>
/// Идентификатор приложения. Если Полиглот, то Guid.Empty
/// </summary>
    [DataMember] public CALTARIOClientLibraryDecl1.SLink ID;
    
/// <summary>
/// Название приложения-контент-провайдера. Если Полиглот, то null.
/// </summary>
    [DataMember] public System.String Name;
    
/// <summary>
/// Дети приложения верхнего уровня. Если Полиглот, то это окна Полиглота
/// </summary>
    [DataMember] public System.Collections.Generic.Dictionary<AIPortableService2.SGuid, SPolyglotNavigationTreeNodeData> ChildNodes;
    
    /// <summary>
    /// Deserialized trees may have a null ChildNodes, because the serializer does not call this
    /// constructor.
    /// </summary>
    public SPolyglotNavigationTreeData()
    {
    ChildNodes = new System.Collections.Generic.Dictionary<AIPortableService2.SGuid, SPolyglotNavigationTreeNodeData>();
    }
  }
}
