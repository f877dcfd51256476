// Stand-in for the host's SDK, namespace SMath.Manager: terms and their text form, the plug-in
// interface and the session settings that the plug-in calls. Not the host's own code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using SMath.Controls;
using SMath.Drawing;
using SMath.Math;

namespace SMath.Manager
{
    public enum TermType { Symbol, Function, Operator, Special }

    public enum OptimizationType { Symbolic, Numeric }

    public enum FractionsType { None, Fraction, Auto }

    /// <summary>One term of an expression in postfix order: f(a, b) is a, b, f with ArgsCount 2.</summary>
    public class Term
    {
        public Term(string text, TermType type, int argsCount)
        {
            Text = text;
            Type = type;
            ArgsCount = argsCount;
        }

        public static Term Empty { get { return new Term(string.Empty, TermType.Special, 0); } }

        public string Text { get; set; }
        public TermType Type { get; set; }
        public int ArgsCount { get; set; }
    }

    /// <summary>The plain text form: numbers, names, "strings", + - * / ^, unary minus,
    /// parentheses and f(a, b, ...) calls. A string term keeps its quotes and escapes.</summary>
    public static class TermsConverter
    {
        public static Term[] ToTerms(string text)
        {
            return new Parser(text).Parse();
        }

        public static string ToString(Term[] terms)
        {
            return Write(Entry.FromTerms(terms));
        }

        public static string DecodeText(string text)
        {
            return Regex.Replace(text, @"\\(.)", "$1");
        }

        static int Precedence(Entry e)
        {
            if (e.Type != TermType.Operator) return 5;
            if (e.Items.Length == 1) return 3;
            switch (e.Text)
            {
                case "+": case "-": return 1;
                case "*": case "/": return 2;
                default: return 4;
            }
        }

        static string Write(Entry e, bool parens)
        {
            return parens ? "(" + Write(e) + ")" : Write(e);
        }

        static string Write(Entry e)
        {
            int p = Precedence(e);
            if (e.Type == TermType.Function)
                return e.Text + "(" + string.Join(", ", e.Items.Select(x => Write(x))) + ")";
            if (e.Type != TermType.Operator)
                return e.Text;
            if (e.Items.Length == 1)
                return e.Text + Write(e.Items[0], Precedence(e.Items[0]) < p);
            bool right = e.Text == "^";
            return Write(e.Items[0], right ? Precedence(e.Items[0]) <= p : Precedence(e.Items[0]) < p) + e.Text
                + Write(e.Items[1], right ? Precedence(e.Items[1]) < p : Precedence(e.Items[1]) <= p);
        }

        class Parser
        {
            readonly string s;
            int i;
            readonly List<Term> output = new List<Term>();

            public Parser(string text) { s = text ?? string.Empty; }

            public Term[] Parse()
            {
                Sum();
                if (Peek() != '\0') throw Error();
                return output.ToArray();
            }

            FormatException Error()
            {
                return new FormatException(string.Format("Cannot read \"{0}\" at {1}.", s, i));
            }

            char Peek()
            {
                while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                return i < s.Length ? s[i] : '\0';
            }

            bool Take(char c)
            {
                if (Peek() != c) return false;
                i++;
                return true;
            }

            void Sum()
            {
                Binary(Product, "+-");
            }

            void Product()
            {
                Binary(Unary, "*/");
            }

            /// <summary>Left-associative operands joined by any of the operators.</summary>
            void Binary(Action operand, string operators)
            {
                operand();
                for (char c = Peek(); c != '\0' && operators.IndexOf(c) >= 0; c = Peek())
                {
                    i++;
                    operand();
                    output.Add(new Term(c.ToString(), TermType.Operator, 2));
                }
            }

            void Unary()
            {
                if (Take('-'))
                {
                    Unary();
                    output.Add(new Term("-", TermType.Operator, 1));
                    return;
                }
                Primary();
                if (Take('^'))
                {
                    Unary();
                    output.Add(new Term("^", TermType.Operator, 2));
                }
            }

            void Primary()
            {
                char c = Peek();
                int start = i;
                if (Take('('))
                {
                    Sum();
                    if (!Take(')')) throw Error();
                }
                else if (Take('#'))
                {
                    output.Add(new Term("#", TermType.Special, 0));
                }
                else if (c == '"')
                {
                    for (i++; i < s.Length && s[i] != '"'; i++)
                        if (s[i] == '\\') i++;
                    if (i >= s.Length) throw Error();
                    i++;
                    output.Add(new Term(s.Substring(start, i - start), TermType.Symbol, 0));
                }
                else if (char.IsDigit(c) || c == '.')
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    double unused;
                    string number = s.Substring(start, i - start);
                    if (!double.TryParse(number, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out unused)) throw Error();
                    output.Add(new Term(number, TermType.Symbol, 0));
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                    string name = s.Substring(start, i - start);
                    if (!Take('('))
                    {
                        output.Add(new Term(name, TermType.Symbol, 0));
                        return;
                    }
                    int args = 0;
                    if (!Take(')'))
                    {
                        do { Sum(); args++; } while (Take(','));
                        if (!Take(')')) throw Error();
                    }
                    output.Add(new Term(name, TermType.Function, args));
                }
                else throw Error();
            }
        }
    }

    public static class Expression
    {
        /// <summary>The operand arrays of the function at k, first operand first.</summary>
        public static Term[][] Split(Term[] terms, int k)
        {
            Term[][] operands = new Term[terms[k].ArgsCount][];
            int end = k - 1;
            for (int j = operands.Length - 1; j >= 0; j--)
            {
                int start = end + 1;
                for (int pending = 1; pending > 0; pending += terms[start].ArgsCount - 1)
                    start--;
                operands[j] = terms.Skip(start).Take(end - start + 1).ToArray();
                end = start - 1;
            }
            return operands;
        }
    }

    public static class GlobalProfile
    {
        static GlobalProfile() { IsAutoReCalc = true; }

        public static bool IsAutoReCalc { get; set; }
    }

    public class SessionProfile { }

    public class FileParsingContext { }

    /// <summary>What the host calls on a plug-in that offers a region.</summary>
    public interface IPluginCustomRegion : IDisposable
    {
        void Initialize();
        MenuButton[] GetMenuItems(SessionProfile sessionProfile);
        MenuButton[] GetContextMenuItems(MenuContext context);
        RegionBase CreateNew(SessionProfile sessionProfile);
        string TagName { get; }
        Type RegionType { get; }
    }

    public enum MenuButtonBehavior { Normal, Rightmost }

    public class MenuButton
    {
        public MenuButton(string text) : this(text, null) { }

        public MenuButton(string text, Action<MenuButtonArgs> action)
        {
            Text = text;
            Action = action;
            Children = new List<MenuButton>();
        }

        public string Text { get; private set; }
        public Action<MenuButtonArgs> Action { get; private set; }
        public MenuButtonBehavior Behavior { get; set; }
        public NativeImage Icon { get; set; }
        public List<MenuButton> Children { get; private set; }

        public void AppendChild(MenuButton child)
        {
            Children.Add(child);
        }
    }

    public class MenuButtonArgs
    {
        public MenuButtonArgs(SessionProfile sessionProfile, RegionBase currentRegion)
        {
            SessionProfile = sessionProfile;
            CurrentRegion = currentRegion;
        }

        public SessionProfile SessionProfile { get; private set; }
        public RegionBase CurrentRegion { get; set; }
    }

    public class MenuContext { }

    public class DragAndDropFileType { }
}
