using System;
using System.Linq;
using System.Collections.Generic;

namespace SyntaxAnalyzator
{
    /// <summary>
    /// Recognises a string against a grammar in Chomsky normal form using a triangular table. V[i,
    /// j] holds the nonterminals deriving the substring that starts at i and has length j+1.
    /// </summary>
    public class CYK
    {
        public int N;
        public List<string>[,] V;

        private string S;

        /// <summary>
        /// Cheks the string
        /// </summary>
        /// <param name="a">Checking string</param>
        /// <param name="CFGNF">Context-free grammar converted to Chomsky normal form</param>
        /// <returns>Returns true if the string satisfies the grammar otherwise returns false</returns>
        public bool Check(string a, List<List<string>> CFGNF)
        {
           
            // An empty string gives N = 0 and is rejected, since a grammar in Chomsky normal form
            // has no epsilon rule.
            N = a.Length;
            V = new List<string>[N, N];
            // The start symbol is read from the first rule, which relies on TransformGrammar
            // moving a start-symbol rule to index 0.
            S = CFGNF[0][0];

            InitV(N);
            InitFirstColumn(a, CFGNF);
            InitWholeV(a, CFGNF);

            // The cell for start 0 and length N covers the whole input, so acceptance means the
            // start symbol derives all of it.
            if (N > 0 && V[0, N - 1].Contains(S))
                return true;
            else
                return false;

        }

        /// <summary>
        /// Initializes matrix V
        /// </summary>
        /// <param name="n">Lenght of checking string</param>
        private void InitV(int n)
        {
            // Only the triangle where i + j < N is filled. The remaining cells stay null and must
            // never be read.
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n - i; j++)
                    V[i, j] = new List<string>();
        }

        /// <summary>
        /// Initializes first column of matrix V
        /// </summary>
        /// <param name="a">Checking string</param>
        /// <param name="CFG">Conted-free grammar</param>
        private void InitFirstColumn(string a, List<List<string>> CFG)
        {

            for (int i = 0; i < N; i++)
            {
                foreach (var rule in CFG)
                {
                    // Only terminal rules such as "F -> i", with one right-hand symbol equal to
                    // the character, match.
                    if (rule.Count == 2 && rule.Last() == a.ElementAt(i).ToString())
                    {
                        V[i, 0].Add(rule.First());
                    }
                }
            }  

        }

        /// <summary>
        /// Initializes the rest part of matrix V,  CYK algorithm.
        /// </summary>
        /// <param name="a">Checking string</param>
        /// <param name="CFG">Conted-free grammar</param>
        private void InitWholeV(string a, List<List<string>> CFG)
        {
            // Lengths are filled from short to long, so both halves of a split are already
            // complete before a longer cell is built.
            for (int j = 1; j < N; j++)
            {
                for (int i = 0; i < N-j; i++)
                {
                    // k is the length of the left part. For i = 0 and j = 2 (length 3), the splits
                    // are the pairs of cells [0,0] with [1,1], and [0,1] with [2,0].
                    for (int k = 1; k <= j; k++)
                    {
                            
                        List<string> tempList1 = new List<string>(V[i, k - 1]);
                        List<string> tempList2 = new List<string>(V[i + k, j - k]);

                        if ((tempList1.Count > 0) && (tempList2.Count > 0))
                        {
                            foreach (var rule in CFG)
                            {
                                // Only binary rules "A -> B C" combine two cells. Terminal rules
                                // were used only in the first column.
                                if (rule.Count == 3)
                                {
                                    if (tempList2.Contains(rule[2]) && tempList1.Contains(rule[1]))
                                    {
                                        // This duplicate check keeps each cell a set, because the
                                        // same nonterminal can come from several splits or rules.
                                        if (!V[i, j].Contains(rule[0]))
                                        {
                                            V[i, j].Add(rule[0]);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Prints the matrix V
        /// </summary>
        public void PrintV()
        {
            for (int i = 0; i < N; i++)
            {
                Console.WriteLine(" ");
                for (int j = 0; j < N-i; j++)
                {
                    foreach (var rule in V[i, j])
                    {
                        Console.Write("{0} ", rule);
                    }
                }
            }
        }
    }
}
