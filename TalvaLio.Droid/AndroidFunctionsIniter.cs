/*
 * Exposes battery level and screen brightness to the ZalreRio script parser as the functions
 * api.battery and api.brightness. Init registers one apifunc per function, each tagged with an
 * apifunctypes value; when the parser runs one, apifunc_Run switches on that tag to choose the
 * work. Both paths need Xamarin.Forms.Forms.Context to be the running Android Activity.
 */
using System;
using System.Text;
using ZalreRio;
using Xamarin.Forms;

namespace TalvaLio.Droid
{
    public class AndroidFunctionsIniter
    {
        public static void Init()
        {
            ParserFunction.RegisterFunction("api.battery", new apifunc( apifunctypes.bettery), true);
            ParserFunction.RegisterFunction("api.brightness", new apifunc(apifunctypes.Brightness), true);
        }
    }
    class apifunc : FunctionBase
    {
        apifunctypes Type;
        /// <summary>
        /// The type tag fixes which function this instance serves, and the handler is attached to
        /// Run so the parser can invoke it.
        /// </summary>
        public apifunc(apifunctypes type)
        {
            Type = type;
            Run += apifunc_Run;
        }
        /// <summary>
        /// Registering a null receiver returns the sticky battery-changed intent; the raw level
        /// extra is returned, -1 if absent.
        /// </summary>
        public int GetBatteryLevel()
        {
            var filter = new Android.Content.IntentFilter(Android.Content.Intent.ActionBatteryChanged);
            var battery = Xamarin.Forms.Forms.Context.RegisterReceiver(null, filter);
            return battery.GetIntExtra(Android.OS.BatteryManager.ExtraLevel, -1);
        }

        private void apifunc_Run(object sender, FunctionBaseEventArgs e)
        {
            switch (Type)
            {
                case apifunctypes.bettery:
                    e.Return = new Variable(GetBatteryLevel());
                    break;
                case apifunctypes.Brightness:
                    // With an argument, the brightness is set first and the value then read back
                    // through the getter is returned.
                    if (e.Args.Count > 0)
                    {
                        Brightness = e.Args[0].AsFloat(); }
                    e.Return = new Variable(Brightness);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// A window value of 0 or more is its own override and is returned as is; otherwise the
        /// system setting is read and scaled, so "128" gives 128/255 ≈ 0.502, and an unreadable
        /// setting gives 0.
        /// </summary>
        public float Brightness
        {
            get
            {
                var activity = (Android.App.Activity)Xamarin.Forms.Forms.Context;
                var attributesToChange = new Android.Views.WindowManagerLayoutParams();
                var window = activity.Window;
                attributesToChange.CopyFrom(window.Attributes);
                if (attributesToChange.ScreenBrightness >= 0)
                { return attributesToChange.ScreenBrightness; }

                var value = Android.Provider.Settings.System.GetString(activity.ContentResolver, Android.Provider.Settings.System.ScreenBrightness);
                float floatvalue = 0;
                if ((!String.IsNullOrEmpty(value)) && float.TryParse(value, out floatvalue))
                { return floatvalue / 255; }
                return floatvalue;
            }
            set
            {
                var activity = (Android.App.Activity)Xamarin.Forms.Forms.Context;
                var attributesToChange = new Android.Views.WindowManagerLayoutParams();
                var window = activity.Window;
                // The current attributes are copied so only brightness changes, and reassigning
                // them makes the window apply it.
                attributesToChange.CopyFrom(window.Attributes);
                attributesToChange.ScreenBrightness = value;
                window.Attributes = attributesToChange;
            }
        }
    }
}
