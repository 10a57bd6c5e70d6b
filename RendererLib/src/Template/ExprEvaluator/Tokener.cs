/*
 * Turns an expression string into a tree of Operation nodes using parentheses alone. Each opening
 * parenthesis attaches a new child to the current operation and makes it current; each closing one
 * returns to the parent. Every other character, spaces and operators included, goes to the current
 * operation. The root is returned for evaluation elsewhere.
 */
using System.Collections.Generic;

namespace RendererLib.Template.ExprEvaluator
{
    public sealed class Tokener
    {
        public static Operation Parse(string text)
        {
            Stack<Operation> operationStack = new Stack<Operation>();

            Operation baseOperation = new Operation();
            operationStack.Push(baseOperation);

            for (int index = 0; index < text.Length; ++index)
            {
                switch (text[index])
                {
                    // Example: "a+(b*c)" gives a root that receives a, + and one child operation,
                    // and that child receives b, * and c.
                    case '(':
                        if (operationStack.Count > 0)
                        {
                            //uscita da extreme case
                            Operation newOperation = new Operation();

                            Operation currentTokenOperation = operationStack.Peek();
                            currentTokenOperation.AddOperation(newOperation);

                            operationStack.Push(newOperation);
                        }
                        break;
                    case ')':
                        operationStack.Pop();
                        break;
                    default:
                        // When earlier closing parentheses have emptied the stack, the character
                        // is dropped instead of being added anywhere.
                        if (operationStack.Count > 0)
                        {
                            //uscita da extreme case
                            Operation currentOperation = operationStack.Peek();
                            currentOperation.Add(text[index]);
                        }
                        break;
                }
            }

            return baseOperation;
        }
    }
}
