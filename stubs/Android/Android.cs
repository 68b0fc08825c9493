// Plain stand-in of the Android host: the few Android types TalvaLio.Droid calls, holding the
// device's state (sticky broadcasts, system settings, window attributes) in memory.
using System;
using System.Collections.Generic;

namespace Android.App
{
    public class Activity : Content.Context
    {
        public Views.Window Window { get; } = new Views.Window();

        /// <summary>Creates the activity and calls OnCreate, as Android does when it starts one.</summary>
        public static T Start<T>(OS.Bundle savedInstanceState = null) where T : Activity, new()
        {
            var activity = new T();
            activity.OnCreate(savedInstanceState);
            return activity;
        }

        protected virtual void OnCreate(OS.Bundle savedInstanceState) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Content.PM.Permission[] grantResults) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }
}

namespace Android.Content
{
    public class Context
    {
        static readonly Dictionary<string, Intent> sticky = new Dictionary<string, Intent>();

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public void SendStickyBroadcast(Intent intent) => sticky[intent.Action] = intent;

        /// <summary>
        /// Android keeps the receiver and registers it, but this stub ignores it and only returns
        /// the last sticky intent sent for the filter's action, or null if none was sent.
        /// </summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) =>
            sticky.TryGetValue(filter.Action, out var intent) ? intent : null;
    }

    public abstract class BroadcastReceiver { }

    public class ContentResolver { }

    public class IntentFilter
    {
        public IntentFilter(string action) { Action = action; }
        public string Action { get; }
    }

    public class Intent
    {
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
        readonly Dictionary<string, int> extras = new Dictionary<string, int>();

        public Intent(string action) { Action = action; }
        public string Action { get; }

        public Intent PutExtra(string name, int value)
        {
            extras[name] = value;
            return this;
        }

        public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var value) ? value : defaultValue;
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.OS
{
    public class Bundle { }

    public static class BatteryManager
    {
        public const string ExtraLevel = "level";
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class System
        {
            public const string ScreenBrightness = "screen_brightness";
            static readonly Dictionary<string, string> values = new Dictionary<string, string>();

            public static string GetString(Content.ContentResolver resolver, string name) =>
                values.TryGetValue(name, out var value) ? value : null;

            /// <summary>
            /// Android needs the WRITE_SETTINGS permission for this call. This stub ignores the
            /// resolver, checks nothing, stores the value in a static dictionary and always returns
            /// true.
            /// </summary>
            public static bool PutString(Content.ContentResolver resolver, string name, string value)
            {
                values[name] = value;
                return true;
            }
        }
    }
}

namespace Android.Views
{
    public class Window
    {
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
    }

    public class WindowManagerLayoutParams
    {
        public float ScreenBrightness { get; set; } = -1;

        /// <summary>
        /// Android's copyFrom copies every field and returns a mask of the fields that changed.
        /// This stub copies only ScreenBrightness and always returns 0.
        /// </summary>
        public int CopyFrom(WindowManagerLayoutParams other)
        {
            ScreenBrightness = other.ScreenBrightness;
            return 0;
        }
    }
}
