using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The app starts as the device program starts it and shows its startup page.</summary>
    [Collection("App")]
    public sealed class StartTests
    {
        [AppFact]
        public void TheAppOpensOnTheStartupPage()
        {
            using (CAppRun clsRun = new CAppRun(false))
            {
                var lstScreen = clsRun.WaitFor(s => s.Any(x => x.Kind == "page"));
                Assert.Equal("PGStartupPage1.UCStartupPage", lstScreen.First(x => x.Kind == "page").Text);
            }
        }
    }
}
