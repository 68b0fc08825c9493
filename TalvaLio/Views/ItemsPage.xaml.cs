/*
 * A Xamarin.Forms page that works as a console for an interpreter: text typed in textBox1 is run
 * by Runner.Run when the button is clicked, and the result is appended to textBox2. Interpreter
 * output and error events are also appended to textBox2 through the main-thread dispatcher. Each
 * run adds its input to bcode and sets point to 0, so the back button can recall earlier entries
 * one at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using TalvaLio.Models;
using TalvaLio.ViewModels;
using TalvaLio.Views;

using Xamarin.Forms;
using ZalreRio;

namespace TalvaLio.Views
{
    [DesignTimeVisible(false)]
    public partial class ItemsPage : ContentPage
    {
        ItemsViewModel viewModel;
        /// <summary>
        /// Index into bcode for back-button recall.
        /// </summary>
        int point;
        List<string> bcode;

        public ItemsPage()
        {
            bcode = new List<string>();
            InitializeComponent();
            Interpreter.Instance.OnOutput += Instance_OnOutput;
            try
            {
                // Scripts then run with MyDocuments/WSOFTScript as the current directory. If this
                // fails, the message is printed and the page still builds.
                Directory.SetCurrentDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                if (!Directory.Exists("WSOFTScript"))
                    Directory.CreateDirectory("WSOFTScript");
                Directory.SetCurrentDirectory("WSOFTScript");

            }catch(Exception e)
            {
                PrintManerger.Print("ディレクトリの作成/移動に失敗" + e.Message);
            }
            ThrowErrorManerger.ThrowPrompt = false;
            // Interpreter errors go to the same output box as normal output.
            ThrowErrorManerger.ThrowError += ThrowErrorManerger_ThrowError;
            vLabel.Text = Runner.Run("wsver;", "", false, null).AsString(true,true,-1);
            textBox1.Text = "";
            textBox2.Text = "";
            BindingContext = viewModel = new ItemsViewModel();
        }

        private void Instance_OnOutput1(object sender, OutputAvailableEventArgs e)
        {
            Dispatcher.BeginInvokeOnMainThread(async () => {
                textBox2.Text += e.Output + "\r\n";
            });
        }

        private void ThrowErrorManerger_ThrowError(object sender, ThrowErrorEventArgs e)
        {
            Dispatcher.BeginInvokeOnMainThread(async () =>
            {
                textBox2.Text += e.Message + "\r\n";
            });
        }

        /// <summary>
        /// Appends output exactly as received, with no added line break.
        /// </summary>
        private void Instance_OnOutput(object sender, OutputAvailableEventArgs e)
        {
            Dispatcher.BeginInvokeOnMainThread(async () =>
            {
                textBox2.Text += e.Output;
            });
        }

        protected override bool OnBackButtonPressed()
        {
            // Walks bcode from the oldest entry. With two entries, presses show bcode[0] and then
            // bcode[1]. The third press has point equal to Count: it is still consumed, but the
            // index throws and the exception is swallowed. The fourth press returns false, which
            // allows the default back navigation.
            if (point <= bcode.Count)
            {
                try
                {
                    textBox1.Text = bcode[point];
                }
                catch
                {

                }
                point++;
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The view model is marked busy only when it has no items.
            if (viewModel.Items.Count == 0)
                viewModel.IsBusy = true;
        }

        void RefreshView_Refreshing(System.Object sender, System.EventArgs e)
        {
            // A refresh re-reads the version label and clears both boxes and the input history.
            vLabel.Text = Runner.Run("wsver;", "", false, null).AsString(true, true, -1);
            textBox1.Text = "";
            textBox2.Text = "";
            bcode.Clear();
        }

        void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(textBox1.Text))
            {
                string s = textBox1.Text;
                bcode.Add(s);
                point = 0;
                Variable v = Runner.Run(s, "", false, null);
                // Nothing is printed for null or EmptyInstance results. Other results get a
                // trailing \r\n unless they already end with one.
                if (v != Variable.EmptyInstance && v != null)
                {
                    Dispatcher.BeginInvokeOnMainThread(async () => {

                        string sz = v.AsString(true, true, -1);
                        if (sz.EndsWith("\r\n"))
                            textBox2.Text += sz;
                        else
                            textBox2.Text += sz + "\r\n";

                    });

                }

            }
        }
    }
}
