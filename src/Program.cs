/*
 * Builds an arithmetic-expression grammar, converts it to Chomsky normal form and prints it, then
 * reads console lines until input ends and reports whether each line is derivable from the
 * grammar.
 */
using System;
using System.Collections.Generic;

namespace SyntaxAnalyzator
{
   class Program
   {
        static void Main(string[] args)
        {
                        
            // Each inner list is one rule: the left-hand nonterminal first, then the right-hand
            // symbols; the first rule's left side, "E", becomes the start symbol.
            List<List<string>> grammar = new List<List<string>> {
                
                new List<string>{ "E", "E", "+", "T"},
                new List<string>{ "E", "E", "-", "T"},
                new List<string>{ "E", "T" },
                new List<string>{ "T", "T", "*", "F"},
                new List<string>{ "T", "T", "/", "F"},
                new List<string>{ "T", "F" },
                new List<string>{ "F", "(", "E", ")"},
                new List<string>{ "F", "i"}

            };
                                
            Grammar grammar1 = new Grammar(grammar);
            // The conversion rewrites this same list in place, so grammar and grammar1 share the
            // converted rules.
            grammar1.ConvertToChomsky();
            grammar1.PrintGrammar();

            string input;

            while (true)
            {

                Console.WriteLine("Enter your string:");
                input = Console.ReadLine();
                // Input has ended, e.g. piped input or Ctrl+Z / Ctrl+D.
                if (input == null)
                    break;

                // Each character is matched as one terminal, so "i+i" is accepted but "i + i" is
                // rejected because no rule produces a space.
                if (grammar1.CheckString(input))
                    Console.WriteLine("Your string satisfies context-free grammar");
                else
                    Console.WriteLine("Your string doesn't satisfy context-free grammar");
                Console.Write("\n");
            }

        }
   }
}
