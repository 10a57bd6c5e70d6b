/*
 * Evaluates small infix expressions over numbers, quoted strings and named variables, giving the
 * result as a string. Evaluate first turns the text into space-separated reverse Polish notation
 * with an operator-priority stack, then walks that text with an operand stack, resolving names
 * through the variable dictionary. Numbers are floats written in invariant "g" format; bitwise and
 * shift operators truncate to long. Parentheses are not operators here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RendererLib.Template.ExprEvaluator {
    public class Evaluator {
        /// <summary>
        /// Maps variable names to values, which are themselves tokens such as 3 or 'abc'; it may be
        /// null when the expression uses no variables.
        /// </summary>
        Dictionary<string, string> _variables;

        
        public Evaluator() { }

        public Evaluator(Dictionary<string, string> vars) { _variables = vars; }

        ~Evaluator() { _variables = null; }

        public static string Evaluate(string expr, Dictionary<string, string> vars) 
        {
            return new Evaluator(vars).Evaluate(expr);
        }

        /// <summary>
        /// Execute the mathematics expression.
        /// </summary>
        /// <param name="expr">normal expression</param>
        /// <returns>result</returns>
        public string Evaluate(string expr)
        {
            return RpnEvaluate(InfixToRpn(expr));
        }
      
        /// <summary>
        /// Spaces end an operand token; an operator pops two operands, or one for unary minus, and
        /// pushes the result. Quote characters toggle allowStringExpr so spaces inside a literal
        /// stay in it. Example: "2 3 4*+" pushes 2, 3 and 4, then * gives 12 and + gives 14.
        /// </summary>
        private string RpnEvaluate(string rpnExpr)
        {
            var sb = new StringBuilder();
            var results = new Stack<string>();
            bool allowStringExpr = true;
            for (int i = 0; i < rpnExpr.Length; i++)
            {
                char chr = rpnExpr[i];
                if (chr == '\'' || chr == '"')
                    allowStringExpr = !allowStringExpr;

                if (allowStringExpr && IsSpace(chr))
                {
                    if (sb.Length > 0)
                    {
                        results.Push(sb.ToString());
                        sb = new StringBuilder();
                    }
                }
                else if (IsOperator(chr) && !IsSign(rpnExpr, i, sb))
                {
                    if (sb.Length > 0)
                    {
                        results.Push(sb.ToString());
                        sb = new StringBuilder();
                    }

                    // With at least two operands waiting the operator is binary; with only one it
                    // is treated as unary, which only '-' supports.
                    if (results.Count > 1)
                    {
                        var operand2 = results.Pop();
                        var operand1 = results.Pop();
                        results.Push(ExprBinaryEvaluate(operand1, chr, operand2));
                    }
                    else // unary operator
                    {
                        var operand = results.Pop();
                        results.Push(ExprUnaryEvaluate(chr, operand));
                    }
                }
                else
                {
                    sb.Append(chr);
                }
            }

            // Without any operator nothing was pushed, so the whole RPN text is the answer: a
            // variable name is replaced by its value, anything else is returned unchanged.
            // Example: "x" with x=5 gives "5".
            return results.Count > 0 ? results.Pop() : _variables != null && _variables.ContainsKey(rpnExpr) ? _variables[rpnExpr] : rpnExpr;
        }

        /// <summary>
        /// Shunting-yard variant without parentheses: operand characters are copied through; each
        /// operator is held in op until the next operand character arrives. Stacked operators of
        /// equal or higher priority are then emitted before it is pushed. Whitespace outside quotes
        /// is dropped.
        /// </summary>
        private string InfixToRpn(string expr)
        {
            var sb = new StringBuilder();
            var ops = new Stack<char>();
            char? op = null;
            bool allowStringExpr = true;
            for (int i = 0; i < expr.Length; i++)
            {
                char chr = expr[i];

                if (allowStringExpr && IsSpace(chr))
                    continue;

                if (chr == '\'' || chr == '"')
                    allowStringExpr = !allowStringExpr;

                // parsing operator (a '-' after an operator is the sign of the operand)
                if (IsOperator(chr) && !(op.HasValue && chr == '-'))
                {
                    if (op == null)
                    {
                        op = chr;
                        // The space is written when the operator is seen, so it ends the preceding
                        // operand in the RPN text.
                        sb.Append(' ');
                    }
                    continue;
                }

                if (op.HasValue)
                {
                    // if (op) was found and operand is digit, then reduce 
                    while (ops.Count > 0 && RpnReduce(ops.Peek(), op.Value))
                    {
                        sb.Append(ops.Pop()).Append(' ');
                    }

                    ops.Push(op.Value);

                    op = null;
                }

                // parsing operand
                sb.Append(chr);
            }

            // Remaining operators come out in stack order without separating spaces; RpnEvaluate
            // handles each operator character on its own.
            while (ops.Count > 0)
            {
                sb.Append(ops.Pop());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Return true if the '-' at the given index of the RPN expression is the sign of the following operand.
        /// </summary>
        private bool IsSign(string rpnExpr, int index, StringBuilder operand)
        {
            return rpnExpr[index] == '-' && operand.Length == 0 && index + 1 < rpnExpr.Length
                && !IsSpace(rpnExpr[index + 1]) && !IsOperator(rpnExpr[index + 1]);
        }

        /// <summary>
        /// True when the stacked op1 binds at least as tightly as the incoming op2, which makes
        /// equal priorities evaluate left to right. Levels are 0 for - + &amp; | ^, 1 for the
        /// shifts &lt; &gt;, 2 for * / %. Example: 5-2+1 becomes "5 2 - 1+", that is (5-2)+1 = 4.
        /// </summary>
        private bool RpnReduce(char op1, char op2)
        {
            string[] priorityList = new string[] { 
                "-+&|^", // low
                "<>",   // high
                "*/%", // higher
            };

            int priority1 = 0;
            int priority2 = 0;
            for (int i = 0; i < priorityList.Length; i++)
            {
                if (priorityList[i].Contains(op1.ToString()))
                    priority1 = i;

                if (priorityList[i].Contains(op2.ToString()))
                    priority2 = i;
            }

            return priority1 >= priority2;
        }

        /// <summary>
        /// Return true if given charactor is a SPACE.
        /// </summary>
        /// <param name="c">The character to evaluate.</param>
        /// <returns>True or false.</returns>
        private bool IsSpace(char c)
        {
            return " \t\r\n".Contains(c);
        }

        /// <summary>
        /// Return true if given charactor is a operator.
        /// </summary>
        /// <param name="c">The character to evaluate.</param>
        /// <returns>True or false.</returns>
        private bool IsOperator(char c)
        {
            string allowOpList = "<>+-&|^*/%";

            return allowOpList.Contains(c);
        }

        private bool IsNumeric(string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                var chr = str[i];
                // Accepts any mix of digits, '.' and '-', so "-2.5" counts as numeric.
                if ((chr < '0' || chr > '9') && chr != '.' && chr != '-')
                    return false;
            }

            return true;
        }
        private bool IsString(string str)
        {
            return (str[0] == '"' || str[0] == '\'');
        }
        /// <summary>
        /// Any token neither quoted nor numeric is a variable name and must be a key in the
        /// dictionary when it reaches an operator.
        /// </summary>
        private bool IsVariable(string operand)
        {
            return (!IsString(operand) && !IsNumeric(operand));
        }

        /// <summary>
        /// Only negation exists: the operand is resolved, must be numeric text and comes back
        /// negated; any other operator or a string operand throws InvalidOperationException.
        /// </summary>
        private string ExprUnaryEvaluate(char operatorSymbol, string operand)
        {
            if (IsVariable(operand))
                operand = _variables[operand];
            
            if(operatorSymbol != '-')
                    throw new InvalidOperationException();
                if (IsString(operand))
                    throw new InvalidOperationException();
                return (-1 * float.Parse(operand, System.Globalization.CultureInfo.InvariantCulture)).ToString("g",System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Both operands are resolved through the variables first; then two numbers use arithmetic,
        /// a string with a number allows repetition, and two strings allow concatenation.
        /// </summary>
        private string ExprBinaryEvaluate(string opLeft, char operatorSymbol, string opRight)
        {
            if (IsVariable(opRight))
                opRight = _variables[opRight];

            if (IsVariable(opLeft))
                opLeft = _variables[opLeft];

            bool opRightIsNumeric = IsNumeric(opRight);
            bool opLeftIsNumeric = IsNumeric(opLeft);

            if (opLeftIsNumeric && opRightIsNumeric) return EvaluateNumericExpr(float.Parse(opLeft, System.Globalization.CultureInfo.InvariantCulture), operatorSymbol, float.Parse(opRight, System.Globalization.CultureInfo.InvariantCulture));
            // The number is always passed as the count and the string as the text, so 3*'ab' and
            // 'ab'*3 both give 'ababab'.
            if (opLeftIsNumeric && !opRightIsNumeric) return EvaluateStringNumberExpr(opRight, operatorSymbol, float.Parse(opLeft, System.Globalization.CultureInfo.InvariantCulture));
            if (!opLeftIsNumeric && opRightIsNumeric) return EvaluateStringNumberExpr(opLeft, operatorSymbol, float.Parse(opRight, System.Globalization.CultureInfo.InvariantCulture));

            return EvaluateStringExpr(opLeft, operatorSymbol, opRight);
        }

        private string EvaluateNumericExpr(float opLeft, char operatorSymbol, float opRight)
        {
           switch (operatorSymbol)
            {
                case '+': return (opLeft + opRight).ToString("g",System.Globalization.CultureInfo.InvariantCulture);
                case '-': return (opLeft - opRight).ToString("g", System.Globalization.CultureInfo.InvariantCulture);
                case '*': return (opLeft * opRight).ToString("g", System.Globalization.CultureInfo.InvariantCulture);
                case '/': return (opLeft / opRight).ToString("g", System.Globalization.CultureInfo.InvariantCulture);
                case '%': return (opLeft % opRight).ToString("g", System.Globalization.CultureInfo.InvariantCulture);
                // Bitwise operators cast both floats to long, dropping fractions: 5.9 & 3 is 5 & 3
                // = 1.
                case '&': return ((long)opLeft & (long)opRight).ToString("g", System.Globalization.CultureInfo.InvariantCulture);
                case '|': return ((long)opLeft | (long)opRight).ToString("g", System.Globalization.CultureInfo.InvariantCulture);
                case '^': return ((long)opLeft ^ (long)opRight).ToString("g", System.Globalization.CultureInfo.InvariantCulture);
                // Single '<' and '>' are shifts, not comparisons: 1<3 gives 8 and 16>2 gives 4.
                case '<': return ((long)opLeft << (int)opRight).ToString("g", System.Globalization.CultureInfo.InvariantCulture);
                case '>': return ((long)opLeft >> (int)opRight).ToString("g", System.Globalization.CultureInfo.InvariantCulture);
                default: throw new InvalidOperationException();
            }
        }

        private string EvaluateStringExpr(string opLeft, char operatorSymbol, string opRight)
        {
            switch (operatorSymbol)
            {
                // Strips the outer quote from each side and rejoins them in single quotes:
                // 'ab'+"cd" gives 'abcd'.
                case '+': return string.Format("'{0}{1}'", opLeft.Substring(1, opLeft.Length - 2), opRight.Substring(1, opRight.Length - 2));
                default: throw new InvalidOperationException();
            }
        }
        private string EvaluateStringNumberExpr(string opLeft, char operatorSymbol, double opRight)
        {
            switch (operatorSymbol)
            {
                case '*': StringBuilder sb = new StringBuilder();
                    sb.Append("'");
                    // The loop runs while the count is still above zero, so a fractional count
                    // rounds up: 2.5 repeats the text three times.
                    while (opRight-- > 0)
                        sb.Append(opLeft.Substring(1, opLeft.Length - 2));
                    sb.Append("'");
                    return sb.ToString();
                default: throw new InvalidOperationException();
            }
        }
    }
}
