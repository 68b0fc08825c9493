/*
 * Runs the TalvaLio shell end to end on the in-memory Android host, using the launcher's Start and
 * Run helpers. The tests check the tab layout, interpreter output and errors, the battery and
 * brightness queries, back-button history, pull-to-refresh, the script folder and the About link.
 * Run returns only the text the lower editor gained, so each expected string covers a single
 * script's output. Parallel runs are disabled because the tests share process-wide state: the
 * static sticky-broadcast and settings dictionaries, Application.Current, Console.Out, environment
 * variables and the current directory.
 */
using System;
using System.IO;
using System.Linq;
using TalvaLio.ViewModels;
using Xamarin.Forms;
using Xunit;
using ZalreRio;
using static TalvaLio.Launcher.Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalvaLio.Tests
{
    // Each test starts MainActivity on the Android host's stand-in as the launcher does.
    public class ShellTests
    {
        /// <summary>
        /// Matches ParserFunction.Version, which wsver returns and which the shell shows as its
        /// first toolbar item.
        /// </summary>
        const string Version = "ZalreRio.X stand-in 1.0";

        static RefreshView Refresh => (RefreshView)ShellPage.Content;

        [Fact]
        public void StartShowsTabsAndVersion()
        {
            var activity = Start();
            // Passes only if MainActivity handed itself to Forms.Init, which keeps it as
            // Forms.Context.
            Assert.Same(activity, Forms.Context);
            var tabs = (TabbedPage)Application.Current.MainPage;
            Assert.Equal(new[] { "シェル", "About", "スタート" }, tabs.Children.Select(p => p.Title));
            Assert.Equal(Version, ShellPage.ToolbarItems[0].Text);
        }

        [Fact]
        public void RunAddsValueOutputAndErrors()
        {
            Start();
            // print writes "hi\r\n", then the final value 1 adds "1\r\n". A string value that
            // already ends in a line break gains no second one, an unknown name prints its error
            // message, and blank input adds nothing.
            Assert.Equal("hi\r\n1\r\n", Run("print(\"hi\");\n1;"));
            Assert.Equal("x\r\n", Run("\"x\r\n\";"));
            Assert.Equal("unknown name: nope\r\n", Run("nope;"));
            Assert.Equal("", Run("  "));
        }

        /// <summary>
        /// Arguments run left to right, so print(2) writes "2\r\n" first and returns an empty value
        /// that prints as nothing, which leaves v plus the version on the next line. In print("a);
        /// the quote at 6 never closes. In print(1; the character after 1 is ';' at 7. In 1 2; the
        /// '2' at 2 is read where ';' was expected. Each error is printed with "\r\n" because
        /// ThrowPrompt is true.
        /// </summary>
        [Theory]
        [InlineData("print(\"v\", wsver, print(2));", "2\r\nv" + Version + "\r\n")]
        [InlineData("print(\"a);", "unclosed string at 6\r\n")]
        [InlineData("print(1;", "')' expected at 7\r\n")]
        [InlineData("1 2;", "';' expected at 2\r\n")]
        public void InterpreterRules(string script, string added)
        {
            Start();
            Assert.Equal(added, Run(script));
        }

        [Fact]
        public void BatteryLevelFromStickyIntent()
        {
            // Start("57") sends a battery intent with level 57. The later plain Start() sends one
            // with no level, which replaces it under the same action, so the level reads back as
            // -1.
            Start("57");
            Assert.Equal("57\r\n", Run("api.battery;"));
            Start();
            Assert.Equal("-1\r\n", Run("api.battery;"));
        }

        [Fact]
        public void BrightnessFromSettingThenWindow()
        {
            Start("50", "128");
            // A setting of 128 reads back as 128/255, about 0.501961, checked to six places. After
            // api.brightness(0.25), both the reply and the next reading give 0.25 instead.
            Assert.Equal(128 / 255.0, double.Parse(Run("api.brightness;")), 6);
            Assert.Equal("0.25\r\n", Run("api.brightness(0.25);"));
            Assert.Equal("0.25\r\n", Run("api.brightness;"));
        }

        [Fact]
        public void BackReplaysHistoryOldestFirstThenLeaves()
        {
            Start();
            Run("1;");
            Run("2;");
            var input = ShellPage.FindByName<Editor>("textBox1");
            // Each press loads the next history entry, oldest first. The press after the last
            // entry still returns true and leaves the input as it is, and only the press after
            // that returns false.
            Assert.True(ShellPage.SendBackButtonPressed());
            Assert.Equal("1;", input.Text);
            Assert.True(ShellPage.SendBackButtonPressed());
            Assert.Equal("2;", input.Text);
            Assert.True(ShellPage.SendBackButtonPressed());
            Assert.Equal("2;", input.Text);
            Assert.False(ShellPage.SendBackButtonPressed());
        }

        [Fact]
        public void PullToRefreshEmptiesAndEnds()
        {
            Start();
            Run("1;");
            ShellPage.ToolbarItems[0].Text = "";
            // Setting IsRefreshing is expected to restore the version label, empty both editors,
            // end the refresh and clear IsBusy.
            Refresh.IsRefreshing = true;
            Assert.Equal(Version, ShellPage.ToolbarItems[0].Text);
            Assert.Equal("", ShellPage.FindByName<Editor>("textBox1").Text + ShellPage.FindByName<Editor>("textBox2").Text);
            Assert.False(Refresh.IsRefreshing);
            Assert.False(((ItemsViewModel)ShellPage.BindingContext).IsBusy);
            // After the refresh a back press leaves the input empty, so the earlier 1; is no
            // longer replayed.
            Assert.True(ShellPage.SendBackButtonPressed());
            Assert.Equal("", ShellPage.FindByName<Editor>("textBox1").Text);
        }

        [Fact]
        public void ScriptsRunInDocumentsFolder()
        {
            string home = Environment.GetEnvironmentVariable("HOME");
            string temp = Directory.CreateTempSubdirectory().FullName;
            string printed = "";
            EventHandler<OutputAvailableEventArgs> listen = (s, e) => printed += e.Output;
            try
            {
                // HOME points at a fresh temp folder that has a Documents subfolder, and Start is
                // expected to create and enter Documents/WSOFTScript under it.
                Environment.SetEnvironmentVariable("HOME", temp);
                Directory.CreateDirectory(Path.Combine(temp, "Documents"));
                Start();
                Assert.Equal(Path.Combine(temp, "Documents", "WSOFTScript"), Directory.GetCurrentDirectory());

                // When HOME points at a folder that doesn't exist, Start is expected to print the
                // directory failure message through the interpreter's output and still show the
                // version.
                Environment.SetEnvironmentVariable("HOME", Path.Combine(temp, "none"));
                Interpreter.Instance.OnOutput += listen;
                Start();
                Assert.StartsWith("ディレクトリの作成/移動に失敗", printed);
                Assert.Equal(Version, ShellPage.ToolbarItems[0].Text);
            }
            finally
            {
                // Restored in finally because the output listener and HOME are process-wide and
                // would leak into later tests.
                Interpreter.Instance.OnOutput -= listen;
                Environment.SetEnvironmentVariable("HOME", home);
            }
        }

        [Fact]
        public void LearnMoreOpensWebPage()
        {
            Start();
            var about = (ContentPage)((TabbedPage)Application.Current.MainPage).Children[1];
            // This index path follows the About page's layout (Grid content, second child
            // ScrollView, fourth StackLayout child), so it must change if that layout does.
            var learnMore = (Button)((StackLayout)((ScrollView)((Grid)about.Content).Children[1]).Content).Children[3];
            var console = Console.Out;
            var opened = new StringWriter();
            // The platform's OpenUriAction writes the URI to the console, so redirecting
            // Console.Out captures the opened address.
            Console.SetOut(opened);
            try
            {
                learnMore.SendClicked();
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal("https://example.com/", opened.ToString().Trim());
        }
    }
}
