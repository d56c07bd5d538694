using System;

/// <summary>
/// Атрибут сборки, указывающий неявно используемую сборку.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
public class CImplicitReference2 : Attribute
{
  /// <summary>
  /// Имя сборки.
  /// </summary>
  private String mstrAssemblyNames;

  /// <summary>
  /// Создает атрибут.
  /// </summary>
  /// <param name="iAssemblyName">Имя сборки.</param>
  public CImplicitReference2(String iAssemblyName)
  {
    // Applied once per assembly name; AllowMultiple lets one assembly list several implicitly used
    // assemblies.
    mstrAssemblyNames = iAssemblyName;
  }

  /// <summary>
  /// Имя сборки.
  /// </summary>
  public String AssemblyName
  {
    get
    {
      return mstrAssemblyNames;
    }
  }
}
