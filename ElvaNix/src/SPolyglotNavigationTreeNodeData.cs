namespace ElvaNix
{
  using System; 
  using System.Collections.Generic; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  using CALTARIOClientLibraryDecl1; 
  using GarviViaMetadataDecl1; 
  
  /// <summary>
  /// The node nests itself through ChildNodes. IsReference lets a node reached by two paths stay
  /// one shared instance.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SPolyglotNavigationTreeNodeData
  {
/// <summary>
/// Идентификатор узла
/// </summary>
    [DataMember] public CALTARIOClientLibraryDecl1.SLink ID;
    
/// <summary>
/// Тип узла
/// </summary>
    [DataMember] public GarviViaMetadataDecl1.PGNavigationTreeNodeTypesEnum Type;
    
/// <summary>
/// Позиция в списке окна
/// </summary>
    [DataMember] public System.Int64/*long*/ Position;
    
/// <summary>
/// Опциональный заголовок
/// </summary>
    [DataMember] public System.String Caption;
    
/// <summary>
/// Опциональные дети
/// </summary>
    [DataMember] public System.Collections.Generic.Dictionary<AIPortableService2.SGuid, SPolyglotNavigationTreeNodeData> ChildNodes;
    
/// <summary>
/// Опциональные параметры дочернего окна
/// </summary>
    [DataMember] public System.Collections.Generic.Dictionary<GarviViaMetadataDecl1.PGNavigationTreeNodeParamTypesEnum, SPolyglotNavigationTreeNodeParamData> Params;
    
    /// <summary>
    /// Both maps start empty for objects built in code. Deserialized nodes may hold null in either
    /// field when the payload omits it.
    /// </summary>
    public SPolyglotNavigationTreeNodeData()
    {
    Params = new System.Collections.Generic.Dictionary<GarviViaMetadataDecl1.PGNavigationTreeNodeParamTypesEnum, SPolyglotNavigationTreeNodeParamData>();
    // Keys are unique per node, so a child ID repeated within one parent throws on Add.
    ChildNodes = new System.Collections.Generic.Dictionary<AIPortableService2.SGuid, SPolyglotNavigationTreeNodeData>();
    }
  }
}
