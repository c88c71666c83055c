using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;

namespace SyntaxAnalyzator
{
    public static class Chomsky
    {
        /// <summary>
        /// Transforms grammar to Chomsky normal form
        /// </summary>
        /// <param name="CFG">Context-free grammar</param>
        public static void TransformGrammar(List<List<string>> CFG)
        {
            // This is saved before the passes because they remove and append rules, so the
            // original first rule may move or disappear.
            string StartSymbol = CFG[0][0];

            DelRulesAEps(CFG);
            DelRulesAB(CFG);
            DelRestRules(CFG);

            // This puts a rule of the start symbol back at index 0, where CYK reads the start
            // symbol. It throws if no such rule survives.
            List<string> tempList = CFG.First(x => x[0] == StartSymbol);
            int index = CFG.IndexOf(tempList);
            CFG.RemoveAt(index);
            CFG.Insert(0, tempList);
        }

        /// <summary>
        /// Deletes rules of the form A->epsiln. Transforms context-free grammar.
        /// </summary>
        /// <param name="CFG">Context-free grammar</param>
        private static void DelRulesAEps(List<List<string>> CFG)
        {
            List<string> nullable = new List<string>();
            for (int i = 0; i < CFG.Count; i++)
            {
                // An empty right-hand side is written as the literal symbol "epsilon".
                if (CFG[i][1] == "epsilon")
                {
                    string eps = CFG[i][0];
                    nullable.Add(eps);

                    for (int j = 0; j < CFG.Count; j++)
                    {
                        for (int k = 1; k < CFG[j].Count; k++)
                        {
                            if (eps == CFG[j][k])
                            {
                                List<string> tempList = new List<string>(CFG[j]);
                                tempList.RemoveAt(k);
                                if(tempList.Count > 1)
                                CFG.Add(tempList);
                                // A rule left with no right side makes its left side nullable too,
                                // once.
                                else if (!nullable.Contains(tempList[0]))
                                {
                                    nullable.Add(tempList[0]);
                                    CFG.Add(new List<string> { tempList[0], "epsilon" });
                                }
                                // Each occurrence is dropped in its own copy; the copies are
                                // visited later too, so every variant is made.
                            }
                        }
                    }
                    // Removing rule i shifts later rules down, so i is decremented to visit the
                    // rule that now sits at i.
                    CFG.Remove(CFG[i]);
                    --i;

                }
            }
        }

        /// <summary>
        /// Deletes rules of the form A->B. Transforms context-free grammar.
        /// </summary>
        /// <param name="CFG">Contex-free grammar</param>
        private static void DelRulesAB(List<List<string>> CFG)
        {
            for (int i = 0; i < CFG.Count; i++)
            {
                // A unit rule has exactly one right-hand symbol, which starts with a capital
                // letter.
                if (CFG[i].Count == 2 && IsUppercase(CFG[i][1], 0))
                {
                    string Nonterminal = CFG[i][1];
                    for (int j = 0; j < CFG.Count; j++)
                    {
                        if ((CFG[j][0] == Nonterminal))
                        {
                            // This copies each rule of B under A's name. For example, "E -> T"
                            // plus "T -> F" gives "E -> F", which this same loop later expands
                            // again because new rules are appended at the end. A rule already
                            // there is not added again, so a unit cycle such as "A -> A" ends.
                            List<string> tempList = new List<string> { CFG[i][0] };
                            tempList.AddRange(CFG[j]);
                            tempList.RemoveAt(1);
                            if (!CFG.Any(rule => rule.SequenceEqual(tempList)))
                            CFG.Add(tempList);
                        }
                    }
                    CFG.Remove(CFG[i]);
                    --i;
                }
            }
        }

        /// <summary>
        /// Deletes rules that contains more than tree symbols at right side or a termial in right side. Transforms context-free grammar.
        /// </summary>
        /// <param name="CFG"> Context-free grammar</param>
        private static void DelRestRules(List<List<string>> CFG)
        {
            for (int i = 0; i < CFG.Count; i++)
            {
                // A rule needs splitting if its right side has more than two symbols, or two
                // symbols where either is a terminal.
                if (CFG[i].Count > 3 || (CFG[i].Count == 3 && (!IsUppercase(CFG[i][1],0) || !IsUppercase(CFG[i][2], 0))) )
                {
                    // This names the suffix of the right side by concatenation. For "E -> E + T"
                    // that gives suffix = "X+T", and the new rule is "E -> XE X+T".
                    string suffix = "X";
                    for (int j = 2; j < CFG[i].Count; j++)
                        suffix = suffix + CFG[i][j];

                    List<List<string>> tempList = new List<List<string>> { new List<string> { CFG[i][0], "X" + CFG[i][1], suffix } };

                    string helper = tempList.Last().Last();

                    // While a helper name covers more than one symbol after "X", it is split
                    // again. For example, "X+T" becomes "X+T -> X+ XT". Symbols are treated as
                    // single characters here.
                    while (helper.Length > 2)
                    {
                        suffix = "X";
                        for (int j = 2; j < helper.Length; j++)
                            suffix = suffix + helper[j];
                        tempList.Add(new List<string> { helper, "X" + helper[1], suffix });
                        helper = tempList.Last().Last();

                    }

                    for (int j = 0; j < tempList.Count; j++)
                    {

                        // Each "X" symbol of length 2 is resolved. If the second character is
                        // uppercase, it becomes that nonterminal; otherwise a terminal rule such
                        // as "X+ -> +" is inserted in front. The insert shifts the list, hence the
                        // extra j++.
                        tempList.Insert(0, ChangeNonterm(tempList[j], 1));

                        if (tempList.First() == null)
                            tempList.RemoveAt(0);
                        else
                            j++;
                    }
                        
                    // The last rule's second position is the final one-symbol suffix, which the
                    // loop above does not resolve.
                    tempList.Insert(0, ChangeNonterm(tempList[tempList.Count-1], 2));

                    if (tempList.First() == null)
                            tempList.RemoveAt(0);

                    CFG.AddRange(tempList);
                    CFG.RemoveAt(i);
                    --i;
                }
            }

        }

        /// <summary>
        /// Cheks if symbol[index] uppercase
        /// </summary>
        /// <param name="str"> Symbol </param>
        /// <param name="index">Index of symbol</param>
        /// <returns>True if uppercase, otherwise returns false</returns>
        private static bool IsUppercase(string str, int index)
        {
            // Only a first byte from 65 to 90, an ASCII capital letter, counts as uppercase.
            byte[] bytes = Encoding.Default.GetBytes(str[index].ToString());
            if (bytes[0] >= 65 && bytes[0] <= 90)
                return true;
            else
                return false;
        }

        /// <summary>
        /// If rule contains termilal, replaces it with previously added rule
        /// </summary>
        /// <param name="rule">Rule</param>
        /// <param name="indexToCheck">Index of terminal</param>
        /// <returns>Rule with terminal replased with previously added rule </returns>
        private static List<string> ChangeNonterm(List<string> rule, int indexToCheck)
        {
            StringBuilder temp  = new StringBuilder(rule[indexToCheck]);
            temp.Remove(0, 1);
            // This method returns null after rewriting the rule in place when the symbol after "X"
            // is a nonterminal. Otherwise it returns a new terminal rule and leaves "X" + terminal
            // as the nonterminal name.
            if (IsUppercase(rule[indexToCheck], 1))
            {
                rule[indexToCheck] = temp.ToString();
                return null;
            }
                
            else
                return (new List<string> { rule[indexToCheck], temp.ToString() });
        }

        /// <summary>
        /// Prints context-free grammar transformed to Chomsky  normal form
        /// </summary>
        /// <param name="CFG">Context-free grammar</param>
        public static void PrintChomsky(List<List<string>> CFG)
        {
            foreach (var rule in CFG)
            {
                Console.Write("{0} -> ", rule[0]);
                for (int j = 1; j < rule.Count; j++)
                {
                    Console.Write("{0}  ", rule[j]);
                }
                Console.Write("\n");
            }
                

        }
    }
}
