// Stand-in replacement of the ZalreRio.X interpreter's runner: statements split by ';', each a
// number, a "string" or a call `name` / `name(arg, ...)` of a registered function.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZalreRio
{
    public static class Runner
    {
        public static Variable Run(string script, string fileName, bool mainThread, object option)
        {
            var parser = new Parser { Script = script };
            try
            {
                Variable last = Variable.EmptyInstance;
                while (parser.Skip() < script.Length)
                {
                    if (script[parser.Position] != ';')
                        last = parser.Statement();
                    if (parser.Skip() < script.Length && script[parser.Position++] != ';')
                        throw new FormatException("';' expected at " + (parser.Position - 1));
                }
                return last;
            }
            catch (Exception e)
            {
                ThrowErrorManerger.Raise(e.Message);
                return Variable.EmptyInstance;
            }
        }

        class Parser
        {
            public string Script;
            public int Position;

            public int Skip()
            {
                while (Position < Script.Length && char.IsWhiteSpace(Script[Position]))
                    Position++;
                return Position;
            }

            int Scan(Func<char, bool> part)
            {
                int start = Position;
                while (Position < Script.Length && part(Script[Position]))
                    Position++;
                return start;
            }

            public Variable Statement()
            {
                if (Skip() >= Script.Length)
                    throw new FormatException("unexpected end at " + Position);
                char c = Script[Position];
                if (c == '"')
                {
                    int end = Script.IndexOf('"', Position + 1);
                    if (end < 0)
                        throw new FormatException("unclosed string at " + Position);
                    string text = Script.Substring(Position + 1, end - Position - 1);
                    Position = end + 1;
                    return new Variable(text);
                }
                if (char.IsDigit(c) || c == '-' || c == '.')
                {
                    int start = Position++;
                    Scan(ch => char.IsDigit(ch) || ch == '.');
                    return new Variable(double.Parse(Script.Substring(start, Position - start), CultureInfo.InvariantCulture));
                }
                int from = Scan(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '.');
                string name = Script.Substring(from, Position - from);
                if (name.Length == 0)
                    throw new FormatException("unexpected '" + c + "' at " + from);
                var args = new List<Variable>();
                if (Skip() < Script.Length && Script[Position] == '(')
                {
                    Position++;
                    if (Skip() < Script.Length && Script[Position] == ')')
                        Position++;
                    else
                        while (true)
                        {
                            args.Add(Statement());
                            char next = Skip() < Script.Length ? Script[Position++] : '\0';
                            if (next == ')')
                                break;
                            if (next != ',')
                                throw new FormatException("')' expected at " + (Position - 1));
                        }
                }
                if (!ParserFunction.Functions.TryGetValue(name, out var function))
                    throw new ArgumentException("unknown name: " + name);
                return function.Call(args);
            }
        }
    }
}
