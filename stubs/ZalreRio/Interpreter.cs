// Stand-in replacement of the ZalreRio.X interpreter: the maker's library can't be had, so this
// runs the small part of the language that TalvaLio uses (numbers, "strings", calls; see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ZalreRio
{
    public class Variable
    {
        public static readonly Variable EmptyInstance = new Variable((string)null);
        readonly double number;
        readonly string text;

        public Variable(double value) { number = value; }
        internal Variable(string value) { text = value; }

        public float AsFloat() => (float)number;

        public string AsString(bool isList, bool sameLine, int maxCount) =>
            this == EmptyInstance ? "" : text ?? number.ToString(CultureInfo.InvariantCulture);
    }

    public class FunctionBaseEventArgs : EventArgs
    {
        public List<Variable> Args { get; internal set; }
        public Variable Return { get; set; } = Variable.EmptyInstance;
    }

    public class FunctionBase
    {
        public event EventHandler<FunctionBaseEventArgs> Run;

        internal Variable Call(List<Variable> args)
        {
            var e = new FunctionBaseEventArgs { Args = args };
            Run?.Invoke(this, e);
            return e.Return;
        }
    }

    public static class ParserFunction
    {
        internal const string Version = "ZalreRio.X stand-in 1.0";
        internal static readonly Dictionary<string, FunctionBase> Functions = new Dictionary<string, FunctionBase>();

        static ParserFunction()
        {
            var wsver = new FunctionBase();
            wsver.Run += (s, e) => e.Return = new Variable(Version);
            RegisterFunction("wsver", wsver, true);
            var print = new FunctionBase();
            print.Run += (s, e) =>
            {
                var sb = new StringBuilder();
                foreach (var v in e.Args)
                    sb.Append(v.AsString(true, true, -1));
                PrintManerger.Print(sb.ToString());
            };
            RegisterFunction("print", print, true);
        }

        public static void RegisterFunction(string name, FunctionBase function, bool isNative)
        {
            Functions[name] = function;
        }
    }

    public class OutputAvailableEventArgs : EventArgs
    {
        public string Output { get; internal set; }
    }

    public class Interpreter
    {
        public static Interpreter Instance { get; } = new Interpreter();
        public event EventHandler<OutputAvailableEventArgs> OnOutput;

        internal void Output(string text) => OnOutput?.Invoke(this, new OutputAvailableEventArgs { Output = text });
    }

    public static class PrintManerger
    {
        public static void Print(string text) => Interpreter.Instance.Output(text + "\r\n");
    }

    public class ThrowErrorEventArgs : EventArgs
    {
        public string Message { get; internal set; }
    }

    public static class ThrowErrorManerger
    {
        public static bool ThrowPrompt { get; set; } = true;
        public static event EventHandler<ThrowErrorEventArgs> ThrowError;

        internal static void Raise(string message)
        {
            ThrowError?.Invoke(null, new ThrowErrorEventArgs { Message = message });
            if (ThrowPrompt)
                PrintManerger.Print(message);
        }
    }
}
