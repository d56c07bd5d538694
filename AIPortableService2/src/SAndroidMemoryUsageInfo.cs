/*
 * Carries one snapshot of Android memory and CPU figures as a DataContractSerializer contract with
 * no behaviour of its own. IsReference=true makes the serializer keep object identity, so one
 * instance referenced twice is written once. The nullable members may stay null, while the int and
 * long fields always hold a value, which is zero if never set.
 */
#pragma warning disable 1634,1691,0179
namespace AIPortableService2
{
  using System;
  using System.Runtime.Serialization;
  
  
  [DataContractAttribute(IsReference=true)]
  public class SAndroidMemoryUsageInfo
  {
    
    /// <summary>
    /// Error text is kept as a plain string so that it serializes alongside the figures.
    /// </summary>
    [DataMemberAttribute(Order=100)]
    public string Exception;
    
    [DataMemberAttribute(Order=101)]
    public System.Nullable<long> AvailMem;
    
    [DataMemberAttribute(Order=102)]
    public System.Nullable<bool> LowMemory;
    
    [DataMemberAttribute(Order=103)]
    public System.Nullable<long> Threshold;
    
    [DataMemberAttribute(Order=104)]
    public System.Nullable<long> TotalMem;
    
    /// <summary>
    /// Members without an Order are written first, alphabetically, before the members ordered 100
    /// to 104.
    /// </summary>
    [DataMemberAttribute()]
    public int DalvikPrivateDirty;
    
    [DataMemberAttribute()]
    public int DalvikPss;
    
    [DataMemberAttribute()]
    public int DalvikSharedDirty;
    
    [DataMemberAttribute()]
    public int NativePrivateDirty;
    
    [DataMemberAttribute()]
    public int NativePss;
    
    [DataMemberAttribute()]
    public int NativeSharedDirty;
    
    [DataMemberAttribute()]
    public int OtherPrivateDirty;
    
    [DataMemberAttribute()]
    public int OtherPss;
    
    [DataMemberAttribute()]
    public int OtherSharedDirty;
    
    [DataMemberAttribute()]
    public int TotalPrivateDirty;
    
    [DataMemberAttribute()]
    public int TotalPss;
    
    [DataMemberAttribute()]
    public int TotalSharedDirty;
    
    [DataMemberAttribute()]
    public long ElapsedCpuTime;
    
    [DataMemberAttribute()]
    public long GCTotal;
    
    [DataMemberAttribute()]
    public long UsedNativeMemInMB;
    
    [DataMemberAttribute()]
    public long UsedMemInMB;
    
    [DataMemberAttribute()]
    public long MaxHeapSizeInMB;
    
    [DataMemberAttribute()]
    public long AvailHeapSizeInMB;
  }
}
