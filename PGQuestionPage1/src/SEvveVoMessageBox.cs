namespace PGQuestionPage1
{
  /// <summary>
  /// Payload type for the evvevo message box.
  /// </summary>
  public class SEvveVoMessageBox
  {
  }
}
