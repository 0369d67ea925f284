using System.Windows.Forms;
using Xunit;

namespace FenraTix.Tests
{
    // Needs a display: run under xvfb-run.
    public class RestartPromptTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void CloseBeforeAChoice_IsCancelled()
        {
            using (var form = new RestartPromptForm())
            {
                form.Show();
                form.Close();

                Assert.True(form.Visible);
                Assert.False(form.IsDisposed);
            }
        }

        [Fact]
        public void Postpone_HidesTheForm()
        {
            using (var form = new RestartPromptForm())
            {
                form.Show();
                Find<Button>(form, "PostponeButton").PerformClick();

                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);
            }
        }

        [Fact]
        public void NeverThenClose_EndsThePrompt()
        {
            var form = new RestartPromptForm();
            form.Show();
            var postpone = Find<Button>(form, "PostponeButton");
            Find<ComboBox>(form, "RemindMeInComboBox").SelectedIndex = 2;

            Assert.Equal("Close", postpone.Text);
            Assert.False(Find<Button>(form, "RestartNowButton").Enabled);

            postpone.PerformClick();

            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void LeavingNever_RestoresPostponeAndRestart()
        {
            using (var form = new RestartPromptForm())
            {
                form.Show();
                var remindMeIn = Find<ComboBox>(form, "RemindMeInComboBox");
                remindMeIn.SelectedIndex = 2;
                remindMeIn.SelectedIndex = 1;

                Assert.Equal("Postpone", Find<Button>(form, "PostponeButton").Text);
                Assert.True(Find<Button>(form, "RestartNowButton").Enabled);
            }
        }
    }
}
