using System;
using System.Collections.Generic;

namespace SyntaxAnalyzator
{
    /// <summary>
    /// This class wraps one rule list and a CYK instance. The list is held by reference, not
    /// copied, so the caller's list is changed by the conversion.
    /// </summary>
    public class Grammar
    {
        public List<List<string>> grammar;

        private CYK algor;

        /// <summary>
        /// Creates new grammar and cyk algorithm 
        /// </summary>
        /// <param name="grammar">Context-free grammar</param>
        public Grammar(List<List<string>> grammar)
        {
            this.grammar = grammar;
            algor = new CYK();
        }

        /// <summary>
        /// Converts context-free grammar to Chomsky
        /// </summary>
        public void ConvertToChomsky()
        {
            Chomsky.TransformGrammar(grammar);

        }

        /// <summary>
        /// This gives correct answers only after ConvertToChomsky has run.
        /// </summary>
        public bool CheckString(string a)
        {
            return algor.Check(a, grammar);
        }

        public void PrintGrammar()
        {
            Console.Write("\n");
            Chomsky.PrintChomsky(grammar);
            Console.Write("\n");
        }
    }
}
