/*
 * Bundles a metadata record, button, border and animation, with nullable row, column and IsLong
 * values that may stay unset.
 */
using PGDictionaryPage3;
using XAButton1;
using XARoundedRect1;
using SolneDex;

namespace PGXamarinDictionaryPageSkin4
{
  internal class SVariantInfo
  {
    public SAnswerVariant Metadata;
    public UCButton Button;
    public UCRoundedRect Border;
    public CAnimation Animation;
    public int? RowIndex;
    public int? ColumnIndex;
    public bool? IsLong;
  }
}
