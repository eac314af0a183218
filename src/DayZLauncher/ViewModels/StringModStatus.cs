/*
 * A progress-bar status with text fixed at construction and a freely settable progress value.
 */
namespace Launcher.ViewModels
{
    public class StringModStatus : IProgressBarStatus
    {
        public string Text { get; private set; }

        public StringModStatus(string text)
        {
            Text = text;
        }

        public double Progress { get; set; }
    }
}
