/*
 * Describes one page caption toolbar button. Its main text and its overlay text each come with
 * their own Has flag.
 */
namespace GarviViaCommonLogicDecl1
{
    public class SPageCaptionToolbarButtonSkinSettings
    {
        public PageCaptionToolbarButtonTypesEnum Type;
        public long Position;
        public bool IsDisabled;

        public bool HasText;
        public string Text;

        public bool HasOverlay;
        public string OverlayText;
    }
}
