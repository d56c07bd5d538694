/*
 * One navigation tree node parameter, kept by nodes in Params under the same enum type as Type.
 */
namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  using CALTARIOClientLibraryDecl1; 
  using GarviViaMetadataDecl1; 
  
  /// <summary>
  /// KnownType lets the serializer read back an SLink stored in the object-typed Value.
  /// </summary>
  [DataContract( IsReference = true )]
  [KnownType( typeof( CALTARIOClientLibraryDecl1.SLink ) )]
  public class SPolyglotNavigationTreeNodeParamData
  {
/// <summary>
/// Идентификатор параметра
/// </summary>
    [DataMember] public CALTARIOClientLibraryDecl1.SLink ID;
    
/// <summary>
/// Тип параметра
/// </summary>
    [DataMember] public GarviViaMetadataDecl1.PGNavigationTreeNodeParamTypesEnum Type;
    
/// <summary>
/// Значение параметра
/// </summary>
    [DataMember] public System.Object Value;
  }
}
