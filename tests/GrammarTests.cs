/*
 * Tests grammar conversion to Chomsky normal form and the string membership check built on it.
 * Each rule list holds a left-hand symbol followed by its right-hand symbols, with "epsilon"
 * standing for an empty right side. The helper Printed captures console output so that
 * PrintGrammar, PrintV and the program entry point can be checked as text. The tests cover the
 * printed rules, accepted and rejected strings, epsilon removal, and the table left by the last
 * CYK check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace SyntaxAnalyzator
{
    /// <summary>
    /// Runs the jobs through Grammar as Program.Main joins it: new Grammar(rules),
    /// ConvertToChomsky, then PrintGrammar or CheckString.
    /// </summary>
    public class GrammarTests
    {
        /// <summary>
        /// The built-in rule list of Program.Main
        /// </summary>
        private static List<List<string>> ExpressionRules()
        {
            // Index 0 of each inner list is the left side and the remaining entries are the right
            // side, so E -> E + T becomes { "E", "E", "+", "T" }.
            return new List<List<string>> {
                new List<string>{ "E", "E", "+", "T"},
                new List<string>{ "E", "E", "-", "T"},
                new List<string>{ "E", "T" },
                new List<string>{ "T", "T", "*", "F"},
                new List<string>{ "T", "T", "/", "F"},
                new List<string>{ "T", "F" },
                new List<string>{ "F", "(", "E", ")"},
                new List<string>{ "F", "i"}
            };
        }

        private static Grammar Converted(List<List<string>> rules)
        {
            Grammar grammar = new Grammar(rules);
            grammar.ConvertToChomsky();
            return grammar;
        }

        private static string Printed(Action print)
        {
            // The old writer is restored in finally, so a print that throws cannot leave
            // Console.Out redirected for later tests; the text is read only after restoring.
            TextWriter old = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                print();
            }
            finally
            {
                Console.SetOut(old);
            }
            return writer.ToString();
        }

        [Fact]
        public void ConvertingAndPrintingGivesChomskyRules()
        {
            Grammar grammar = Converted(ExpressionRules());

            string output = Printed(grammar.PrintGrammar);

            Assert.Contains("E -> E  X+T", output);
            Assert.Contains("X+ -> +", output);
            // Conversion keeps the first rule's left side as the start symbol.
            Assert.Equal("E", grammar.grammar[0][0]);
            // Every converted rule is a left side plus either one terminal or two variables, so
            // the count is 2 or 3.
            Assert.All(grammar.grammar, rule => Assert.InRange(rule.Count, 2, 3));
        }

        [Fact]
        public void CheckingStringsAnswersTheExpressionLanguage()
        {
            Grammar grammar = Converted(ExpressionRules());

            foreach (string accepted in new[] { "i", "i+i", "i*(i-i)" })
                Assert.True(grammar.CheckString(accepted), accepted);
            // The empty string and "iT", which uses a variable name as input, must both be
            // rejected.
            foreach (string rejected in new[] { "i+", "(i", "ii", "", "iT" })
                Assert.False(grammar.CheckString(rejected), rejected);

            // The program itself, on piped input that ends after an empty line.
            TextReader input = Console.In;
            Console.SetIn(new StringReader("i+i\n\n"));
            // Main takes a string array, so an empty one is passed as its only argument.
            string output = Printed(() => typeof(Grammar).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            Console.SetIn(input);
            // The expected text shows that "i+i" is accepted, and that the following empty line is
            // prompted for and rejected.
            Assert.Contains("satisfies context-free grammar\n\nEnter your string:\nYour string doesn't", output.Replace("\r\n", "\n"));
        }

        [Fact]
        public void CallersGrammarWithEpsilonKeepsEveryVariant()
        {
            Grammar grammar = Converted(new List<List<string>> {
                new List<string>{ "S", "A", "b", "A"},
                new List<string>{ "A", "a"},
                new List<string>{ "A", "epsilon"}
            });

            foreach (string accepted in new[] { "b", "ab", "ba", "aba" })
                Assert.True(grammar.CheckString(accepted), accepted);
            // "aa" has no b, so it is rejected whichever A variants are used.
            Assert.False(grammar.CheckString("aa"));

            // C is nullable only through A, and removing epsilon leaves the unit rule A -> A.
            Task<Grammar> conversion = Task.Run(() => Converted(new List<List<string>> {
                new List<string>{ "S", "C", "b"},
                new List<string>{ "C", "A"},
                new List<string>{ "A", "A", "A"},
                new List<string>{ "A", "a"},
                new List<string>{ "A", "epsilon"}
            }));
            // Wait returns false after 10 seconds, so a conversion that never finishes fails this
            // check instead of hanging the test run.
            Assert.True(conversion.Wait(10000));
            // "aab" comes from C -> A -> A A -> a a followed by b.
            foreach (string accepted in new[] { "b", "aab" })
                Assert.True(conversion.Result.CheckString(accepted), accepted);
        }

        [Fact]
        public void PrintVShowsTheTableOfTheLastCheck()
        {
            CYK cyk = new CYK();
            Assert.True(cyk.Check("i+i", Converted(ExpressionRules()).grammar));

            string output = Printed(cyk.PrintV);

            // Line endings are normalized so the expected table matches on any platform.
            Assert.Equal(" \nE F T E  \nX+ X+T  \nE F T ", output.Replace("\r\n", "\n"));
        }
    }
}
