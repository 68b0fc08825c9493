// The start: does Android's part on the host's stand-in (the battery's sticky intent, the
// brightness setting, creating MainActivity), then types each line of standard input into the
// shell's upper editor, taps 実行 and prints what the lower editor gained.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using TalvaLio.Droid;
using TalvaLio.Views;
using Xamarin.Forms;

namespace TalvaLio.Launcher
{
    public static class Program
    {
        /// <summary>Sets the device up from [battery level] [system brightness 0-255] and starts the app.</summary>
        public static MainActivity Start(params string[] args)
        {
            var device = new Context();
            var battery = new Intent(Intent.ActionBatteryChanged);
            if (args.Length > 0)
                battery.PutExtra(BatteryManager.ExtraLevel, int.Parse(args[0]));
            device.SendStickyBroadcast(battery);
            if (args.Length > 1)
                Settings.System.PutString(device.ContentResolver, Settings.System.ScreenBrightness, args[1]);
            return Activity.Start<MainActivity>();
        }

        public static ItemsPage ShellPage =>
            (ItemsPage)((NavigationPage)((TabbedPage)Application.Current.MainPage).Children[0]).CurrentPage;

        /// <summary>Types the script into the upper editor, taps 実行 and returns what the lower editor gained.</summary>
        public static string Run(string script)
        {
            var shell = ShellPage;
            var output = shell.FindByName<Editor>("textBox2");
            string before = output.Text;
            shell.FindByName<Editor>("textBox1").Text = script;
            ((Button)((StackLayout)((RefreshView)shell.Content).Content).Children[1]).SendClicked();
            return output.Text.Substring(before.Length);
        }

        static void Main(string[] args)
        {
            Start(args);
            Console.WriteLine(ShellPage.ToolbarItems[0].Text);
            string line;
            while ((line = Console.ReadLine()) != null)
                Console.Write(Run(line).Replace("\r\n", "\n"));
        }
    }
}
