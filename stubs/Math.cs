// Stand-in for the host's SDK, namespaces SMath.Math, SMath.Math.Numeric and SMath.Math.Symbolic:
// expression trees, the store of definitions, and the symbolic and numeric computation that the
// plug-in calls. Not the host's own code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SMath.Manager;

namespace SMath.Math
{
    public static class Functions
    {
        public const string Mat = "mat";
        public const string Sys = "sys";
        public const string El = "el";
        public const string Row = "row";
    }

    public static class Errors
    {
        public const string Incomplete = "This expression is incomplete.";
        public const string CouldNotSolveComputation = "Could not solve the computation.";
    }

    public class GeneralException : Exception
    {
        public GeneralException(string message) : base(message) { }
    }

    /// <summary>The tree of an expression: its root term and the root's operands.</summary>
    public class Entry
    {
        readonly Term term;

        internal Entry(Term term, Entry[] items)
        {
            this.term = term;
            Items = items;
        }

        public TermType Type { get { return term.Type; } }
        public string Text { get { return term.Text; } }
        public Entry[] Items { get; private set; }

        internal Term Term { get { return term; } }

        /// <summary>The expression in postfix order, as new terms.</summary>
        public Term[] ToTerms()
        {
            List<Term> terms = new List<Term>();
            foreach (Entry item in Items)
                terms.AddRange(item.ToTerms());
            terms.Add(new Term(term.Text, term.Type, term.ArgsCount));
            return terms.ToArray();
        }

        internal static Entry FromTerms(Term[] terms)
        {
            Stack<Entry> stack = new Stack<Entry>();
            foreach (Term t in terms)
            {
                if (stack.Count < t.ArgsCount)
                    throw new GeneralException(Errors.Incomplete);
                Entry[] items = new Entry[t.ArgsCount];
                for (int k = items.Length - 1; k >= 0; k--)
                    items[k] = stack.Pop();
                stack.Push(new Entry(t, items));
            }
            if (stack.Count != 1)
                throw new GeneralException(Errors.Incomplete);
            return stack.Pop();
        }
    }

    public class Definition
    {
        public Definition(string name, Term[] result, Term[] arguments)
        {
            Name = name;
            IsFunction = arguments.Length > 0;
            Result = result.Length > 0 ? Entry.FromTerms(result) : null;
        }

        public string Name { get; private set; }
        public bool IsFunction { get; private set; }
        public Entry Result { get; private set; }
    }

    /// <summary>The worksheet's definitions in order; a later one of a name hides an earlier one.</summary>
    public class Store
    {
        readonly List<Definition> definitions = new List<Definition>();

        public OptimizationType Optimization { get; set; }

        public int Count { get { return definitions.Count; } }

        public Definition this[int index] { get { return definitions[index]; } }

        public void AddDefinition(string name, Term[] result, Term[] arguments)
        {
            definitions.Add(new Definition(name, result, arguments));
        }

        /// <summary>The newest variable of that name among the first <paramref name="visible"/>
        /// definitions, or -1; a definition sees only those before it.</summary>
        internal int Find(string name, int visible)
        {
            for (int k = visible - 1; k >= 0; k--)
                if (!definitions[k].IsFunction && definitions[k].Name == name && definitions[k].Result != null)
                    return k;
            return -1;
        }
    }

    public static class Computation
    {
        public static Entry SymbolicCalculation(Entry entry, Store store)
        {
            return Calculate(entry, store, store.Count);
        }

        public static Term[] SymbolicCalculation(Term[] terms, ref Store store)
        {
            return Calculate(Entry.FromTerms(terms), store, store.Count).ToTerms();
        }

        /// <summary>Puts in the values of the defined names and computes el and row.</summary>
        static Entry Calculate(Entry e, Store store, int visible)
        {
            if (e.Items.Length == 0)
            {
                int k = e.Type == TermType.Symbol ? store.Find(e.Text, visible) : -1;
                return k < 0 ? e : Calculate(store[k].Result, store, k);
            }

            Entry[] items = e.Items.Select(item => Calculate(item, store, visible)).ToArray();
            if (e.Type == TermType.Function && e.Text == Functions.El && items.Length == 3)
            {
                Entry[] m = Matrix(items[0], out int rows, out int columns);
                int i = Index(items[1], rows, store), j = Index(items[2], columns, store);
                return m[(i - 1) * columns + j - 1];
            }
            if (e.Type == TermType.Function && e.Text == Functions.Row && items.Length == 2)
            {
                Entry[] m = Matrix(items[0], out int rows, out int columns);
                int i = Index(items[1], rows, store);
                List<Entry> row = m.Skip((i - 1) * columns).Take(columns).ToList();
                row.Add(Number(1));
                row.Add(Number(columns));
                return new Entry(new Term(Functions.Mat, TermType.Function, columns + 2), row.ToArray());
            }
            return new Entry(e.Term, items);
        }

        static Entry Number(int value)
        {
            return new Entry(new Term(value.ToString(CultureInfo.InvariantCulture), TermType.Symbol, 0), new Entry[0]);
        }

        static Entry[] Matrix(Entry e, out int rows, out int columns)
        {
            if (e.Type != TermType.Function || (e.Text != Functions.Mat && e.Text != Functions.Sys) || e.Items.Length < 3)
                throw new GeneralException(string.Format("'{0}' is not a matrix.", e.Text));
            rows = int.Parse(e.Items[e.Items.Length - 2].Text, CultureInfo.InvariantCulture);
            columns = int.Parse(e.Items[e.Items.Length - 1].Text, CultureInfo.InvariantCulture);
            if (rows * columns != e.Items.Length - 2)
                throw new GeneralException("The matrix's size does not fit its elements.");
            return e.Items.Take(rows * columns).ToArray();
        }

        static int Index(Entry e, int count, Store store)
        {
            double value = Numeric.Expression.Calculate(e.ToTerms(), store).obj.ToDouble();
            if (value != System.Math.Floor(value) || value < 1 || value > count)
                throw new GeneralException(string.Format("Index {0} is out of range 1..{1}.", value, count));
            return (int)value;
        }
    }
}

namespace SMath.Math.Numeric
{
    public static class Expression
    {
        /// <summary>The numeric value of an expression of numbers, defined names and + - * / ^.</summary>
        public static TNumber Calculate(Term[] terms, Store store)
        {
            return new TNumber(new TFraction(Value(Entry.FromTerms(terms), store, store.Count)));
        }

        static double Value(Entry e, Store store, int visible)
        {
            if (e.Type == TermType.Symbol && e.Items.Length == 0)
            {
                double number;
                if (double.TryParse(e.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
                    return number;
                int k = store.Find(e.Text, visible);
                if (k < 0)
                    throw new GeneralException(string.Format("'{0}' has no numeric value.", e.Text));
                return Value(store[k].Result, store, k);
            }
            if (e.Type != TermType.Operator)
                throw new GeneralException(string.Format("'{0}' has no numeric value.", e.Text));

            double a = Value(e.Items[0], store, visible);
            if (e.Items.Length == 1)
                return -a;
            double b = Value(e.Items[1], store, visible), result;
            switch (e.Text)
            {
                case "+": result = a + b; break;
                case "-": result = a - b; break;
                case "*": result = a * b; break;
                case "/": result = a / b; break;
                default: result = System.Math.Pow(a, b); break;
            }
            if (double.IsNaN(result) || double.IsInfinity(result))
                throw new GeneralException("The result is not a finite number.");
            return result;
        }
    }

    public class TNumber
    {
        public TFraction obj;

        public TNumber(TFraction value)
        {
            obj = value;
        }
    }

    /// <summary>A real number, written back as terms in the number settings' form.</summary>
    public class TFraction
    {
        readonly double value;

        public TFraction(double value)
        {
            this.value = value;
        }

        /// <summary>Units are not parsed by the stand-in: a plain holder.</summary>
        public Symbolic.MItem Units { get; set; }

        public double ToDouble()
        {
            return value;
        }

        /// <summary>Decimal places round the value; at or past 10^exponentialThreshold in size, or
        /// below 10^-exponentialThreshold, it is written as m*10^e. Fraction writes p/q where the
        /// value is one; Auto only where the decimal places cannot hold the value exactly.</summary>
        public Term[] ToTerms(int decimalPlaces, int exponentialThreshold, FractionsType fractions, bool trailingZeros)
        {
            double a = System.Math.Abs(value);
            List<Term> terms = new List<Term>();
            long numerator, denominator;
            bool exact = System.Math.Round(a, decimalPlaces) == a;
            string format = decimalPlaces > 0 ? "0." + new string(trailingZeros ? '0' : '#', decimalPlaces) : "0";

            if (fractions != FractionsType.None && (fractions == FractionsType.Fraction || !exact)
                && ToFraction(a, out numerator, out denominator) && denominator != 1)
            {
                terms.Add(Number(numerator.ToString(CultureInfo.InvariantCulture)));
                terms.Add(Number(denominator.ToString(CultureInfo.InvariantCulture)));
                terms.Add(new Term("/", TermType.Operator, 2));
            }
            else if (a != 0 && (a >= System.Math.Pow(10, exponentialThreshold) || a < System.Math.Pow(10, -exponentialThreshold)))
            {
                int exponent = (int)System.Math.Floor(System.Math.Log10(a));
                double mantissa = System.Math.Round(a / System.Math.Pow(10, exponent), decimalPlaces);
                if (mantissa >= 10)
                {
                    mantissa /= 10;
                    exponent++;
                }
                terms.Add(Number(mantissa.ToString(format, CultureInfo.InvariantCulture)));
                terms.Add(Number("10"));
                terms.Add(Number(System.Math.Abs(exponent).ToString(CultureInfo.InvariantCulture)));
                if (exponent < 0) terms.Add(new Term("-", TermType.Operator, 1));
                terms.Add(new Term("^", TermType.Operator, 2));
                terms.Add(new Term("*", TermType.Operator, 2));
            }
            else
            {
                terms.Add(Number(System.Math.Round(a, decimalPlaces).ToString(format, CultureInfo.InvariantCulture)));
            }

            if (value < 0) terms.Add(new Term("-", TermType.Operator, 1));
            return terms.ToArray();
        }

        static Term Number(string text)
        {
            return new Term(text, TermType.Symbol, 0);
        }

        /// <summary>Continued fractions: the first p/q within 1e-12 of a, with q up to 10^6.</summary>
        static bool ToFraction(double a, out long numerator, out long denominator)
        {
            long p0 = 0, q0 = 1, p1 = 1, q1 = 0;
            double x = a;
            for (int step = 0; step < 40 && q1 <= 1000000; step++)
            {
                double whole = System.Math.Floor(x);
                if (whole > 1e15) break;
                long p2 = (long)whole * p1 + p0, q2 = (long)whole * q1 + q0;
                p0 = p1; q0 = q1; p1 = p2; q1 = q2;
                if (System.Math.Abs(a - (double)p1 / q1) <= 1e-12 * System.Math.Max(1, a))
                {
                    numerator = p1;
                    denominator = q1;
                    return q1 <= 1000000;
                }
                x = 1 / (x - whole);
            }
            numerator = 0;
            denominator = 1;
            return false;
        }
    }
}

namespace SMath.Math.Symbolic
{
    /// <summary>Units of a number; the stand-in parses none, so this only holds a value.</summary>
    public class MItem { }
}
