/*
 * Layout settings for the page: an optional maximum content size, one control-offset value for
 * each page region, and placement choices for the progress display and task type. Only the
 * constructor has logic, and it sets two defaults that differ from the language's zero values.
 */
using GarviViaCommonLogicDecl1;
using AIPortableService2;

namespace PGQuestionPage1
{
  public class SOffsets
  {
    public double? MaxContentWidth;
    public double? MaxContentHeight;
    
    public SControlOffsets BackgroundOffsets;
    public SControlOffsets PageCaptionOffsets;
    public SControlOffsets LeftToolbarOffsets;
    public SControlOffsets CenterToolbarOffsets;
    public SControlOffsets RightToolbarOffsets;
    public SControlOffsets QuestionOffsets;
    public SControlOffsets TaskTypeOffsets;
    public SControlOffsets AnswerOffsets;
    public SControlOffsets PhoneticsOffsets;
    public SControlOffsets EvveVoOffsets;
    public SControlOffsets AnswerButtonsOffsets;
    public SControlOffsets AnswerResultOffsets;
    public SControlOffsets ProgressOffsets;
    public SControlOffsets AdBannerOffsets;

    public QuestionPageProgressLocationsEnum ProgressLocation;
    public bool ProgressShowWithAnswerResult;
    public QuestionPageTaskTypeLocationsEnum TaskTypeLocation;

    /// <summary>
    /// Task type defaults to sitting under the caption, and progress shows together with the answer
    /// result. ProgressLocation keeps its enum's zero value, and both size limits stay null.
    /// </summary>
    public SOffsets()
    {
      TaskTypeLocation = QuestionPageTaskTypeLocationsEnum.UnderCaption;
      ProgressShowWithAnswerResult = true;
    }
  }
}
